using UnityEngine;

/// <summary>
/// Scene-persistent singleton holding characters, coins and volumes across the menu and race
/// scenes.
/// </summary>
public class data_exchange : MonoBehaviour {

	//this class is for exchanging data between scenes (main menu and racing scene)

	//persistent characters
	public System.Collections.Generic.List<character_equipment> characters_list = new System.Collections.Generic.List<character_equipment>();
	//singleton instance
	private static data_exchange instance = null;

	private float musicVolume = 1;
	private float soundVolume = 1;

	private character_equipment characterActive;
	//coins collected
	private int coinsCollected;
	//if first acces
	private bool firstAcces = true;
	//if the user is logged (it always starts logged, but if the user wants to logout the app)
	private bool logged;
	//prizes in the race (when race finished)
	private int[] levelPrizes;
	//delta times for the records
	private float[] levelsDeltaTime; 
	//this flag is used when the user has played the prototype levels (it just change,so when the first level is played this flag changes,
	//tutorial must be one time only
	bool prototypeLevelLoaded = false;
	//flag to delete all key for test purposes
	public bool deleteAllKey;
	//properties
	public character_equipment CharacterActive {
		get {
			return this.characterActive;
		}
		set {
			characterActive = value;
			//the characterActive is selected from the screen in each time. simple solve: we iterate over the list to find the characterActive in it, store its index
			for(int i=0;i<characters_list.Count;i++){
				if(characterActive.Name==characters_list[i].Name){
					PlayerPrefs.SetInt("characterActive",i);
					break;
				}
			}
		}
	}

	public float GetLeveldeltaTime(int id){
		// No bounds check; id must be 0 to 9 to match the ten entries set up in Awake.
		return this.levelsDeltaTime[id];
	}

	public bool PrototypeLevelLoaded {
		get {
			return this.prototypeLevelLoaded;
		}
		set {
			prototypeLevelLoaded = value;
		}
	}
	public float MusicVolume{
		get{
			return this.musicVolume;
		}	
		set{
			this.musicVolume=value;
			PlayerPrefs.SetFloat("musicVolume",this.musicVolume);
		}
	}
	
	public float SoundVolume{
		get{
			return this.soundVolume;
		}	
		set{
			soundVolume=value;
			PlayerPrefs.SetFloat("soundVolume",soundVolume);
		}
	}
	
	public int CoinsCollected{
		get{
			return this.coinsCollected;
		}
		set{
			coinsCollected=value;
			PlayerPrefs.SetInt("coinsCollected",coinsCollected);
		}
	}
	
	public bool FirstAcces{
		get{
			return firstAcces;
		}
		set{
			firstAcces=value;
		}
	}
	public bool Logged{
		get{
			return logged;
		}
		set{
			logged=value;
		}
	}

	//methods
	//awake methot (called before start method)
	void Awake(){
		//only one instance of the class is possible
		//thats the reason to use singleton
		// if we already have a first instance, destroy the clone gameobject
		if(instance != null){
			//this instance will replace any other non-singleton gameobject
			//destroy the gameobject, not just the script
			Destroy(gameObject);
		}else{
			// this will be the first reference to the class
			instance = this;  
			// don't destroye the Gameobject and it components (escene) when the scene change;
			DontDestroyOnLoad(gameObject);

			// Must run before anything reads PlayerPrefs so every value below falls back to its
			// default.
			if(deleteAllKey){
				PlayerPrefs.DeleteAll();
			}
			//setup level prizes
			setupLevelPrizes ();

			setupLevelsDeltaTime();

			//setup a list of characters
			//each one with their own scenes, then use the data_exchange script
			// to keep persistent data across the scenes
			SetupCharacters();
					
            
            // Default index 1 makes Racer active on a first run. The field is set directly,
            // skipping the property so nothing is written back.
            characterActive=characters_list[PlayerPrefs.GetInt("characterActive",1)];
            soundVolume=PlayerPrefs.GetFloat("soundVolume",1);
            musicVolume=PlayerPrefs.GetFloat("musicVolume",1);
			coinsCollected=PlayerPrefs.GetInt("coinsCollected",0);
		}
	}

	private void setupLevelPrizes(){
		// Ten prizes, one per level, shared by reference with every character.
		levelPrizes= new int[10]{50,100,200,400,600,800,1000,1200,1800,2500};
	}

	private void setupLevelsDeltaTime(){
		levelsDeltaTime = new float[]{0,0,0,0,0,0,0,0,1,1}; 
	}
	//method that setup the list that stor the characters
	private void SetupCharacters(){
		
		string name="Lady";
		// The order of these additions fixes the indices 0 to 3 used below and stored under
		// "characterActive"; reordering would load the wrong saved character.
		characters_list.Add(new character_equipment(name,
		                            PlayerPrefs.GetString(name+"_hat","01_goggles"),
		                            PlayerPrefs.GetString(name+"_dress","01_dress_lady"),
		                            PlayerPrefs.GetString(name+"_carTexture","01_Lady_car")
		                               ));
		// Going through the setters writes each loaded or default value back to PlayerPrefs at
		// startup.
		characters_list[0].Car_speed=PlayerPrefs.GetFloat(name+"_carSpeed",0.4f);
		characters_list[0].Car_acceleration=PlayerPrefs.GetFloat(name+"_carAcceleration",0.3f);
		characters_list[0].Car_resistance=PlayerPrefs.GetFloat(name+"_carResistance",0.25f);
		characters_list[0].Car_upgradePrize=Random.Range(0,500);
		characters_list[0].Car_Increments=new float[]{0.037f,0.04f,0.02f,0};
		characters_list[0].Car_level=PlayerPrefs.GetInt(name+"_carLevel",1);
		characters_list[0].LevelPrizes=levelPrizes;
		name="Racer";
		characters_list.Add(new character_equipment(name,
		                            PlayerPrefs.GetString(name+"_hat","01_goggles"),
		                            PlayerPrefs.GetString(name+"_dress","01_dress_lady"),
		                            PlayerPrefs.GetString(name+"_carTexture","01_Racer_car")));
		characters_list[1].Car_speed=PlayerPrefs.GetFloat(name+"_carSpeed",0.5f);
		characters_list[1].Car_acceleration=PlayerPrefs.GetFloat(name+"_carAcceleration",0.35f);
		characters_list[1].Car_resistance=PlayerPrefs.GetFloat(name+"_carResistance",0.1f);
		// Racer gets a fixed upgrade prize while the others get a random one from 0 to 499.
		characters_list[1].Car_upgradePrize=2;
		characters_list[1].Car_Increments=new float[]{0.05f,0.032f,0.015f ,0};
		characters_list[1].Car_level=PlayerPrefs.GetInt(name+"_carLevel",1);
		characters_list[1].LevelPrizes=levelPrizes;
		
		name="Giant";
		characters_list.Add(new character_equipment(name,
		                            PlayerPrefs.GetString(name+"_hat","01_goggles"),
		                            PlayerPrefs.GetString(name+"_dress","01_dress_lady"),
		                            PlayerPrefs.GetString(name+"_carTexture","01_Giant_car")
		                            ));
		characters_list[2].Car_speed=PlayerPrefs.GetFloat(name+"_carSpeed",0.17f);
		characters_list[2].Car_acceleration=PlayerPrefs.GetFloat(name+"_carAcceleration",0.25f);
		characters_list[2].Car_resistance=PlayerPrefs.GetFloat(name+"_carResistance",0.5f);
		characters_list[2].Car_upgradePrize=Random.Range(0,500);
		characters_list[2].Car_Increments=new float[]{0.019f,0.03f,0.05f ,0};
		characters_list[2].Car_level=PlayerPrefs.GetInt(name+"_carLevel",1);
		characters_list[2].LevelPrizes=levelPrizes;
		
		name="Skullman";
		characters_list.Add(new character_equipment(name,
		                            PlayerPrefs.GetString(name+"_hat","01_goggles"),
		                            PlayerPrefs.GetString(name+"_dress","01_dress_Skullman"),
		                            PlayerPrefs.GetString(name+"_carTexture","01_Skullman_car")));
		characters_list[3].Car_speed=PlayerPrefs.GetFloat(name+"_carSpeed",0.27f);
		characters_list[3].Car_acceleration=PlayerPrefs.GetFloat(name+"_carAcceleration",0.27f);
		characters_list[3].Car_resistance=PlayerPrefs.GetFloat(name+"_carResistance",0.43f);
		characters_list[3].Car_upgradePrize=Random.Range(0,500);
		characters_list[3].Car_Increments=new float[]{0.030f,0.032f,0.037f ,0};
		characters_list[3].Car_level=PlayerPrefs.GetInt(name+"_carLevel",1);
		characters_list[3].LevelPrizes=levelPrizes;
	}
}
