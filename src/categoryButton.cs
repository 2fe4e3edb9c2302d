/*
 * Category tab. In Awake, the toggle that starts active sets the menu's first category. A click
 * loads this category unless it is already shown.
 */
using UnityEngine;

public class categoryButton : MonoBehaviour {
	
	public setting_menu setting_menu;
	private UIToggle uitoggle;
	public string category;

	void Awake() {
		uitoggle = gameObject.GetComponent<UIToggle> ();
		if (uitoggle.startsActive) setting_menu.Category = category;
	}
	
	void OnClick () {

		if (setting_menu.Category == category) return;
		setting_menu.loadCategory (category);
	}
}
