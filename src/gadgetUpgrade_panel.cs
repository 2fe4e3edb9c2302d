/*
 * Gadget level bars with two extra show/hide panels, which car_menu hides on every buy-button
 * refresh.
 */
using UnityEngine;

public class gadgetUpgrade_panel : level_panel {

	public showHidePanel up_panel;
	public showHidePanel level_panel;
}
