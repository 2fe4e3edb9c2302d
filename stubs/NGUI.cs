// Replacement for the NGUI widget kit, which can't be had here: the widgets, the clipped panel, the
// scroll view, the grid, centring on a child and the spring that moves a panel, with only the members
// that the game's scripts and the start call. Like NGUI's own classes they are in the global
// namespace. Units are the panel's pixels; a grid lays its children out in one row.
using System;
using UnityEngine;

public class UIWidget : MonoBehaviour {
	public float alpha = 1f;
}

public class UILabel : UIWidget {
	public string text = "";
}

public class UISprite : UIWidget {
	public string spriteName;
}

public class UIAnchor : MonoBehaviour {
}

public class UIProgressBar : MonoBehaviour {
	float mValue;
	public Action onDragFinished;

	public float value {
		get => mValue;
		set => mValue = Mathf.Clamp01 (value);
	}
}

public class UISlider : UIProgressBar {
}

/// <summary>
/// A click turns the toggle on; in a group, turning one on turns the others off.
/// </summary>
public class UIToggle : MonoBehaviour {
	public int group;
	public bool startsActive;
	bool mValue;

	public bool value {
		get => mValue;
		set {
			mValue = value;
			if (value && group != 0)
				foreach (UIToggle t in FindObjectsOfType<UIToggle> ())
					if (t != this && t.group == group) t.mValue = false;
		}
	}

	void Start () {
		value = startsActive;
	}

	void OnClick () {
		value = group != 0 || !value;
	}
}

public class UIButton : MonoBehaviour {
	public Action onClick;

	/// <summary>
	/// False while the button is tinted as disabled.
	/// </summary>
	public bool isEnabled { get; private set; } = true;

	public void UpdateColor (bool shouldBeEnabled, bool immediate) {
		isEnabled = shouldBeEnabled;
	}

	void OnClick () {
		if (onClick != null) onClick ();
	}
}

public class UIDrawCall {
	public enum Clipping { None, SoftClip }
}

public class UIPanel : MonoBehaviour {
	public UIDrawCall.Clipping clipping;
	/// <summary>
	/// Centre x, y and size z, w of the clipped area, moved by clipOffset.
	/// </summary>
	public Vector4 baseClipRegion;
	public Vector2 clipOffset;

	public Transform cachedTransform => transform;
	public GameObject cachedGameObject => gameObject;

	/// <summary>
	/// Bottom left, top left, top right and bottom right of the clipped area.
	/// </summary>
	public Vector3[] worldCorners {
		get {
			float x = clipOffset.x + baseClipRegion.x, y = clipOffset.y + baseClipRegion.y, w = baseClipRegion.z / 2f, h = baseClipRegion.w / 2f;
			return new[] {
				transform.TransformPoint (new Vector3 (x - w, y - h, 0f)), transform.TransformPoint (new Vector3 (x - w, y + h, 0f)),
				transform.TransformPoint (new Vector3 (x + w, y + h, 0f)), transform.TransformPoint (new Vector3 (x + w, y - h, 0f))
			};
		}
	}
}

public class UIScrollView : MonoBehaviour {
	public enum Movement { Horizontal, Vertical, Unrestricted }

	public Movement movement;
	public float momentumAmount = 35f;
	public Vector3 currentMomentum;
	public Action onDragFinished;
	public UIProgressBar horizontalScrollBar;
	public UIProgressBar verticalScrollBar;

	public UIPanel panel => GetComponent<UIPanel> ();
	public bool canMoveHorizontally => movement != Movement.Vertical;
	public bool canMoveVertically => movement != Movement.Horizontal;

	/// <summary>
	/// Moves the content; the clipped area stays where it is on screen.
	/// </summary>
	public void MoveRelative (Vector3 relative) {
		transform.localPosition = transform.localPosition + relative;
		panel.clipOffset = new Vector2 (panel.clipOffset.x - relative.x, panel.clipOffset.y - relative.y);
	}
}

public class UIGrid : MonoBehaviour {
	public float cellWidth = 200f;
	public float cellHeight = 200f;

	public void Reposition () {
		for (int i = 0; i < transform.childCount; i++) transform.GetChild (i).localPosition = new Vector3 (i * cellWidth, 0f, 0f);
	}
}

/// <summary>
/// Centres a scroll view on one of its children; which child, and where, the subclass decides.
/// </summary>
public abstract class UICenterOnChild : MonoBehaviour {
	public float springStrength = 8f;
	public float nextPageThreshold;
	protected UIScrollView mScrollView;
	protected GameObject mCenteredObject;

	public GameObject centeredObject => mCenteredObject;

	public abstract void Recenter ();
	public abstract void CenterOn (Transform target);

	void OnEnable () {
		Recenter ();
	}

	protected void OnDragFinished () {
		if (enabled) Recenter ();
	}

	/// <summary>
	/// Springs the scroll view so that the target lands on the given world point.
	/// </summary>
	protected void CenterOn (Transform target, Vector3 panelCenter) {
		mCenteredObject = target.gameObject;
		Transform panel = mScrollView.panel.cachedTransform;
		Vector3 offset = panel.InverseTransformPoint (target.position) - panel.InverseTransformPoint (panelCenter);
		if (!mScrollView.canMoveHorizontally) offset.x = 0f;
		if (!mScrollView.canMoveVertically) offset.y = 0f;
		offset.z = 0f;
		SpringPanel.Begin (mScrollView.panel.cachedGameObject, panel.localPosition - offset, springStrength);
	}
}

/// <summary>
/// Eases a scroll view to a position, a share of the way each frame set by the strength.
/// </summary>
public class SpringPanel : MonoBehaviour {
	public Vector3 target;
	public float strength;

	public static SpringPanel Begin (GameObject go, Vector3 pos, float strength) {
		SpringPanel sp = go.GetComponent<SpringPanel> ();
		if (sp == null) sp = go.AddComponent<SpringPanel> ();
		sp.target = pos;
		sp.strength = strength;
		sp.enabled = true;
		return sp;
	}

	void Update () {
		Vector3 before = transform.localPosition, after = Vector3.Lerp (before, target, strength * Time.deltaTime);
		if ((after - target).sqrMagnitude < 0.01f) {
			after = target;
			enabled = false;
		}
		GetComponent<UIScrollView> ().MoveRelative (after - before);
	}
}

public class UICamera : MonoBehaviour {
	public class MouseOrTouch {
		public Vector2 totalDelta;
	}

	/// <summary>
	/// The touch being handled; the start sets it while a drag ends.
	/// </summary>
	public static MouseOrTouch currentTouch;
}

public static class NGUITools {
	/// <summary>
	/// The component on the object itself or the nearest parent that has one.
	/// </summary>
	public static T FindInParents<T> (GameObject go) where T : Component {
		for (Transform t = go.transform; t != null; t = t.parent) {
			T c = t.GetComponent<T> ();
			if (c != null) return c;
		}
		return null;
	}
}
