/*
 * Centers the enclosing scroll view on the clicked button. It uses a parent UIsnapChild when one
 * exists; otherwise it springs a clipped parent panel so the button lands at the panel origin.
 */
using UnityEngine;

[AddComponentMenu("NGUI/Interaction/Center Scroll View on Click")]
public class UIscrollOnButtonClick : MonoBehaviour 
{	
	public void ButtonClick()
	{
		UICenterOnChild centerChild 			= NGUITools.FindInParents<UIsnapChild>(gameObject);
		UIPanel panel 							= NGUITools.FindInParents<UIPanel>(gameObject);
		
		// A UIsnapChild that is found but disabled makes the click do nothing, and the panel route
		// is not tried.
		if (centerChild != null)
		{
			if (centerChild.enabled)
			{
				centerChild.CenterOn(transform);
			}
		}
		else if (panel != null && panel.clipping != UIDrawCall.Clipping.None)
		{
			// This is an old-school move-based scroll view
			UIScrollView sv 				= panel.GetComponent<UIScrollView>();
			// Negating the button's panel-space position gives the panel offset that brings the
			// button to the origin. Axes the scroll view can't move keep the panel's current
			// value.
			Vector3 pos 					= -panel.cachedTransform.InverseTransformPoint(transform.position);
			if (!sv.canMoveHorizontally) pos.x = panel.cachedTransform.localPosition.x;
			if (!sv.canMoveVertically) pos.y = panel.cachedTransform.localPosition.y;
			SpringPanel.Begin(panel.cachedGameObject, pos, 6f);
		}
	}
}
