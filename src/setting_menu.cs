using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// What a click on the buy button does; setBuyButton sets it and buyEquipe acts on it.
/// </summary>
public enum BuyEquipeState {
	Equipped,
	Equip,
	Buy,
	BuyGadget,
	UpgradeGadgets
}

/// <summary>
/// Base of character_menu and car_menu: builds the character and items scroll panels from the button
/// prefabs, loads the preview and what it wears, and drives the buy button. The subclasses give the
/// panel data, the resource paths and the buy rules.
/// </summary>
public abstract class setting_menu : MonoBehaviour {

	//one scroll panel: the entries (name -> unlocked), the button prefab, the visible buttons, the button size
	//and the scroll view that holds the grid of buttons
	[System.Serializable]
	public class panel {
		public Dictionary<string, bool> items = new Dictionary<string, bool> ();
		public GameObject btn;
		public int num_btn_vis;
		public Vector2 btn_size;
		public Transform scrollView;
	}

	public panel char_panel = new panel ();
	public panel items_panel = new panel ();

	//the buy button and its parts
	public Transform buyEquipe_Btn;
	public UISprite buy_btn_sprite;
	public UILabel buy_label;
	public UILabel equipe_label;
	public UILabel prize_label;
	public UISprite icon_buy;

	//stage settings: where the preview stands, where the camera starts and where it goes
	protected Vector3 characterPos;
	protected Vector3 camPos;
	protected Vector3 destCamPos;
	Transform cam;

	//scale that makes the items scroll view as wide as the character one
	protected float scalefactor = 1f;

	//datacontroller and the character shown
	protected data_exchange data;
	protected character_equipment char_equipment_displayed;
	protected GameObject displayedCharacter;
	//the object on the preview's socket
	protected GameObject displayedObject;
	//the item shown, equipped or not
	protected string item_displayed;
	protected string category;
	protected BuyEquipeState buyEquipeState;

	public string Category {
		get { return category; }
		set { category = value; }
	}

	//the active character is the one shown first
	protected virtual void Awake () {
		data = GameObject.Find ("data_exchange").GetComponent<data_exchange> ();
		char_equipment_displayed = data.CharacterActive;
	}

	protected virtual void Start () {
		cam = GameObject.FindGameObjectWithTag ("character_cam").transform;
		cam.position = camPos;
	}

	void Update () {
		cam.position = Vector3.Lerp (cam.position, destCamPos, Time.deltaTime * 2f);
	}

	protected void charPanelSettings () {
		char_panel_data ();
		panelSettings (char_panel);
	}

	protected virtual void itemsPanelSettings () {
		item_panel_data ();
		panelSettings (items_panel);
		scalefactor = (char_panel.num_btn_vis * char_panel.btn_size.x) / (items_panel.num_btn_vis * items_panel.btn_size.x);
	}

	//the grid cell gets the button size, and the clipped panel shows num_btn_vis cells from the first one
	void panelSettings (panel p) {
		UIGrid grid = p.scrollView.GetComponentInChildren<UIGrid> ();
		grid.cellWidth = p.btn_size.x;
		grid.cellHeight = p.btn_size.y;
		float width = p.num_btn_vis * p.btn_size.x;
		p.scrollView.GetComponent<UIPanel> ().baseClipRegion = new Vector4 ((width - p.btn_size.x) / 2f, 0f, width, p.btn_size.y);
	}

	protected abstract void char_panel_data ();
	protected abstract void item_panel_data ();

	//one button per character; a locked one ignores clicks
	protected void createCharacterPanel () {
		foreach (KeyValuePair<string, bool> entry in char_panel.items) {
			char_button button = addButton (char_panel, entry.Key, getIconName (entry.Key)).GetComponent<char_button> ();
			button.CharacterName = entry.Key;
			button.Setting_menu = this;
			button.enabled = entry.Value;
			if (entry.Key == char_equipment_displayed.Name) button.setActive ();
		}
		showPanel (char_panel);
	}

	//one button per resource in the character's folder of the category, the view scrolled back to the start
	protected virtual void createItemsPanel () {
		Transform grid = items_panel.scrollView.GetComponentInChildren<UIGrid> ().transform;
		for (int i = grid.childCount - 1; i >= 0; i--) Destroy (grid.GetChild (i).gameObject);
		foreach (Object resource in Resources.LoadAll ("Characters_menu/characters/" + char_equipment_displayed.Name + "/" + category)) {
			item_button button = addButton (items_panel, resource.name, resource.name).GetComponent<item_button> ();
			button.ItemName = resource.name;
			button.Setting_menu = this;
			if (resource.name == item_displayed) button.setActive ();
		}
		showPanel (items_panel).Reset ();
	}

	GameObject addButton (panel p, string name, string icon) {
		GameObject btn = Instantiate (p.btn) as GameObject;
		btn.name = name;
		btn.transform.parent = p.scrollView.GetComponentInChildren<UIGrid> ().transform;
		btn.transform.localScale = Vector3.one;
		btn.transform.FindChild ("icon").GetComponent<UISprite> ().spriteName = icon;
		return btn;
	}

	//lines the buttons up and enables the snap, which starts disabled
	UIsnapChild showPanel (panel p) {
		UIGrid grid = p.scrollView.GetComponentInChildren<UIGrid> ();
		grid.Reposition ();
		UIsnapChild snap = grid.GetComponent<UIsnapChild> ();
		snap.enabled = true;
		return snap;
	}

	protected abstract string getIconName (string name);

	//replaces the preview, makes the character the active one and puts its items on it
	public virtual void loadCharacter (string name) {
		if (displayedCharacter != null) Destroy (displayedCharacter);
		displayedCharacter = Instantiate (Resources.Load (getCharacterPath (name)), characterPos, Quaternion.identity) as GameObject;
		displayedCharacter.GetComponent<character> ().CharacterName = name;
		char_equipment_displayed = data.characters_list.Find (c => c.Name == name);
		data.CharacterActive = char_equipment_displayed;
		loadItemEquiped ();
	}

	protected abstract string getCharacterPath (string name);
	protected abstract void loadItemEquiped ();
	protected abstract string getItemEquiped ();

	//the preview goes back to the equipped items and the panel lists the category's items
	public virtual void loadCategory (string category) {
		this.category = category;
		loadItemEquiped ();
		createItemsPanel ();
	}

	public abstract void loadItem (string name);

	//replaces the object on the socket; an empty name (no gadget yet) loads nothing
	protected virtual void loadObject (string name, string category, Transform socket) {
		if (displayedObject != null) Destroy (displayedObject);
		if (name == string.Empty) return;
		displayedObject = Instantiate (Resources.Load (getObjectPath (name, category))) as GameObject;
		displayedObject.name = name;
		displayedObject.transform.parent = socket;
		displayedObject.transform.localPosition = Vector3.zero;
	}

	protected abstract string getObjectPath (string name, string category);

	public virtual void loadTexture (string name) {
		Material mat = displayedCharacter.transform.Find (getCharacterBody (name)).gameObject.renderer.material;
		setTexture (mat, Resources.Load (getTexturePath (name)) as Texture2D);
	}

	protected abstract void setTexture (Material mat, Texture2D txt);
	protected abstract string getTexturePath (string name);
	protected abstract string getCharacterBody (string name);
	protected abstract void equipItem ();
	public abstract void buyEquipe ();
	protected abstract void setBuyButton ();
	protected abstract int getItemPrice ();

	//nothing to buy or equip: the button is gone
	protected virtual void setBuyButtonToOff () {
		setBuyButtonParts (false, false, string.Empty, BuyEquipeState.Equipped);
		buy_btn_sprite.enabled = false;
		equipe_label.enabled = false;
	}

	protected virtual void setBuyButtonToEquip () {
		setBuyButtonParts (true, false, "Equip", BuyEquipeState.Equip);
	}

	protected virtual void setBuyButtonToEquipped () {
		setBuyButtonParts (false, false, "Equipped", BuyEquipeState.Equipped);
	}

	protected virtual void setBuyButtonToBuy () {
		setBuyButtonParts (true, true, string.Empty, BuyEquipeState.Buy);
	}

	//the buy label, prize and icon when buying, else the equip label with its text
	void setBuyButtonParts (bool clickable, bool buy, string equipe, BuyEquipeState state) {
		buyEquipe_Btn.GetComponent<BoxCollider> ().enabled = clickable;
		buy_btn_sprite.enabled = true;
		buy_label.enabled = buy;
		equipe_label.enabled = !buy;
		equipe_label.text = equipe;
		prize_label.enabled = buy;
		if (buy) prize_label.text = getItemPrice ().ToString ();
		icon_buy.enabled = buy;
		buyEquipeState = state;
	}
}
