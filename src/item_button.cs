using UnityEngine;

/// <summary>
/// Button for one item in a panel; a click passes its item name to the owning setting_menu.
/// </summary>
public class item_button : MonoBehaviour {
	//this class is for the item dynamically (item button) that we load on the character panel
	//this is the object that instantiate the object

	//the setting menu that is part of
	private setting_menu setting_menu;
	//the name of the item in the database	
	private string itemName;

	//getters

	public string ItemName {
		get {
			return itemName;
		}
		set {
			itemName = value;
		}
	}
	
	public setting_menu Setting_menu {
		set {
			setting_menu = value;
		}
	}

	public void setActive(){
		// Only affects the toggle's initial state, so it must be called before the toggle starts.
		transform.GetComponent<UIToggle>().startsActive=true;
	}
		
	//method that sends the itemname and pos to the setting menu when the char_button is clicked
	public void OnClick(){
		//if it is disabled, dont work
		if(!enabled)return;
		//else let loading the char
		setting_menu.loadItem(itemName);
	}
}
