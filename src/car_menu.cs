/*
 * Car version of setting_menu: it previews the displayed character's car, sells car levels for
 * coins, and buys, equips and levels gadgets or equips textures. Awake sets the camera and panel
 * layouts, Start builds the character panel and loads the displayed car, and loadCharacter
 * refreshes the level bars and upgrade button. The buy button works as a state machine:
 * setBuyButton picks a BuyEquipeState from what is shown and owned, and buyEquipe acts on that
 * state. Gadget levels are kept in CarGadgets, where a missing key counts as level 0.
 */
using UnityEngine;
using System.Collections.Generic;
public class car_menu : setting_menu {

	public Transform upgradeButton;
	public UILabel upgrade_gadgets_Label;
	public carUpgrade_panel car_level_panel;
	public gadgetUpgrade_panel gadget_level_panel;
	public upValuesPanel upValuesPanel;
	UILabel upgradePrize;
	static Dictionary<string, int> dp;

	protected override void Awake () {
		base.Awake ();

		characterPos = new Vector3 (0.85f, 0f, 0f);
		camPos = new Vector3 (0f, 0.43f, -7.5f);
		destCamPos = new Vector3 (0f, 0.32f, -14f);

		// The label is looked up by child name once, so if upgradeButton has no child named
		// upgrade_prize_label, Awake stops with an exception.
		upgradePrize = upgradeButton.FindChild ("upgrade_prize_label").GetComponent<UILabel> ();

		charPanelSettings ();
		itemsPanelSettings ();
	}

	protected override void char_panel_data () {
		char_panel.items ["Lady"] = true;
		char_panel.items ["Racer"] = true;
		char_panel.items ["Giant"] = true;
		char_panel.items ["Skullman"] = true;
		char_panel.items ["X2"] = false; 

		char_panel.btn = Resources.Load ("Characters_menu/menu/car_button") as GameObject;
		char_panel.num_btn_vis = 4;
		char_panel.btn_size = new Vector2 (223f, 109f);
	}

	protected override void itemsPanelSettings() {

		base.itemsPanelSettings ();

		// Scales the items panel's anchor by scalefactor on x and y, and leaves z at 1.
		items_panel.scrollView.parent.transform.GetComponentInChildren<UIAnchor> ().transform.localScale = new Vector3 (scalefactor, scalefactor, 1f);
	}

	protected override void item_panel_data () {

		items_panel.btn = Resources.Load ("Characters_menu/menu/item_button") as GameObject;
		items_panel.num_btn_vis = 4;
		items_panel.btn_size = new Vector2 (152f, 84f);
	}

	protected override void Start () {

		base.Start ();

		createCharacterPanel ();
		loadCharacter (char_equipment_displayed.Name);
	}

	protected override string getIconName(string name) {
		return "Car_" + name;
	}

	/// <summary>
	/// The bars are cleared before the base load. Afterwards the category, car name, values and
	/// upgrade button are all refreshed from char_equipment_displayed.
	/// </summary>
	public override void loadCharacter(string name) {
		car_level_panel.resetBars ();
		base.loadCharacter (name);
		loadCategory (category);
		car_level_panel.setCarName (char_equipment_displayed);
		setCarValue ();
	}

	protected override string getCharacterPath(string name) {
		return "Characters_menu/characters/" + name + "/car/" + "Car_" + name;
	}

	/// <summary>
	/// Level 10 is the top level: all bars light up and the upgrade button is hidden. Below that,
	/// the button shows the next level's price and is greyed out and unclickable when coins fall
	/// short.
	/// </summary>
	void setCarValue() {

		int level = char_equipment_displayed.Car_level;
		// The clamp keeps the index in 0..9, so level 10 still reads LevelPrizes[9]. That price is
		// never shown, because the button hides.
		var prize = char_equipment_displayed.LevelPrizes[Mathf.Clamp(level, 0, 9)]; 

		car_level_panel.setDisplayValue (char_equipment_displayed);
		car_level_panel.setToLevel (level);

		if (level == 10) {
			setUpgradeButtonOffOn (false);
			return;
		}
		setUpgradeButtonOffOn (true);

		upgradePrize.text = prize.ToString ();

		// When coins exactly equal the price, the upgrade stays allowed.
		if (prize > data.CoinsCollected) 
		{
			disableUpgrade ();
		} 
		else 
		{
			enableUpgrade ();
		}
	}

	/// <summary>
	/// Takes the current level's price from the coins and adds the three Car_Increments to speed,
	/// acceleration and resistance. It then sets Car_upgradePrize to a random integer from 0 to
	/// 1499, raises the level and refreshes the coin display. setCarValue then shows the next price
	/// or hides the button.
	/// </summary>
	public void calculateUpgrade() {

		data.CoinsCollected -= char_equipment_displayed.levelPrizes[char_equipment_displayed.Car_level];
		char_equipment_displayed.Car_speed += char_equipment_displayed.Car_Increments [0];
		char_equipment_displayed.Car_acceleration += char_equipment_displayed.Car_Increments [1];
		char_equipment_displayed.Car_resistance += char_equipment_displayed.Car_Increments [2];
		char_equipment_displayed.Car_upgradePrize = Random.Range (0, 1500);
		// The level is capped at 10; for example, 9 becomes 10, and setCarValue then hides the
		// button.
		char_equipment_displayed.Car_level = Mathf.Clamp (char_equipment_displayed.Car_level + 1, 0, 10);

		FindObjectOfType<coinsDisplay> ().updateDisplay ();

		setCarValue ();
	}

	/// <summary>
	/// Adds a random share (0 to 5%) of the gadget's bonuses to the car stats; for example,
	/// accelerationUp 20 adds between 0 and 1. It runs after the level is raised, so it reads the
	/// new level's entry: a fresh buy reads Itemlevels[1], and reaching level 5 returns before any
	/// bonus is added.
	/// </summary>
	public void calculateItemUpgrade() {

		int itemlevel = getItemLevel();
		if (itemlevel > 4) return;

		char_equipment_displayed.Car_acceleration += Random.Range (0f, 0.05f) * displayedObject.GetComponent<item>().Itemlevels[itemlevel].accelerationUp;
		char_equipment_displayed.Car_resistance += Random.Range (0f, 0.05f) * displayedObject.GetComponent<item>().Itemlevels[itemlevel].resistanceUp;
		char_equipment_displayed.Car_speed += Random.Range (0f, 0.05f) * displayedObject.GetComponent<item>().Itemlevels[itemlevel].speedUp;

		car_level_panel.setDisplayValue (char_equipment_displayed);
	}

	/// <summary>
	/// Shows or hides every part of the upgrade button together, and turns its collider with it, so
	/// a hidden button can't be clicked.
	/// </summary>
	void setUpgradeButtonOffOn(bool value) {

		upgradeButton.FindChild ("icon").GetComponent<UISprite> ().enabled = value;
		upgradeButton.FindChild ("Label").GetComponent<UILabel> ().enabled = value;
		upgradePrize.enabled = value;
		upgradeButton.GetComponent<UISprite> ().enabled = value;
		upgradeButton.GetComponent<BoxCollider> ().enabled = value;
	}

	void disableUpgrade() {
		Debug.Log ("disabledButton");
		Debug.Log (upgradeButton.name);
		upgradeButton.GetComponent<BoxCollider> ().enabled = false;
		// The collider goes off and the button switches to its disabled color at once, so the
		// button both looks and acts unavailable.
		upgradeButton.GetComponent<UIButton> ().UpdateColor (false, true);
	}

	void enableUpgrade() {
		upgradeButton.GetComponent<BoxCollider> ().enabled = true;
		upgradeButton.GetComponent<UIButton> ().UpdateColor (true, true);
	}

	public override void loadCategory(string category) {
		base.loadCategory (category);
	}

	protected override void createItemsPanel() {

		base.createItemsPanel ();
		setBuyButton ();
	}

	/// <summary>
	/// Puts on both the equipped texture and the equipped gadget whatever the category, then marks
	/// the current category's equipped item as the one displayed.
	/// </summary>
	protected override void loadItemEquiped() {

		loadTexture (char_equipment_displayed.CarTexture_on);
		loadObject (char_equipment_displayed.CarGadgets_on, "car_gadgets", displayedCharacter.GetComponent<character> ().gadget_socket);
		item_displayed = getItemEquiped ();
	}

	/// <summary>
	/// Any other category gives an empty string, which setBuyButton treats as nothing to offer.
	/// </summary>
	protected override string getItemEquiped() {

		if (category == "car_textures") 	return char_equipment_displayed.CarTexture_on;
		if (category == "car_gadgets") 		return char_equipment_displayed.CarGadgets_on;
		return string.Empty;
	}

	/// <summary>
	/// Previews the item on the car without equipping it, then recomputes the buy button for it. An
	/// unknown category only records the name.
	/// </summary>
	public override void loadItem(string name) {

		switch (category) {
			case "car_textures": loadTexture (name); break;
			case "car_gadgets": loadObject (name, category, displayedCharacter.GetComponent<character> ().gadget_socket); break;
		}

		item_displayed = name;
		setBuyButton (); 
	}

	protected override void loadObject(string name, string category, Transform socket) {

		base.loadObject (name, category, socket);
	}

	protected override string getObjectPath(string name, string category) {
		return "Characters_menu/characters/" + char_equipment_displayed.Name + "/" + category + "/" + name;
	}

	public override void loadTexture(string name) {

		base.loadTexture (name);
	}

	protected override void setTexture(Material mat, Texture2D txt) {

		// The body material and all four wheel meshes get the same texture in "_Diffuse". Each
		// wheel is found by its hierarchy path, so a missing one throws.
		mat.SetTexture ("_Diffuse", txt);
		displayedCharacter.transform.Find ("WheelFL/WheelFLMesh").gameObject.renderer.material.SetTexture ("_Diffuse", txt);
		displayedCharacter.transform.Find ("WheelFR/WheelFRMesh").gameObject.renderer.material.SetTexture ("_Diffuse", txt);
		displayedCharacter.transform.Find ("WheelRL/WheelRLMesh").gameObject.renderer.material.SetTexture ("_Diffuse", txt);
		displayedCharacter.transform.Find ("WheelRR/WheelRRMesh").gameObject.renderer.material.SetTexture ("_Diffuse", txt);

	}

	protected override string getTexturePath(string name) {

		return "Characters_menu/characters/" + char_equipment_displayed.Name + "/car_textures/" + name;
	}

	protected override string getCharacterBody(string name) {

		return "Car_" + char_equipment_displayed.Name;
	}

	/// <summary>
	/// Only records the choice in char_equipment_displayed; loadItem has already applied the
	/// preview.
	/// </summary>
	protected override void equipItem() {

		if (category == "car_textures") {
			char_equipment_displayed.CarTexture_on = item_displayed;
		}
		
		if (category == "car_gadgets") {
			char_equipment_displayed.CarGadgets_on = item_displayed;
		}
	}

	/// <summary>
	/// Acts on the state chosen by the last setBuyButton, then recomputes that state. Equip records
	/// the item. BuyGadget adds the gadget at level 1 and equips it. UpgradeGadgets raises the
	/// equipped gadget's level. Both gadget branches then add a stat bonus.
	/// </summary>
	public override void buyEquipe() {

		if (buyEquipeState == BuyEquipeState.Equipped)  return;

		if (buyEquipeState == BuyEquipeState.Equip) {
			equipItem ();
			setBuyButton ();
			return;
		}

		if (buyEquipeState == BuyEquipeState.BuyGadget) {
			// Dictionary.Add throws on a key that is already there. setBuyButton sets BuyGadget
			// only when the key is absent.
			char_equipment_displayed.CarGadgets.Add(item_displayed, 1);
			equipItem ();
			setBuyButton ();
			calculateItemUpgrade ();		//	calculate the Gadget bonus
			return;
		}

		if (buyEquipeState == BuyEquipeState.UpgradeGadgets) {
			// setBuyButton runs before calculateItemUpgrade, so both read the raised level. For
			// example, going from 2 to 3 prices and previews Itemlevels[3] and adds its bonus.
			char_equipment_displayed.CarGadgets[item_displayed] ++;		// increase gadget level
			setBuyButton ();
			calculateItemUpgrade ();		//	calculate the Gadget bonus
			return;
		}
	}

	/// <summary>
	/// Both level panels are hidden first. Off when nothing is shown (no gadget yet); a gadget not owned
	/// is bought, and the equipped one upgraded up to level 5; else Equipped or Equip.
	/// </summary>
	protected override void setBuyButton() {

		gadget_level_panel.up_panel.Hide ();
		gadget_level_panel.level_panel.Hide ();

		if (item_displayed == string.Empty) { setBuyButtonToOff (); return; }
		if (category == "car_gadgets" && !char_equipment_displayed.CarGadgets.ContainsKey (item_displayed)) { setBuyButtonToBuyGadget (); return; }
		// For example, an equipped gadget at level 3 offers an upgrade priced from Itemlevels[3].
		// At level 5 it falls through to Equipped. An owned gadget that isn't equipped reaches
		// Equip.
		if (category == "car_gadgets" && item_displayed == getItemEquiped () && getItemLevel () < 5) { setBuyButtonToUpgradeGadget (); return; }
		if (item_displayed == getItemEquiped ()) { setBuyButtonToEquipped (); return; }
		if (item_displayed != getItemEquiped ()) { setBuyButtonToEquip (); return; }
	}

	protected override void setBuyButtonToOff() {
		base.setBuyButtonToOff ();
		upgrade_gadgets_Label.enabled = false;
	}

	protected override void setBuyButtonToEquip() {
		base.setBuyButtonToEquip ();
		upgrade_gadgets_Label.enabled = false;
	}

	protected override void setBuyButtonToEquipped() {
		base.setBuyButtonToEquipped ();
		upgrade_gadgets_Label.enabled = false;
	}

	protected override void setBuyButtonToBuy() {
		base.setBuyButtonToBuy ();
		upgrade_gadgets_Label.enabled = false;
	}

	/// <summary>
	/// Same as the gadget buy layout, except the upgrade label replaces the buy label. Price and
	/// preview values come from the current level's entry.
	/// </summary>
	void setBuyButtonToUpgradeGadget() {
		buyEquipe_Btn.GetComponent<BoxCollider> ().enabled = true;
		buy_btn_sprite.enabled = true;
		buy_label.enabled = false;
		equipe_label.enabled = false;
		prize_label.enabled = true;
		prize_label.text = getItemPrice ().ToString ();
		icon_buy.enabled = true;
		upgrade_gadgets_Label.enabled = true;

		buyEquipeState = BuyEquipeState.UpgradeGadgets;
		setItemUpValues ();
	}

	void setBuyButtonToBuyGadget() {
		buyEquipe_Btn.GetComponent<BoxCollider> ().enabled = true;
		buy_btn_sprite.enabled = true;
		buy_label.enabled = true;
		equipe_label.enabled = false;
		prize_label.enabled = true;
		prize_label.text = getItemPrice ().ToString ();
		icon_buy.enabled = true;
		upgrade_gadgets_Label.enabled = false;

		buyEquipeState = BuyEquipeState.BuyGadget;
		setItemUpValues ();
	}

	/// <summary>
	/// Gives the price at the current gadget level: an unowned gadget is 0 and costs
	/// Itemlevels[0].price, and level n shows the cost of reaching n+1. displayedObject must carry
	/// an item component.
	/// </summary>
	protected override int getItemPrice() {

		int itemlevel = getItemLevel ();

		return displayedObject.GetComponent<item> ().Itemlevels [itemlevel].price;
	}

	int getItemLevel() {

		// Any name without a key, such as an unowned gadget or a texture, gives level 0.
		return (char_equipment_displayed.CarGadgets.ContainsKey (item_displayed)) ? char_equipment_displayed.CarGadgets[item_displayed] : 0;
	}

	/// <summary>
	/// At level 5 or above the panel is not updated and keeps its previous values.
	/// </summary>
	void setItemUpValues() {

		int itemlevel = getItemLevel ();

		if (itemlevel < 5) {
			int speedup 		= 	displayedObject.GetComponent<item> ().Itemlevels [itemlevel].speedUp;
			int accelerationup 	= 	displayedObject.GetComponent<item> ().Itemlevels [itemlevel].accelerationUp;
			int resistanceup 	= 	displayedObject.GetComponent<item> ().Itemlevels [itemlevel].resistanceUp;
			upValuesPanel.setUpValue (speedup, accelerationup, resistanceup);
		}
	}
}
