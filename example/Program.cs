// The start: does the engine's part for the menu scripts and no more. It loads scene 0 (main menu),
// or the one named on the command line (1 character menu, 2 car menu), then runs typed commands,
// each followed by one frame:
//   click NAME        sends OnClick to the object NAME, when its collider takes clicks
//   slide NAME VALUE  sets the slider NAME
//   drag NAME DX      drags the scroll view NAME, or the preview ("drag preview DX"), DX pixels
//   wait N            runs N frames
//   show              prints what the screen shows
//   quit
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using Object = UnityEngine.Object;

public static class Program {

	public static void Main (string[] args) {
		Start (args.Length > 0 ? int.Parse (args[0]) : 0);
		Console.Write (Run ("show"));
		string line;
		while ((line = Console.ReadLine ()) != null && line.Trim () != "quit") Console.Write (Run (line));
	}

	/// <summary>
	/// Registers the scenes and loads one, as the engine does when the game starts.
	/// </summary>
	public static void Start (int scene) {
		Scenes.Register ();
		Application.LoadLevel (scene);
		Step ();
	}

	//one frame; when it loads a level, one more, in which what the new scene made in its first frame starts
	static string Step () {
		bool loading = Application.isLoadingLevel;
		Engine.Frame ();
		if (loading) Engine.Frame ();
		return "";
	}

	public static string Run (string line) {
		string[] words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return "";
		try {
			switch (words[0]) {
			case "click": return Click (words[1]);
			case "slide": return Slide (words[1], float.Parse (words[2], CultureInfo.InvariantCulture));
			case "drag": return Drag (words[1], float.Parse (words[2], CultureInfo.InvariantCulture));
			case "wait":
				for (int i = int.Parse (words[1]); i > 0; i--) Engine.Frame ();
				return "";
			case "show": return Show ();
			}
			return "unknown command " + words[0] + "\n";
		} catch (Exception e) {
			return "error: " + e.Message + "\n";
		}
	}

	static string Click (string name) {
		BoxCollider target = Object.FindObjectsOfType<BoxCollider> ().FirstOrDefault (c => c.name == name);
		if (target == null) return "no " + name + " to click\n";
		if (!target.enabled) return name + " takes no clicks now\n";
		target.gameObject.SendMessage ("OnClick");
		return Step ();
	}

	static string Slide (string name, float value) {
		UISlider slider = Object.FindObjectsOfType<UISlider> ().FirstOrDefault (s => s.name == name);
		if (slider == null) return "no slider " + name + "\n";
		slider.value = value;
		return Step ();
	}

	//a scroll view is moved and its drag ends; on the preview the mouse is pressed mid-screen, moved and released
	static string Drag (string name, float dx) {
		UIScrollView view = Object.FindObjectsOfType<UIScrollView> ().FirstOrDefault (v => v.name == name);
		if (view != null) {
			view.MoveRelative (new Vector3 (dx, 0f, 0f));
			UICamera.currentTouch = new UICamera.MouseOrTouch { totalDelta = new Vector2 (dx, 0f) };
			if (view.onDragFinished != null) view.onDragFinished ();
			UICamera.currentTouch = null;
			return Step ();
		}
		if (name != "preview") return "no " + name + " to drag\n";
		Input.mousePosition = new Vector3 (640f, 360f, 0f);
		Input.mouseHeld = true;
		Engine.Frame ();
		Input.mousePosition = new Vector3 (640f + dx, 360f, 0f);
		Engine.Frame ();
		Input.mouseHeld = false;
		Engine.Frame ();
		return "";
	}

	static string Show () {
		var s = new StringBuilder ();
		foreach (UILabel l in Object.FindObjectsOfType<UILabel> ())
			if (Visible (l)) s.AppendLine (l.name + ": " + l.text);
		foreach (UIProgressBar b in Object.FindObjectsOfType<UIProgressBar> ()) s.AppendLine (b.name + " bar " + Number (b.value));
		foreach (UIToggle t in Object.FindObjectsOfType<UIToggle> ())
			if (t.value) s.AppendLine (t.name + " on");
		foreach (UIButton b in Object.FindObjectsOfType<UIButton> ())
			if (!b.isEnabled) s.AppendLine (b.name + " greyed");
		foreach (level_panel p in Object.FindObjectsOfType<level_panel> ())
			s.AppendLine (p.name + " level " + p.levelDisplay.Count (t => Visible (t.icon_on)));
		foreach (UIScrollView v in Object.FindObjectsOfType<UIScrollView> ()) s.AppendLine (v.name + " shows " + string.Join (" ", InView (v)));
		foreach (ParticleSystem p in Object.FindObjectsOfType<ParticleSystem> ())
			if (p.isPlaying) s.AppendLine ("effect at " + p.transform.position);
		character preview = Object.FindObjectOfType<character> ();
		if (preview != null)
			s.AppendLine ("preview " + preview.CharacterName + " turned " + Number ((preview.transform.rotation.eulerAngles.y % 360f + 360f) % 360f)
				+ " wearing " + string.Join (" ", Wearing (preview)));
		return s.ToString ();
	}

	//a widget shows when it is enabled and neither it nor a parent widget is faded out
	static bool Visible (UIWidget widget) {
		if (!widget.enabled) return false;
		for (Transform t = widget.transform; t != null; t = t.parent) {
			UIWidget w = t.GetComponent<UIWidget> ();
			if (w != null && w.alpha <= 0f) return false;
		}
		return true;
	}

	//the buttons inside the clipped area: [on], (locked)
	static IEnumerable<string> InView (UIScrollView view) {
		UIPanel panel = view.panel;
		float left = panel.clipOffset.x + panel.baseClipRegion.x - panel.baseClipRegion.z / 2f;
		Transform grid = view.GetComponentInChildren<UIGrid> ().transform;
		for (int i = 0; i < grid.childCount; i++) {
			Transform child = grid.GetChild (i);
			float x = panel.transform.InverseTransformPoint (child.position).x;
			if (x < left || x > left + panel.baseClipRegion.z) continue;
			char_button person = child.GetComponent<char_button> ();
			string shown = child.GetComponent<UIToggle> ().value ? "[" + child.name + "]" : child.name;
			yield return person != null && !person.enabled ? shown + "(locked)" : shown;
		}
	}

	//the objects on the sockets and the textures on the body and wheels
	static IEnumerable<string> Wearing (character preview) {
		foreach (Transform socket in new[] { preview.head_socket, preview.gadget_socket })
			if (socket != null && socket.childCount > 0) yield return socket.GetChild (0).name;
		var textures = new List<string> ();
		foreach (Renderer r in Object.FindObjectsOfType<Renderer> ()) {
			if (r.transform.root != preview.transform) continue;
			Texture t = r.material.mainTexture ?? r.material.GetTexture ("_Diffuse");
			if (t != null && !textures.Contains (t.name)) textures.Add (t.name);
		}
		foreach (string t in textures) yield return t;
	}

	static string Number (float value) => value.ToString ("0.00", CultureInfo.InvariantCulture);
}
