/*
 * Row of level pips. setToLevel turns all of them off, then lights the first level pips; for
 * example, 3 lights indices 0 to 2.
 */
using UnityEngine;

public class level_panel : MonoBehaviour {
	
	public levelToggle[] levelDisplay;

	public void setToLevel(int level) {
		setoff ();
		for (int i = 0; i < level; i++) {
			levelDisplay[i].setOn();
		}
	}

	public void setoff() {
		for (int i = 0; i < levelDisplay.Length; i++) {
			levelDisplay[i].setOff();
		}
	}
}
