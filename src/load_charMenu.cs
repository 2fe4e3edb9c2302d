/*
 * Loads the scene at build index 1 when this object is clicked.
 */
using UnityEngine;

public class load_charMenu : MonoBehaviour {

	private void OnClick() {
		Application.LoadLevel(1);
	}
}
