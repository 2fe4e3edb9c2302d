/*
 * Drives the menu scenes through typed commands and checks the printed screen, the saved
 * PlayerPrefs and the characters' data. Each test starts one scene by its build index with
 * Program.Start. It sends commands through Run and reads state back through the data_exchange
 * object found by name. The xUnit collection keeps these tests from running alongside others in
 * the same collection, so the shared static engine state is never touched by two tests at once.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The jobs, run as a user runs them: the start's scenes driven by its typed commands. The engine
/// stand-in keeps static state, so every test starts the program afresh with cleared PlayerPrefs.
/// </summary>
[Collection ("engine")]
public class MenuTests {

	/// <summary>
	/// xUnit builds a new instance for each test, so this runs before every one. Boosts and Shields
	/// are static fields, so a count set by one test would otherwise carry into the next.
	/// </summary>
	public MenuTests () {
		Engine.Reset ();
		PlayerPrefs.DeleteAll ();
		character_equipment.Boosts = 0;
		character_equipment.Shields = 0;
	}

	/// <summary>
	/// Each command goes to Program.Run in order and the returned texts are joined, so a trailing
	/// show prints the screen after all the earlier commands.
	/// </summary>
	static string Run (params string[] commands) => string.Concat (commands.Select (Program.Run));

	/// <summary>
	/// The object is looked up afresh on each use because a restart builds a new instance, which
	/// the data-exchange test checks.
	/// </summary>
	static data_exchange Data => GameObject.Find ("data_exchange").GetComponent<data_exchange> ();

	/// <summary>
	/// The scroll order Lady, Racer, Giant, Skullman puts the character whose prefs keys start with
	/// Racer_ at index 1.
	/// </summary>
	static character_equipment Racer => Data.characters_list[1];

	/// <summary>
	/// Purchases are checked by this sum rising or staying put, not by which stat moved.
	/// </summary>
	static float Stats (character_equipment c) => c.Car_speed + c.Car_acceleration + c.Car_resistance;

	[Fact]
	public void MainMenuSavesVolumesSwitchesPanelsAndLoadsTheCharacterMenu () {
		Program.Start (0);
		string screen = Run ("slide music 0.3", "click credits", "show");
		Assert.Contains ("credits_text", screen);
		Assert.DoesNotContain ("music_label", screen);
		screen = Run ("click volumes", "show");
		Assert.Contains ("music_label: Music", screen);
		Assert.DoesNotContain ("credits_text", screen);
		// The value compares exactly because SetFloat writes the round-trip format and GetFloat
		// parses it with the invariant culture.
		Assert.Equal (0.3f, PlayerPrefs.GetFloat ("musicVolume", 1f));
		Assert.Contains ("hats on", Run ("click characters", "show"));
		// The volume survives Engine.Reset through PlayerPrefs, so the bar's 0.30 shows that the
		// menu read the saved value.
		Engine.Reset ();
		Program.Start (0);
		Assert.Contains ("music bar 0.30", Run ("show"));
	}

	[Fact]
	public void DataExchangeStartsWithDefaultsThenSavedValuesKeepsOneInstanceAndDeleteAllKeyResets () {
		Program.Start (0);
		data_exchange first = Data;
		Assert.Equal ("Racer", first.CharacterActive.Name);
		Assert.Equal (0, first.CoinsCollected);
		Assert.Equal ("01_dress_Skullman", first.characters_list[3].Dress_on);
		first.CoinsCollected = 500;
		first.CharacterActive = first.characters_list[3];
		// Loading the character menu must keep this same data_exchange, and only one of them.
		Run ("click characters");
		Assert.Same (first, Data);
		Assert.Single (Object.FindObjectsOfType<data_exchange> ());
		// After a reset a new instance is built, yet it reads back the 500 coins and Skullman set
		// on the first.
		Engine.Reset ();
		Program.Start (0);
		Assert.NotSame (first, Data);
		Assert.Equal (500, Data.CoinsCollected);
		Assert.Equal ("Skullman", Data.CharacterActive.Name);
		Engine.Reset ();
		// Level 9 exists only in this test: a scene whose data_exchange has deleteAllKey set,
		// which must bring back the defaults despite the saved coins and character.
		Application.levels[9] = () => new GameObject ("data_exchange").AddComponent<data_exchange> ().deleteAllKey = true;
		Application.LoadLevel (9);
		// LoadLevel only records the index; this frame performs the load.
		Engine.Frame ();
		Assert.Equal (0, Data.CoinsCollected);
		Assert.Equal ("Racer", Data.CharacterActive.Name);
	}

	[Fact]
	public void CharacterMenuShowsThePickedCharacterWithItsItemsAndMakesItActive () {
		Program.Start (1);
		// X2 is locked, so clicking it leaves Racer in the preview.
		Assert.Contains ("preview Racer", Run ("click X2", "show"));
		string screen = Run ("click Giant", "show");
		Assert.Contains ("X2(locked)", screen);
		Assert.Contains ("preview Giant turned", screen);
		Assert.Contains ("wearing 01_goggles 01_dress_lady", screen);
		// Giant sits at index 2 of characters_list, so 2 is saved as the active character.
		Assert.Equal (2, PlayerPrefs.GetInt ("characterActive", -1));
	}

	[Fact]
	public void CharacterMenuBuysAnItemNotOwnedAndEquipsAnOwnedOne () {
		Program.Start (1);
		string screen = Run ("click 02_cap", "show");
		Assert.Contains ("buy_label: Buy", screen);
		Assert.Contains ("prize_label: 50", screen);
		Assert.Contains ("speed_up: +1", screen);
		float stats = Stats (Racer);
		screen = Run ("click buy", "show");
		Assert.Contains ("equipe_label: Equipped", screen);
		Assert.Contains ("wearing 02_cap", screen);
		Assert.Contains ("02_cap", Racer.Hats);
		Assert.Equal ("02_cap", PlayerPrefs.GetString ("Racer_hat", ""));
		Assert.True (Stats (Racer) > stats);
		stats = Stats (Racer);
		// The newline after Equip keeps this from matching Equipped.
		Assert.Contains ("equipe_label: Equip\n", Run ("click 01_goggles", "show"));
		Run ("click buy");
		Assert.Equal ("01_goggles", Racer.Hat_on);
		// Swapping the worn hat for one already owned must leave the stat total as it was.
		Assert.Equal (stats, Stats (Racer));
		// The bracketed name is the one the scroll centres on.
		Assert.Contains ("items_scroll shows [01_dress_lady] 02_dress_Racer", Run ("click dresses", "show"));
	}

	[Fact]
	public void CarMenuShowsTheCarLevelStatsAndUpgradePrice () {
		// Coins and Racer's level are saved before the start so the menu loads them.
		PlayerPrefs.SetInt ("coinsCollected", 150);
		PlayerPrefs.SetInt ("Racer_carLevel", 10);
		Program.Start (2);
		// The wait lets the stat bars ease to their values before they are read.
		string screen = Run ("click Giant", "wait 80", "show");
		Assert.Contains ("car_name: Giant", screen);
		Assert.Contains ("car_level level 1\n", screen);
		Assert.Contains ("speed bar 0.17\nacceleration bar 0.25\nresistance bar 0.50", screen);
		Assert.Contains ("upgrade_prize_label: 100", screen);
		Assert.DoesNotContain ("upgrade greyed", screen);
		// Raising Giant to level 2 and switching away and back makes the menu re-read it, and the
		// upgrade greys with the same 150 coins.
		Data.characters_list[2].Car_level = 2;
		Assert.Contains ("upgrade greyed", Run ("click Lady", "click Giant", "show"));
		// At level 10 Racer shows no price and the upgrade button takes no clicks.
		screen = Run ("click Racer", "show");
		Assert.Contains ("car_level level 10", screen);
		Assert.DoesNotContain ("upgrade_prize_label", screen);
		Assert.Equal ("upgrade takes no clicks now\n", Run ("click upgrade"));
	}

	[Fact]
	public void CarMenuBuysALevel () {
		PlayerPrefs.SetInt ("coinsCollected", 150);
		Program.Start (2);
		// One upgrade from level 1 costs 100: 150 coins leave 50, too few for the next level, so
		// the button greys.
		string screen = Run ("click upgrade", "show");
		Assert.Contains ("coins: 50", screen);
		Assert.Contains ("car_level level 2", screen);
		Assert.Contains ("upgrade greyed", screen);
		// The speed value changes at once, while the bar needs the wait to reach it.
		Assert.Equal (0.55f, Racer.Car_speed, 3);
		Assert.Equal (2, PlayerPrefs.GetInt ("Racer_carLevel", 0));
		Assert.Contains ("speed bar 0.55", Run ("wait 80", "show"));
	}

	[Fact]
	public void CarMenuEquipsPaintsAndBuysEquipsAndUpgradesGadgets () {
		Program.Start (2);
		string screen = Run ("click 02_Racer_car", "show");
		Assert.Contains ("equipe_label: Equip\n", screen);
		Assert.Contains ("wearing 02_Racer_car", screen);
		Assert.Contains ("equipe_label: Equipped", Run ("click buy", "show"));
		Assert.Equal ("02_Racer_car", PlayerPrefs.GetString ("Racer_carTexture", ""));
		// With no gadget picked yet the equip label is hidden.
		Assert.DoesNotContain ("equipe_label", Run ("click car_gadgets", "show"));
		Assert.Contains ("prize_label: 50", Run ("click 01_spoiler", "show"));
		float stats = Stats (Racer);
		// Buying a gadget turns the button into an upgrade at the next price: 100 after the first
		// 50.
		screen = Run ("click buy", "show");
		Assert.Contains ("upgrade_gadgets_label: Upgrade", screen);
		Assert.Contains ("prize_label: 100", screen);
		Assert.Contains ("wearing 01_spoiler", screen);
		Assert.True (Stats (Racer) > stats);
		// Four more clicks take the spoiler from level 1 to 5, after which the button reads
		// Equipped.
		Assert.Contains ("equipe_label: Equipped", Run ("click buy", "click buy", "click buy", "click buy", "show"));
		Assert.Equal (5, Racer.CarGadgets["01_spoiler"]);
		// Buying the rocket leaves the spoiler unequipped.
		Assert.Contains ("equipe_label: Equip\n", Run ("click 02_rocket", "click buy", "click 01_spoiler", "show"));
	}

	[Fact]
	public void ScrollPanelsStepCentreAndSnapToAButton () {
		Program.Start (1);
		Assert.Contains ("char_scroll shows [Racer] Giant Skullman X2", Run ("click char_next", "wait 80", "show"));
		Assert.Contains ("char_scroll shows [Racer] Giant Skullman X2", Run ("click char_next", "wait 80", "show"));
		Assert.Contains ("char_scroll shows Lady [Racer]", Run ("click char_previous", "wait 80", "show"));
		// A 30-pixel drag springs back to the same view, while 100 moves it on; each wait lets the
		// spring settle.
		Assert.Contains ("char_scroll shows Lady [Racer]", Run ("drag char_scroll -30", "wait 80", "show"));
		Assert.Contains ("char_scroll shows [Racer] Giant", Run ("drag char_scroll -100", "wait 80", "show"));
		Assert.Contains ("char_scroll shows [Skullman] X2", Run ("click Skullman", "wait 80", "show"));
		// A short drag snaps back to Skullman.
		Assert.Contains ("char_scroll shows Racer Giant [Skullman] X2", Run ("drag char_scroll -20", "wait 80", "show"));
		Assert.Contains ("items_scroll shows [01_dress_Skullman] 02_dress_Skullman", Run ("click dresses", "drag items_scroll -100", "wait 80", "show"));
	}

	[Fact]
	public void PreviewSpinsAndEasesBackAfterADrag () {
		Program.Start (1);
		Transform preview = Object.FindObjectOfType<character> ().transform;
		float Turn (string command) {
			float before = preview.rotation.eulerAngles.y;
			Run (command);
			return preview.rotation.eulerAngles.y - before;
		}
		// At 0.4 degrees a step, as the last assert shows, 50 steps turn the preview 20 degrees.
		Assert.Equal (20f, Turn ("wait 50"), 2);
		Assert.True (Turn ("drag preview 10") > 2f);
		// After a long wait the drag's extra spin has eased away and one step is back to the idle
		// 0.4.
		Run ("wait 500");
		Assert.Equal (0.4f, Turn ("wait 1"), 2);
	}

	[Fact]
	public void PowerUpsShowTheirCountsAndAnEffectAtTheLabel () {
		// The counts are set on the static fields before the start, and the labels show them.
		character_equipment.Boosts = 3;
		character_equipment.Shields = 1;
		Program.Start (2);
		string screen = Run ("show");
		Assert.Contains ("boosts: 3\nshields: 1", screen);
		Assert.DoesNotContain ("effect", screen);
		// Each click puts the effect at its own label, 100 apart along x.
		Assert.Contains ("effect at (-500, 330, -0.5)", Run ("click boost", "show"));
		Assert.Contains ("effect at (-400, 330, -0.5)", Run ("click shield", "show"));
	}
}
