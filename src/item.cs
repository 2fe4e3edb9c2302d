using UnityEngine;

public class item : MonoBehaviour {
//this class stores the itemname. Each object (item) received (disabled) by the characters (character_menu) has this script
	//to store its own values
	//the name of the item 
	private string itemName;

	/// <summary>
	/// Level values are filled in the inspector; the character menu only reads entry 0.
	/// </summary>
	public ItemLevel[] Itemlevels;
	
	public string ItemName {
		get {
			return itemName;
		}
		set {
			itemName = value;
		}
	}
	/// <summary>
	/// Serializable so the inspector can edit the level array.
	/// </summary>
	[System.Serializable]
	public class ItemLevel{
		public int price;
		public int speedUp;
		public int accelerationUp;
		public int resistanceUp;
	}
}
