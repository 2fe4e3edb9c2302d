using UnityEngine;
using Xunit;

/// <summary>
/// The jobs, run as a user runs them: the start's scenes driven by its typed commands. The engine
/// stand-in keeps static state, so every test starts the program afresh with cleared PlayerPrefs.
/// </summary>
[Collection ("engine")]
public class MenuTests {

	public MenuTests () {
		Engine.Reset ();
		PlayerPrefs.DeleteAll ();
		character_equipment.Boosts = 0;
		character_equipment.Shields = 0;
	}

	static string Run (params string[] commands) {
		string output = "";
		foreach (string command in commands) output += Program.Run (command);
		return output;
	}

	[Fact]
	public void CharacterMenuShowsThePickedCharacterWithItsItemsAndMakesItActive () {
		Program.Start (1);
		Assert.Contains ("preview Racer", Run ("click X2", "show"));
		string screen = Run ("click Giant", "show");
		Assert.Contains ("X2(locked)", screen);
		Assert.Contains ("preview Giant turned", screen);
		Assert.Contains ("wearing 01_goggles 01_dress_lady", screen);
		Assert.Equal (2, PlayerPrefs.GetInt ("characterActive", -1));
	}
}
