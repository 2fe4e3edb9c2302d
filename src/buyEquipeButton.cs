/*
 * Click handler that passes to setting_menu.buyEquipe, which acts on the menu's current buy state.
 */
using UnityEngine;

public class buyEquipeButton : MonoBehaviour {

	public setting_menu setting_menu;
	
	public void OnClick() {
		setting_menu.buyEquipe ();
	}
}
