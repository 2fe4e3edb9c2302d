// The scenes and resources that the engine would load from the game's files, built in code as plainly
// as the scripts need and wired as the inspector would, with blank placeholder art: scene 0 the main
// menu, 1 the character menu, 2 the car menu.
using System;
using System.Linq;
using UnityEngine;

public static class Scenes {

	static readonly string[] characters = { "Lady", "Racer", "Giant", "Skullman" };

	/// <summary>
	/// Each index is the scene number that loads and Program.Start use: 0 main menu, 1 character
	/// menu, 2 car menu.
	/// </summary>
	public static void Register () {
		Application.levels[0] = MainMenu;
		Application.levels[1] = CharacterMenu;
		Application.levels[2] = CarMenu;
	}

	static void MainMenu () {
		// Every scene adds a data_exchange so that any of them can be loaded first. The menu tests
		// expect only one to remain after a scene change.
		DataExchange ();
		GameObject options = new GameObject ("options");
		options.AddComponent<AudioSource> ();
		optionMenu menu = options.AddComponent<optionMenu> ();
		// The volumes and credits panels share one spot, and the tests expect only one of them on
		// screen at a time.
		menu.bars = Add<UIWidget> ("volumes_panel", options.transform, 0f, 0f);
		menu.volumeSlider = Add<UISlider> ("music", menu.bars.transform, 0f, 50f);
		Label ("music_label", menu.volumeSlider.transform, "Music", -200f, 0f);
		menu.soundSlider = Add<UISlider> ("sound", menu.bars.transform, 0f, -50f);
		Label ("sound_label", menu.soundSlider.transform, "Sound", -200f, 0f);
		menu.credits = Add<UIWidget> ("credits_panel", options.transform, 0f, 0f);
		Label ("credits_text", menu.credits.transform, "Credits: the kart menu team", 0f, 0f);
		Button ("volumes", options.transform, "Volumes", menu.gotoVolumes, -200f, -200f);
		Button ("credits", options.transform, "Credits", menu.gotoCredits, 200f, -200f);
		// No click action is passed here. The character menu is reached through the added
		// load_charMenu.
		Button ("characters", null, "Characters", null, 0f, -300f).gameObject.AddComponent<load_charMenu> ();
	}

	static void CharacterMenu () {
		Stage ();
		character_menu menu = new GameObject ("menu").AddComponent<character_menu> ();
		Panels (menu, "hats", "dresses");
		menu.upgradePanel = UpValues (null).transform;
	}

	static void CarMenu () {
		Stage ();
		car_menu menu = new GameObject ("menu").AddComponent<car_menu> ();
		Panels (menu, "car_textures", "car_gadgets");
		// This must come after Panels, which creates the buy button that this label hangs on.
		menu.upgrade_gadgets_Label = Label ("upgrade_gadgets_label", menu.buyEquipe_Btn, "Upgrade", 0f, 30f);

		UIButton upgrade = Button ("upgrade", null, null, null, 400f, 100f);
		Add<UISprite> ("icon", upgrade.transform, -40f, 0f);
		Label ("Label", upgrade.transform, "Upgrade", 0f, 20f);
		Label ("upgrade_prize_label", upgrade.transform, "", 0f, -20f);
		upgrade.gameObject.AddComponent<upgradeButton> ().menu = menu;
		menu.upgradeButton = upgrade.transform;

		carUpgrade_panel level = Add<carUpgrade_panel> ("car_level", null, 400f, 250f);
		// Ten pips, one per car level; the tests treat 10 as the top level.
		level.levelDisplay = Pips (level.transform, 10);
		level.carName_label = Label ("car_name", level.transform, "", 0f, 40f);
		level.speed_bar = Bar ("speed", level.transform, -30f);
		level.acceleration_bar = Bar ("acceleration", level.transform, -60f);
		level.resistance_bar = Bar ("resistance", level.transform, -90f);
		menu.car_level_panel = level;

		gadgetUpgrade_panel gadget = Add<gadgetUpgrade_panel> ("gadget_level", null, -400f, 250f);
		gadget.level_panel = Add<showHidePanel> ("gadget_pips", gadget.transform, 0f, 0f);
		gadget.level_panel.gameObject.AddComponent<UIWidget> ();
		// Five pips, one for each entry of the five-level arrays that Item builds.
		gadget.levelDisplay = Pips (gadget.level_panel.transform, 5);
		gadget.up_panel = menu.upValuesPanel = UpValues (gadget.transform);
		menu.gadget_level_panel = gadget;

		Add<UILabel> ("coins", null, 0f, 330f).gameObject.AddComponent<coinsDisplay> ();
		UIpowerUps powerUps = new GameObject ("power_ups").AddComponent<UIpowerUps> ();
		powerUps.boostLabel = Label ("boosts", powerUps.transform, "", -500f, 330f);
		powerUps.shieldLabel = Label ("shields", powerUps.transform, "", -400f, 330f);
		// Stage has already put buy_fx into Resources through Assets, so this load must stay after
		// it.
		powerUps.buyFxBar = ((GameObject)Resources.Load ("Characters_menu/menu/buy_fx")).GetComponent<ParticleSystem> ();
		Button ("boost", powerUps.transform, "Boost", powerUps.UpdateBoost, -500f, 290f);
		Button ("shield", powerUps.transform, "Shield", powerUps.UpdateShield, -400f, 290f);
	}

	static void Stage () {
		DataExchange ();
		new GameObject ("character_cam") { tag = "character_cam" }.AddComponent<Camera> ();
		Assets ();
	}

	static void DataExchange () {
		new GameObject ("data_exchange").AddComponent<data_exchange> ();
	}

	//the two scroll panels, the category buttons and the buy button of a setting_menu
	static void Panels (setting_menu menu, string first, string second) {
		menu.char_panel.scrollView = ScrollView ("char", 200f);
		menu.items_panel.scrollView = ScrollView ("items", -100f);
		Category (menu, first, true, -150f);
		Category (menu, second, false, 150f);
		UIButton buy = Button ("buy", null, null, null, 0f, -250f);
		buy.gameObject.AddComponent<buyEquipeButton> ().setting_menu = menu;
		menu.buyEquipe_Btn = buy.transform;
		menu.buy_btn_sprite = buy.GetComponent<UISprite> ();
		// The Buy and Equip labels sit on the same spot. The tests see one or the other, depending
		// on whether the item is owned.
		menu.buy_label = Label ("buy_label", buy.transform, "Buy", 0f, 0f);
		menu.equipe_label = Label ("equipe_label", buy.transform, "Equip", 0f, 0f);
		menu.prize_label = Label ("prize_label", buy.transform, "", 40f, 0f);
		menu.icon_buy = Add<UISprite> ("icon_buy", buy.transform, 80f, 0f);
	}

	//panel root, anchor, clipped scroll view, grid with the snap, and the next and previous buttons
	static Transform ScrollView (string name, float y) {
		Transform root = Obj (name + "_panel", null, 0f, y).transform;
		Transform anchor = Add<UIAnchor> (name + "_anchor", root, 0f, 0f).transform;
		UIScrollView view = Add<UIScrollView> (name + "_scroll", anchor, 0f, 0f);
		// Soft clipping hides the buttons that lie outside the view.
		view.gameObject.AddComponent<UIPanel> ().clipping = UIDrawCall.Clipping.SoftClip;
		GameObject grid = Obj (name + "_grid", view.transform, 0f, 0f);
		grid.AddComponent<UIGrid> ();
		UIsnapChild snap = grid.AddComponent<UIsnapChild> ();
		// A drag shorter than 40 snaps back to the current button and a longer one moves on. The
		// tests stay put after a drag of 30 and advance after a drag of 100.
		snap.nextPageThreshold = 40f;
		foreach (scrollButton.Status state in new[] { scrollButton.Status.next, scrollButton.Status.previous }) {
			// Next and previous sit 600 to either side of the panel root, outside the clipped
			// view.
			scrollButton button = Button (name + "_" + state, root, null, null, state == scrollButton.Status.next ? 600f : -600f, 0f).gameObject.AddComponent<scrollButton> ();
			button.center = snap;
			button.state = state;
		}
		return view.transform;
	}

	static void Category (setting_menu menu, string category, bool startsActive, float x) {
		UIButton button = Button (category, null, category, null, x, -180f);
		UIToggle toggle = button.gameObject.AddComponent<UIToggle> ();
		// Group 2 makes the two category toggles exclusive and keeps them apart from groups 1 and
		// 3, which the button prefabs use.
		toggle.group = 2;
		toggle.startsActive = startsActive;
		categoryButton c = button.gameObject.AddComponent<categoryButton> ();
		c.setting_menu = menu;
		c.category = category;
	}

	static upValuesPanel UpValues (Transform parent) {
		upValuesPanel up = Add<upValuesPanel> ("up_values", parent, 0f, -320f);
		up.gameObject.AddComponent<UIWidget> ();
		up.speed_label = Label ("speed_up", up.transform, "", -100f, 0f);
		up.acceleration_label = Label ("acceleration_up", up.transform, "", 0f, 0f);
		up.resistance_label = Label ("resistance_up", up.transform, "", 100f, 0f);
		return up;
	}

	static tweenBar Bar (string name, Transform parent, float y) {
		GameObject bar = Obj (name, parent, 0f, y);
		bar.AddComponent<UIProgressBar> ();
		bar.AddComponent<UISprite> ();
		return bar.AddComponent<tweenBar> ();
	}

	static levelToggle[] Pips (Transform parent, int count) {
		var pips = new levelToggle[count];
		for (int i = 0; i < count; i++) {
			pips[i] = Add<levelToggle> ("pip" + i, parent, i * 20f, 0f);
			pips[i].icon_on = Add<UISprite> ("on", pips[i].transform, 0f, 0f);
			pips[i].icon_off = Add<UISprite> ("off", pips[i].transform, 0f, 0f);
		}
		return pips;
	}

	//button prefabs, the purchase effect, and each character's character, car and items
	static void Assets () {
		// These paths are the keys the menus load by. Char and car buttons share group 1, and item
		// buttons use group 3.
		ButtonPrefab<char_button> ("Characters_menu/menu/char_button", 1);
		ButtonPrefab<char_button> ("Characters_menu/menu/car_button", 1);
		ButtonPrefab<item_button> ("Characters_menu/menu/item_button", 3);
		GameObject fx = new GameObject ("buy_fx");
		fx.AddComponent<ParticleSystem> ().Play ();
		Resources.Add ("Characters_menu/menu/buy_fx", fx);
		foreach (string name in characters) {
			string folder = "Characters_menu/characters/" + name + "/";
			character person = Preview (name);
			person.head_socket = Obj ("head_socket", person.transform, 0f, 1f).transform;
			Resources.Add (folder + "character/" + name, person.gameObject);
			character car = Preview ("Car_" + name);
			car.gadget_socket = Obj ("gadget_socket", car.transform, 0f, 1f).transform;
			foreach (string wheel in new[] { "WheelFL", "WheelFR", "WheelRL", "WheelRR" })
				Obj (wheel + "Mesh", Obj (wheel, car.transform, 0f, 0f).transform, 0f, 0f).AddComponent<Renderer> ();
			Resources.Add (folder + "car/Car_" + name, car.gameObject);
			foreach (string hat in new[] { "01_goggles", "02_cap", "03_helmet", "04_crown", "05_horns" }) Item (folder + "hats/" + hat);
			foreach (string gadget in new[] { "01_spoiler", "02_rocket" }) Item (folder + "car_gadgets/" + gadget);
			// Skullman's first dress is its own; every other character's first dress is
			// 01_dress_lady.
			foreach (string dress in new[] { name == "Skullman" ? "01_dress_Skullman" : "01_dress_lady", "02_dress_" + name })
				Resources.Add (folder + "dresses/" + dress, new Texture2D (1, 1));
			foreach (string paint in new[] { "01_" + name + "_car", "02_" + name + "_car" })
				Resources.Add (folder + "car_textures/" + paint, new Texture2D (1, 1));
		}
	}

	static void ButtonPrefab<T> (string path, int group) where T : Component, new () {
		UIButton button = Button ("button", null, null, null, 0f, 0f);
		Add<UISprite> ("icon", button.transform, 0f, 0f);
		button.gameObject.AddComponent<UIToggle> ().group = group;
		// This replaces the null click action that Button set.
		button.onClick = button.gameObject.AddComponent<UIscrollOnButtonClick> ().ButtonClick;
		button.gameObject.AddComponent<T> ();
		Resources.Add (path, button.gameObject);
	}

	//a preview on the drag layer, with its body
	static character Preview (string body) {
		GameObject preview = new GameObject (body);
		preview.layer = 20;
		BoxCollider box = preview.AddComponent<BoxCollider> ();
		box.center = new Vector3 (0f, 0.5f, 0f);
		// A centre of 0.5 and a height of 2 make the box span y from -0.5 to 1.5, and it is 3 wide
		// along x.
		box.size = new Vector3 (3f, 2f, 2f);
		Obj (body, preview.transform, 0f, 0f).AddComponent<Renderer> ();
		return preview.AddComponent<character> ();
	}

	static void Item (string path) {
		GameObject go = new GameObject (path);
		// Five levels priced 50, 100, 150, 200 and 250, with speed up 1 to 5, acceleration up
		// fixed at 2 and resistance up fixed at 1.
		go.AddComponent<item> ().Itemlevels = Enumerable.Range (0, 5).Select (level =>
			new item.ItemLevel { price = 50 * (level + 1), speedUp = level + 1, accelerationUp = 2, resistanceUp = 1 }).ToArray ();
		Resources.Add (path, go);
	}

	static GameObject Obj (string name, Transform parent, float x, float y) {
		GameObject go = new GameObject (name);
		// The parent is set first so that the position set next is relative to it; with no parent
		// it is a world position.
		go.transform.parent = parent;
		go.transform.localPosition = new Vector3 (x, y, 0f);
		return go;
	}

	static T Add<T> (string name, Transform parent, float x, float y) where T : Component, new () => Obj (name, parent, x, y).AddComponent<T> ();

	static UILabel Label (string name, Transform parent, string text, float x, float y) {
		UILabel label = Add<UILabel> (name, parent, x, y);
		label.text = text;
		return label;
	}

	static UIButton Button (string name, Transform parent, string text, Action onClick, float x, float y) {
		GameObject go = Obj (name, parent, x, y);
		go.AddComponent<UISprite> ();
		go.AddComponent<BoxCollider> ();
		UIButton button = go.AddComponent<UIButton> ();
		button.onClick = onClick;
		if (text != null) Label (name + "_label", go.transform, text, 0f, 0f);
		return button;
	}
}
