/*
 * Click handler that makes car_menu buy the next car level.
 */
using UnityEngine;

public class upgradeButton : MonoBehaviour {

	public car_menu menu;

	public void OnClick() {
		menu.calculateUpgrade ();
	}
}
