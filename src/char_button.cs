/*
 * List button holding a character name and a menu, both given through write-only properties. A
 * click loads that character unless the component is disabled.
 */
using UnityEngine;

public class char_button : MonoBehaviour {

	private setting_menu setting_menu;
	private string characterName;

	public string CharacterName {
		set { characterName = value;}
	}

	public setting_menu Setting_menu {
		set { setting_menu = value;}
	}

	public void setActive() {
		transform.GetComponent<UIToggle> ().startsActive = true;
	}

	public void OnClick() {
		if (!enabled) return;
		setting_menu.loadCharacter (characterName);
	}
}
