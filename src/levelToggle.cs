/*
 * One level pip: setOn and setOff each show one of two sprites, and Hide shows neither.
 */
using UnityEngine;

public class levelToggle : MonoBehaviour {

	public UISprite icon_on;
	public UISprite icon_off;

	public void setOn() {
		icon_off.enabled = false;
		icon_on.enabled = true;
	}

	public void setOff() {
		icon_off.enabled = true;
		icon_on.enabled = false;
	}

	public void Hide() {
		icon_off.enabled = false;
		icon_on.enabled = false;
	}
}
