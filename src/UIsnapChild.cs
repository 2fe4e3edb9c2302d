using UnityEngine;

[AddComponentMenu("NGUI/Interaction/Center Scroll View on Child")]
public class UIsnapChild : UICenterOnChild {
	
	void Awake() {
		// Starts disabled; Recenter and the inherited centering do nothing until something enables
		// it.
		enabled = false;
	}

	public override void Recenter()
	{
		if (!enabled) return;

		if (mScrollView == null)
		{
			mScrollView = NGUITools.FindInParents<UIScrollView>(gameObject);

			if (mScrollView == null)
			{
				Debug.LogWarning(GetType() + " requires " + typeof(UIScrollView) + " on a parent object in order to work", this);
				enabled = false;
				return;
			}
			// Drag-finished hooks are attached once, on first finding the scroll view.
			mScrollView.onDragFinished = OnDragFinished;

			if (mScrollView.horizontalScrollBar != null)
				mScrollView.horizontalScrollBar.onDragFinished = OnDragFinished;

			if (mScrollView.verticalScrollBar != null)
				mScrollView.verticalScrollBar.onDragFinished = OnDragFinished;
		}
		
		if (mScrollView.panel == null) return;


		// Calculate the panel's center in world coordinates
		
		/// get the number of items to show
		float region_width = mScrollView.panel.baseClipRegion.z ;
		float item_widht = mScrollView.transform.GetComponentInChildren<UIGrid> ().cellWidth;
		// Visible slots = clip width / cell width, e.g. 608 / 152 = 4.
		float numItemsVisible = region_width / item_widht;
		Vector3[] corners = mScrollView.panel.worldCorners;
		// Target point is the centre of the first slot: left edge plus width / (2 * slots), e.g. a
		// 4 unit wide view with 4 slots gives left edge + 0.5.
		Vector3 center = new Vector3(corners[0].x + (corners[2].x - corners[0].x) / (numItemsVisible * 2), corners[0].y, corners[0].z);
		// Momentum is subtracted so the snap picks where the drag would have stopped.
		Vector3 viewCenter = center - mScrollView.currentMomentum * (mScrollView.momentumAmount * 0.1f);

		// Stop the scroll view
		mScrollView.currentMomentum = Vector3.zero;

		// Determine the child whose edge is closest to the center
		float min = float.MaxValue;
		Transform closest = null;
		Transform trans = transform;
		int closest_index = 0;

		for (int i = 0, imax = trans.childCount; i < imax; ++i)
		{
			Transform t = trans.GetChild(i);
			float sqrDist = Vector3.SqrMagnitude(t.position - viewCenter);

			if (sqrDist < min)
			{
				min = sqrDist;
				closest = t;
				closest_index = i;
			}
		}

		// A drag that ends on the already centered child still turns the page when it travels
		// further than nextPageThreshold.
		if (nextPageThreshold > 0f && UICamera.currentTouch != null && mCenteredObject != null && mCenteredObject.transform == trans.GetChild(closest_index))
		{
			Vector2 totalDelta = UICamera.currentTouch.totalDelta;
			float delta = 0f;

			switch (mScrollView.movement)
			{
			case UIScrollView.Movement.Horizontal: 	delta = totalDelta.x; 		break;
			case UIScrollView.Movement.Vertical: 	delta = totalDelta.y; 		break;
			default: 								delta = totalDelta.magnitude; break;
			}
			
			if (delta > nextPageThreshold)
			{
				if (closest_index > 0) closest_index --;
			} else if (delta < -nextPageThreshold) {
				if (closest_index < (trans.childCount - 1)) closest_index ++;
			}
		}
	
		// The index is capped at childCount - slots so the last page stays full instead of leaving
		// empty slots, e.g. 10 children and 4 slots cap it at 6; with fewer children than slots it is 0.
		closest_index = closest_index > trans.childCount - numItemsVisible ? Mathf.Max (0, (int)(trans.childCount - numItemsVisible)) : closest_index;
		closest = trans.GetChild (closest_index);
		// Center the object on the spot
		CenterOn (closest, center);
	}

	/// <summary>
	/// Same first-slot target as Recenter, so clicks and drags end in one place.
	/// </summary>
	public override void CenterOn(Transform target)
	{
		if (mScrollView != null && mScrollView.panel != null)
		{
			/// get the number of items to show
			float region_width = mScrollView.panel.baseClipRegion.z ;
			float item_widht = mScrollView.transform.GetComponentInChildren<UIGrid> ().cellWidth;
			float numItemsVisible = region_width / item_widht;
			Vector3[] corners = mScrollView.panel.worldCorners;
			Vector3 center = new Vector3(corners[0].x + (corners[2].x - corners[0].x) / (numItemsVisible * 2), corners[0].y, corners[0].z);
			CenterOn(target, center);	
		}
	}

	/// <summary>
	/// Scrolls back to the start on x while keeping y and z; needs Recenter to have found the
	/// scroll view first, as mScrollView is set only there.
	/// </summary>
	public void Reset() {
		mScrollView.panel.clipOffset 	= 		new Vector2(0f,0f);
		mScrollView.panel.transform.localPosition = new Vector3(0f, mScrollView.panel.transform.localPosition.y, mScrollView.panel.transform.localPosition.z);
	}
}
