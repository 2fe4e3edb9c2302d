/*
 * Spins the preview about y every frame at a shared speed. Start picks an input handler for the
 * Windows editor or Android; on any other platform no handler runs, so it only spins. A drag
 * starts only when a ray from the character_cam-tagged camera hits layer 20, sets the speed from
 * horizontal motion, and on release eases back to the default spin or to rest.
 */
using UnityEngine;

/// <summary>
/// Preview character or car that spins on its own and can be dragged round by mouse in the editor
/// or by touch on Android.
/// </summary>
public class character : MonoBehaviour {

	public Camera cam;
	public GameObject[] items;
	public Transform head_socket;
	public Transform gadget_socket;

	GameObject item_inst;

	private string characterName;
	public string CharacterName {
		get { return characterName;}
		set { characterName = value; }
	}

    PlatformUpdate platformUpdate;
    private int layer = 20;

    public int Layer {
		get { return layer; }
	}

	void Start() {

		cam = GameObject.FindGameObjectWithTag ("character_cam").GetComponent<Camera> ();

		if (Application.platform == RuntimePlatform.WindowsEditor) {
			platformUpdate = new PlatformUpdate (editorUp);
		} else if (Application.platform == RuntimePlatform.Android) {
			platformUpdate = new PlatformUpdate (androidUp);
		}

		// Mask holding only layer 20, which is 1 << 20 = 1048576.
		mask = 1 << layer;
	}

	void Update() {

		if (platformUpdate != null) platformUpdate ();

		transform.Rotate (0f, speed * Time.deltaTime, 0f);
	}

	public delegate void PlatformUpdate();

	private float defaultSpeed = 20f;
	/// <summary>
	/// speed is static, so every character instance shares one spin speed, and dragging one turns
	/// them all.
	/// </summary>
	private static float speed = 20f;

	float lastPos;
	bool enableRot = false;
	float delta;

	LayerMask mask;

	private void editorUp() {
	
		if (Input.GetMouseButtonDown (0)) {
			RaycastHit hit;
			Ray ray = cam.ScreenPointToRay (Input.mousePosition);
			if (Physics.Raycast (ray, out hit, 50f, mask)) {
				lastPos = Input.mousePosition.x;
				enableRot = true;
			}
		} else if (Input.GetMouseButton (0) && enableRot) {
			speed = (Input.mousePosition.x - lastPos) * 10f;
			lastPos = Input.mousePosition.x;
		} else {
			enableRot = false;
			// Comparing squares tests whether |speed| > 0.1. A drag released while moving resumes
			// the default spin in its direction; one released almost still comes to rest.
			float _speed = Mathf.Pow (speed, 2f) > Mathf.Pow (0.1f, 2f) ? defaultSpeed : 0f;
			int dir = speed > 0 ? 1 : -1;
			// Lerp's factor grows with Time.time and is clamped at 1, so the easing speeds up the
			// longer the app has run. From 400 seconds on (0.0025 × 400 = 1) it snaps in a single
			// frame.
			speed = Mathf.Lerp (speed, _speed * dir, Time.time * 0.0025f);
		}
	}

	private void androidUp() {
		
		if (Input.touchCount > 0) {
			Touch touch = Input.GetTouch (0);

			RaycastHit hit;
			Ray ray = cam.ScreenPointToRay (Input.mousePosition);
			// The ray uses Input.mousePosition instead of touch.position, and a second finger
			// stops the drag from taking hold.
			if (Physics.Raycast (ray, out hit, 500f, mask) && Input.touchCount == 1) {
				enableRot = true;		
				if (touch.phase == TouchPhase.Moved) {
					// One pixel of touch movement gives 20 degrees per second, against 10 with the
					// mouse.
					speed = touch.deltaPosition.x * 20f;
					delta = touch.deltaPosition.x;
				}
			}
		} else if (enableRot) {

			// A touch whose last move was under 5 pixels lets the car come to rest.
			float _speed = Mathf.Abs (delta) > 5 ? defaultSpeed : 0f;
			int dir = speed > 0 ? 1 : -1;
			speed = Mathf.Lerp (speed, _speed * dir, Time.time * 0.0055f);

			// Within 0.0001 of the target, speed is set exactly and the easing stops until the
			// next drag.
			if (Mathf.Abs (_speed * dir - speed) < 0.0001) {
				speed = _speed * dir;
				enableRot = false;
			}
		}
	}
}
