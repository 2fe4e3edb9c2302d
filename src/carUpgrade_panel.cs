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
		speed_bar.tweenValue (character.Car_speed);
		acceleration_bar.tweenValue (character.Car_acceleration);
		resistance_bar.tweenValue (character.Car_resistance);
	}

	public void setCarName(character_equipment character) {
		carName_label.text = character.Name;
	}

	void resetBar(tweenBar bar) {
		bar.Stop ();
		bar.GetComponent<UIProgressBar> ().value = 0f;
	}
}
