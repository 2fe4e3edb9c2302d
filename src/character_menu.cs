using UnityEngine;

/// <summary>
/// Character and items screen built on setting_menu; it fills the panel data and supplies the
/// resource paths for characters, hats and dresses.
/// </summary>
public class character_menu : setting_menu {
	//upgrade panel object
	public Transform upgradePanel;
	/// <summary>
	/// base.Awake runs first so the inherited panels exist before the camera positions and panel
	/// settings below are applied.
	/// </summary>
	protected override void Awake(){
		base.Awake();

		//stage settings
		//camera settings
		characterPos= Vector3.zero;
		camPos= new Vector3(0, 0.5f,-5.9f);
		destCamPos=new Vector3(0, 0.32f, -14);

		//character panel settings
		//instantiated char in characters panel
		charPanelSettings();
		//items panel settings
		itemsPanelSettings();
	}
	protected override void char_panel_data ()
	{
		char_panel.items ["Lady"] = true;
		char_panel.items ["Racer"] = true;
		char_panel.items ["Giant"] = true;
		char_panel.items ["Skullman"] = true;
		// False keeps this character locked in the panel while the other four can be picked.
		char_panel.items ["X2"] = false; //this char remains locked until achievement is accomplished
		char_panel.btn = Resources.Load("Characters_menu/menu/char_button") as GameObject;
		
		// Four buttons fit the visible area; together with btn_size this sets how far the scroll
		// view jumps per page.
		char_panel.num_btn_vis = 4;
		char_panel.btn_size = new Vector2 (223, 109);

	}
	protected override void itemsPanelSettings ()
	{
		base.itemsPanelSettings ();
		//scaling items scrollview. arranging to has the same size as charpanel scrollview
		items_panel.scrollView.parent.transform.parent.transform.GetComponentInChildren<UIAnchor>().transform.localScale=new Vector3(scalefactor,scalefactor,1);
		items_panel.scrollView.parent.transform.localPosition=new Vector3(0,items_panel.scrollView.parent.transform.localPosition.y*scalefactor,0);

	}
	protected override void item_panel_data ()
	{
		//items panel
		items_panel.btn = Resources.Load("Characters_menu/menu/item_button") as GameObject;
		items_panel.num_btn_vis = 4;
		items_panel.btn_size = new Vector2 (152, 84);
	}
	protected override void Start(){
		base.Start();
		//instantiated char in characters panel
		createCharacterPanel();
		// The character is loaded only after the panel is created, since loadCharacter also
		// reloads the current category.
		loadCharacter(char_equipment_displayed.Name);
	}

	//method that uses the item name to return the icon name.
	//in this particular case it is a route (the icon is the full item resource route)
	protected override string getIconName (string name)
	{
		// Items use their full resource path as the icon name, so the name is returned unchanged.
		return name;
	}
	//method that instantiate and setup the items panel
	protected override void createItemsPanel ()
	{
		base.createItemsPanel ();
		//setup the buy button at the end: is byu, equip or equipped?
		setBuyButton ();
	}
	//method that load the character
	public override void loadCharacter(string name){
		base.loadCharacter(name);
		// Reloading the category after the character changes rebuilds the item list for the new
		// character's hats or dresses.
		loadCategory(category);
	}
	//method that returns the character path in database
	protected override string getCharacterPath (string name)
	{
		return "Characters_menu/characters/"+name+"/character/"+name;
	}
	//method that load the character equiped (gets the object and loads the object related to the character equip)
	protected override void loadItemEquiped ()
	{
		// Hats are spawned on the character's head socket; dresses are textures on the body
		// material instead.
		loadObject (char_equipment_displayed.Hat_on, "hats", displayedCharacter.GetComponent<character>().head_socket);
		loadTexture (char_equipment_displayed.Dress_on);
		item_displayed=getItemEquiped();
	}
	//method that returns the name of the item of the current category, and of the equiped character
	protected override string getItemEquiped ()
	{
		if(category=="hats"){
			return char_equipment_displayed.Hat_on;
		}else if(category=="dresses"){
			return char_equipment_displayed.Dress_on;
		}
		// Any category other than hats or dresses has no equipped item, so an empty string is
		// returned and nothing matches it.
		return string.Empty;
	}
	public override void loadItem(string name){
		switch (category) {
				case "hats":
					loadObject(name,category, displayedCharacter.GetComponent<character>().head_socket);
						break;
				case "dresses":
					loadTexture(name);
						break;
			}
		// Must be set before setBuyButton, which compares it with the equipped item.
		item_displayed = name;//el item que se esta mostrando
		setBuyButton();
	}
	//method that instantiate an object in character, given its name, and given its category
	protected override void loadObject (string name,string category, Transform socket)
	{
		base.loadObject (name, category,socket);
	}
	//method that returns the object path in database
	protected override string getObjectPath (string name, string category)
	{
		return "Characters_menu/characters/"+char_equipment_displayed.Name+"/"+category+"/"+name;
	}
	//load the texture in character
	public override void loadTexture(string name){
		base.loadTexture(name);
	}
	//method that set the character texture
	protected override void setTexture (Material mat, Texture2D txt)
	{
		mat.mainTexture=txt;
	}

	//method that returns the character texture path in database
	protected override string getTexturePath (string name)
	{
		return "Characters_menu/characters/"+char_equipment_displayed.Name+"/dresses/"+name;
	}
	//returns the character body. As the body has the same name that character, that is how you get the character body
	protected override string getCharacterBody (string name)
	{
		return char_equipment_displayed.Name;
	}
	//load the category
	public override void loadCategory (string category)
	{
		base.loadCategory (category);
	}
	//method that returns the items list given its category
	protected virtual System.Collections.Generic.List<string> getItemList (){
		return category=="dresses"?char_equipment_displayed.Dresses:char_equipment_displayed.Hats;
	}
	//the method triggered when "c" buttons is pressed
	public override void buyEquipe(){
		//BUY: it compares the item set in character with the equiped item: if it is the same, the buy button is disabled. Otherwise its enabled
		if(buyEquipeState==BuyEquipeState.Equipped){ //if we get to equip any item already in the char_equipment, nothing hapens
			return;
		}else if(buyEquipeState==BuyEquipeState.Equip){//if we get to an item already bought, we equip it
			equipItem();
			setBuyButton();
		}else if(buyEquipeState==BuyEquipeState.Buy){
			// The list is persisted only in memory; the equipped item itself is written to
			// PlayerPrefs by equipItem.
			getItemList().Add(item_displayed); //addign to the items list in character_equipment to show as bought
			equipItem(); //and then equiping it
			// The upgrade is applied only on a purchase, never when re-equipping an owned item.
			calculateItemUpgrade();
			setBuyButton();			
		}
	}
	//method that equips the current item displayed
	protected override void equipItem ()
	{
		//we set the item in character equipment acording to the category
		if(category=="hats"){
			char_equipment_displayed.Hat_on=item_displayed;
		}
		if(category=="dresses"){
			char_equipment_displayed.Dress_on=item_displayed;
		} 
		
	}

	//method that set the behaviour of buy button
	protected override void setBuyButton ()
	{
		// The upgrade panel is hidden every time the button state is recomputed.
		upgradePanel.GetComponent<showHidePanel>().Hide();
		//if the item displayed is the same as the item equiped, the buy button is disabled
		if(item_displayed==getItemEquiped()){
			setBuyButtonToEquipped();
		//it is not; if it is in the items list of character_equipment, shows equip. Otherwise it shows buy and its up values
		}else if(getItemList().Contains(item_displayed)){
			setBuyButtonToEquip();
		}else{
			setBuyButtonToBuy();
			setItemUpValues();
		}
	}
	//method that set the behaviour of buy button to buy
	protected override void setBuyButtonToBuy ()
	{
		//make buyequipebtn visible
		buyEquipe_Btn.GetComponent<BoxCollider>().enabled=true;
		buy_btn_sprite.enabled=true;
		//equipe label invisible
		buy_label.enabled=true;
		equipe_label.enabled=false;
		//prize label visible. Prize gets loaded
		prize_label.enabled=true;
		prize_label.text=getItemPrice().ToString();
		//icon buy visible
		icon_buy.enabled=true;
		buyEquipeState=BuyEquipeState.Buy;
	}
	//method that returns the character prize after the character has been bought
	protected override int getItemPrice ()
	{
		// Only the first level of an item is used for price and stat increases.
		return displayedObject.GetComponent<item>().Itemlevels[0].price;
	}
	//show the up values after a item has been selected
	private void setItemUpValues(){
		int speedUp=displayedObject.GetComponent<item>().Itemlevels[0].speedUp;
		int accelerationUp=displayedObject.GetComponent<item>().Itemlevels[0].accelerationUp;
		int resistanceUp=displayedObject.GetComponent<item>().Itemlevels[0].resistanceUp;

		//make it visible
		upgradePanel.GetComponent<upValuesPanel>().setUpValue(speedUp,accelerationUp,resistanceUp);
	}
	//method that calculate the upgrade for character when a new item is bought
	public void calculateItemUpgrade(){
		// Each stat grows by a random factor in 0 to 0.05 times the item's up value; an
		// accelerationUp of 4 adds between 0 and 0.2. Each setter also writes the value to
		// PlayerPrefs.
		char_equipment_displayed.Car_acceleration+=Random.Range(0,0.05f)*displayedObject.GetComponent<item>().Itemlevels[0].accelerationUp;
		char_equipment_displayed.Car_resistance+=Random.Range(0,0.05f)*displayedObject.GetComponent<item>().Itemlevels[0].resistanceUp;
		char_equipment_displayed.Car_speed+=Random.Range(0,0.05f)*displayedObject.GetComponent<item>().Itemlevels[0].speedUp;
	}
}
