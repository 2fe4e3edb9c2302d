using UnityEngine;
using System.Collections;

/// <summary>
/// Eases a progress bar toward a target and hides its sprite while the value is 0.
/// </summary>
public class tweenBar : MonoBehaviour {

	bool isMoving 								= 		false;
	UIProgressBar progBar;
	UISprite spriteBar;
	public car_menu menu;

	public bool IsMoving {
		get { return isMoving; }
	}

	void Awake() {
		progBar = transform.GetComponent<UIProgressBar> ();
		spriteBar = transform.GetComponent<UISprite> ();
	}

	/// <summary>
	/// Started by name so Stop can end it with StopCoroutine by the same name; a running tween is
	/// stopped first, as two tweens to different values would never end.
	/// </summary>
	public void tweenValue(float value) {
		
		Stop ();
		isMoving = true;

		checkVisbility ();
		StartCoroutine ("tween", value);
	}

	public void Stop() {
		StopCoroutine ("tween");
		isMoving = false;
	}

	IEnumerator tween(float value) {

		while(progBar.value != value) {
			progBar.value = Mathf.Lerp (progBar.value, value, Time.deltaTime * 5f);
			// Lerp only approaches the target, so within 0.001 the value is snapped to let the
			// loop end.
			if (Mathf.Abs (progBar.value - value) < 0.001f) progBar.value = value;
			checkVisbility ();
			yield return new WaitForFixedUpdate ();
		}

		isMoving = false;
	}

	void checkVisbility() {

		if (progBar.value == 0f)  spriteBar.enabled = false;
		else spriteBar.enabled = true;
	}
}
