using UnityEngine;

/// <summary>
/// Per-character save data; setters that matter write straight to PlayerPrefs with keys prefixed by
/// the character name.
/// </summary>
public class character_equipment {
	//this class holds the character equipment
	//the character name
	private string characterName;
	//the character name for the preferences (all characters preferences are stores in the same preference set: every variable must to have its own unique code
	private string character;

	//items
	public System.Collections.Generic.List<string> Hats;
	public System.Collections.Generic.List<string> Dresses;
	/// <summary>
	/// Gadgets are not persisted; the dictionary starts empty on every run.
	/// </summary>
	public System.Collections.Generic.Dictionary<string, int> CarGadgets;

	//the hats the character is wearing
	private string hat_on;
	//the dress the character is wearing
	private string dress_on;
	//the car Texture the character is wearing
	private string carTexture_on;
	//the car Gadgets the character is wearing
	private string carGadgets_on;

	//the car characteristics
	/*Warning: all values are given as a multiple of the machine appartament*/
	//the car speed
	private float car_speed;
	//the car acceleration
	private float car_acceleration;
	//the car resistance
	private float car_resistance;
	//the random prize the the character will ask to upgrade every time the user switch the character
	private int car_upgradePrize;
	//every given character could get an upgrade. Each upgrade is an increment (in 0.0> 1.0) that will apply to the correspong values
	private float[] car_increments;
	//the level the car is
	private int car_level;
	//the shields and boost the character possesses
	public static int Shields;
	/// <summary>
	/// Static, so shields and boosts are shared by all characters rather than held per character.
	/// </summary>
	public static int Boosts;
	//level completed prizes
	public int[] levelPrizes;

	public character_equipment (string name,string hat_on,string dress_on, string carTexture_on)
	{
		this.characterName = name;
		this.character = name;
		this.hat_on = hat_on;
		this.dress_on = dress_on;
		this.carTexture_on = carTexture_on;
		this.carGadgets_on = string.Empty;

		//items the character can wear
		Hats = new System.Collections.Generic.List<string> ();
		// The starting hat always counts as owned, so it shows as Equip or Equipped, never Buy.
		Hats.Add (this.hat_on);
		// Likewise the starting dress.
		Dresses = new System.Collections.Generic.List<string> ();
		Dresses.Add (this.dress_on);

		CarGadgets = new System.Collections.Generic.Dictionary<string, int> ();
	}

	public string Name {
		get {
			return this.characterName;
		}
		set {
			characterName = value;
		}
	}

	public string Hat_on {
		get {
			return this.hat_on;
		}
		set {
			hat_on = value;
			//set the preference datas
			PlayerPrefs.SetString (character + "_hat", hat_on);
		}
	}

	public string Dress_on {
		get {
			return this.dress_on;
		}
		set {
			dress_on = value;
			//set the preference datas
			PlayerPrefs.SetString (character + "_dress", dress_on);
		}
	}

	public string CarTexture_on {
		get {
			return this.carTexture_on;
		}
		set {
			carTexture_on = value;
			//set the preference datas
			PlayerPrefs.SetString (character + "_carTexture", carTexture_on);
		}
	}

	public string CarGadgets_on {
		get {
			return this.carGadgets_on;
		}
		set {
			// Unlike the other equipped items this is not saved to PlayerPrefs.
			carGadgets_on=value;
		}
	}
	public float Car_speed {
		get {
			return this.car_speed;
		}
		set {
			car_speed=value;
			PlayerPrefs.SetFloat(character+"_carSpeed",car_speed);
		}
	}

	public float Car_acceleration {
		get {
			return this.car_acceleration;
		}
		set {
			car_acceleration=value;
			PlayerPrefs.SetFloat(character+"_carAcceleration",car_acceleration);
		}
	}

	public float Car_resistance {
		get {
			return this.car_resistance;
		}
		set {
			car_resistance=value;
			PlayerPrefs.SetFloat(character+"_carResistance",car_resistance);
		}
	}

	public int Car_upgradePrize {
		get {
			return this.car_upgradePrize;
		}
		set {
			// Not persisted; it is assigned anew each time the characters are set up.
			car_upgradePrize=value;
		}
	}

	public float[] Car_Increments {
		get {
			return this.car_increments;
		}
		set {
			car_increments=value;
		}
	}

	public int Car_level {
		get {
			return this.car_level;
		}
		set {
			car_level=value;
			PlayerPrefs.SetInt(character+"_carLevel",car_level);
		}
	}

	public int[] LevelPrizes {
		get {
			return this.levelPrizes;
		}
		set {
			levelPrizes=value;
		}
	}
}
