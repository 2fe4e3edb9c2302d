using UnityEngine;

/// <summary>
/// Shows the coins collected on the label of its object.
/// </summary>
public class coinsDisplay : MonoBehaviour {

	void Start() {
		updateDisplay ();
	}

	public void updateDisplay() {
		GetComponent<UILabel> ().text = GameObject.Find ("data_exchange").GetComponent<data_exchange> ().CoinsCollected.ToString ();
	}
}
