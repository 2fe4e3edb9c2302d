using UnityEngine;

/// <summary>
/// Level panel of the car with its name and the speed, acceleration and resistance bars.
/// </summary>
public class carUpgrade_panel : level_panel {

	public tweenBar speed_bar;
	public tweenBar acceleration_bar;
	public tweenBar resistance_bar;
	public UILabel carName_label;

	/// <summary>
	/// Empties the bars at once, so the next values are tweened from 0.
	/// </summary>
	public void resetBars() {
		resetBar (speed_bar);
		resetBar (acceleration_bar);
		resetBar (resistance_bar);
	}

	public void setDisplayValue(character_equipment character) {
		tween (speed_bar, character.Car_speed);
		tween (acceleration_bar, character.Car_acceleration);
		tween (resistance_bar, character.Car_resistance);
	}

	public void setCarName(character_equipment character) {
		carName_label.text = character.Name;
	}

	void resetBar(tweenBar bar) {
		bar.Stop ();
		bar.GetComponent<UIProgressBar> ().value = 0f;
	}

	// A running tween is stopped first: two tweens to different values would never end.
	void tween(tweenBar bar, float value) {
		bar.Stop ();
		bar.tweenValue (value);
	}
}
