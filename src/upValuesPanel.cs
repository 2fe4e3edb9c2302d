using UnityEngine;

/// <summary>
/// Panel with the stat ups of the item shown; setting them shows the panel.
/// </summary>
public class upValuesPanel : showHidePanel {

	public UILabel speed_label;
	public UILabel acceleration_label;
	public UILabel resistance_label;

	public void setUpValue(int speed, int acceleration, int resistance) {
		speed_label.text = "+" + speed;
		acceleration_label.text = "+" + acceleration;
		resistance_label.text = "+" + resistance;
		Show ();
	}
}
