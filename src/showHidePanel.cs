using UnityEngine;

/// <summary>
/// Hides or shows a panel through the alpha of the widget on its object, so it stays active.
/// </summary>
public class showHidePanel : MonoBehaviour {

	public void Hide() {
		GetComponent<UIWidget> ().alpha = 0f;
	}

	public void Show() {
		GetComponent<UIWidget> ().alpha = 1f;
	}
}
