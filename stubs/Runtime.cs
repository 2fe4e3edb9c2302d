// Stand-in for the Unity engine's services and built-in components: time, mouse input, saved
// preferences (kept in PlayerPrefs.txt in the working folder), resources that the start registers,
// levels that the start registers, ray casts against box colliders, an orthographic camera over a
// 1280x720 screen, renderers and materials, audio and particle effects that only keep their state.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine {

	public static class Time {
		public static float time { get; internal set; }
		public static float deltaTime => 0.02f;
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch {
		public TouchPhase phase;
		public Vector2 deltaPosition;
	}

	/// <summary>
	/// The start moves the mouse and holds or releases its button; a frame reads them.
	/// </summary>
	public static class Input {
		static bool held, wasHeld;
		public static bool mouseHeld;

		public static Vector3 mousePosition { get; set; }
		public static int touchCount => 0;

		public static bool GetMouseButtonDown (int button) => held && !wasHeld;
		public static bool GetMouseButton (int button) => held;
		public static Touch GetTouch (int index) => new Touch ();

		internal static void NextFrame () {
			wasHeld = held;
			held = mouseHeld;
		}
	}

	public static class PlayerPrefs {
		const string file = "PlayerPrefs.txt";
		static Dictionary<string, string> prefs;

		static Dictionary<string, string> Prefs {
			get {
				if (prefs != null) return prefs;
				prefs = new Dictionary<string, string> ();
				if (File.Exists (file))
					foreach (string line in File.ReadAllLines (file)) {
						int tab = line.IndexOf ('\t');
						prefs[line.Substring (0, tab)] = line.Substring (tab + 1);
					}
				return prefs;
			}
		}

		static void Set (string key, string value) {
			Prefs[key] = value;
			File.WriteAllLines (file, Prefs.Select (p => p.Key + "\t" + p.Value));
		}

		public static int GetInt (string key, int defaultValue) =>
			Prefs.TryGetValue (key, out string v) ? int.Parse (v, CultureInfo.InvariantCulture) : defaultValue;

		public static float GetFloat (string key, float defaultValue) =>
			Prefs.TryGetValue (key, out string v) ? float.Parse (v, CultureInfo.InvariantCulture) : defaultValue;

		public static string GetString (string key, string defaultValue) => Prefs.TryGetValue (key, out string v) ? v : defaultValue;

		public static void SetInt (string key, int value) => Set (key, value.ToString (CultureInfo.InvariantCulture));
		public static void SetFloat (string key, float value) => Set (key, value.ToString ("R", CultureInfo.InvariantCulture));
		public static void SetString (string key, string value) => Set (key, value);

		public static void DeleteAll () {
			Prefs.Clear ();
			File.Delete (file);
		}
	}

	public static class Resources {
		static readonly Dictionary<string, Object> assets = new Dictionary<string, Object> ();

		/// <summary>
		/// Registers an asset under its path and names it after the path's last part; an object tree
		/// leaves the scene.
		/// </summary>
		public static void Add (string path, Object asset) {
			if (asset is GameObject go) Engine.Remove (go, false);
			asset.name = path.Substring (path.LastIndexOf ('/') + 1);
			assets[path] = asset;
		}

		public static Object Load (string path) => assets.TryGetValue (path, out Object asset) ? asset : null;

		public static Object[] LoadAll (string path) => assets.Where (a => a.Key.StartsWith (path + "/")).Select (a => a.Value).ToArray ();
	}

	public enum RuntimePlatform { WindowsEditor, Android, LinuxPlayer }

	public static class Application {
		internal static int pending = -1;

		/// <summary>
		/// Played with the mouse, as in the editor.
		/// </summary>
		public static RuntimePlatform platform { get; set; } = RuntimePlatform.WindowsEditor;

		/// <summary>
		/// The scene builders, registered by the start under their build index.
		/// </summary>
		public static readonly Dictionary<int, Action> levels = new Dictionary<int, Action> ();

		public static bool isLoadingLevel => pending >= 0;

		/// <summary>
		/// The level is loaded at the start of the next frame.
		/// </summary>
		public static void LoadLevel (int index) {
			pending = index;
		}
	}

	public struct Ray {
		public Vector3 origin, direction;

		public Ray (Vector3 origin, Vector3 direction) {
			this.origin = origin;
			this.direction = direction;
		}
	}

	public struct RaycastHit {
		public float distance;
	}

	public struct LayerMask {
		int value;

		public static implicit operator int (LayerMask mask) => mask.value;
		public static implicit operator LayerMask (int value) => new LayerMask { value = value };
	}

	public static class Physics {
		/// <summary>
		/// Hits the nearest enabled box collider on a layer of the mask, its box taken along the world
		/// axes.
		/// </summary>
		public static bool Raycast (Ray ray, out RaycastHit hit, float maxDistance, int layerMask) {
			hit = new RaycastHit { distance = float.MaxValue };
			foreach (BoxCollider c in Object.FindObjectsOfType<BoxCollider> ()) {
				if (!c.enabled || ((1 << c.gameObject.layer) & layerMask) == 0) continue;
				Vector3 min = c.transform.TransformPoint (c.center - c.size * 0.5f), max = c.transform.TransformPoint (c.center + c.size * 0.5f);
				float near = 0f, far = maxDistance;
				for (int i = 0; i < 3; i++) {
					float o = ray.origin[i], d = ray.direction[i];
					if (Math.Abs (d) < 1e-6f) {
						if (o < min[i] || o > max[i]) far = -1f;
						continue;
					}
					float t1 = (min[i] - o) / d, t2 = (max[i] - o) / d;
					near = Math.Max (near, Math.Min (t1, t2));
					far = Math.Min (far, Math.Max (t1, t2));
				}
				if (near <= far && near < hit.distance) hit.distance = near;
			}
			return hit.distance != float.MaxValue;
		}
	}

	public class Camera : Behaviour {
		/// <summary>
		/// Orthographic, 10 units high over a 1280x720 screen, looking along z.
		/// </summary>
		public Ray ScreenPointToRay (Vector3 position) =>
			new Ray (transform.position + new Vector3 ((position.x - 640f) / 72f, (position.y - 360f) / 72f, 0f), new Vector3 (0f, 0f, 1f));
	}

	public class BoxCollider : Behaviour {
		public Vector3 center;
		public Vector3 size = Vector3.one;
	}

	public class Texture : Object {
	}

	public class Texture2D : Texture {
		public Texture2D (int width, int height) {
		}
	}

	public class Material : Object {
		readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture> ();

		public Texture mainTexture {
			get => GetTexture ("_MainTex");
			set => SetTexture ("_MainTex", value);
		}

		public Texture GetTexture (string name) => textures.TryGetValue (name, out Texture t) ? t : null;

		public void SetTexture (string name, Texture value) {
			textures[name] = value;
		}
	}

	public class Renderer : Component {
		/// <summary>
		/// Each renderer, copies included, has its own material.
		/// </summary>
		[NonSerialized] public Material material = new Material ();
	}

	public class AudioSource : Behaviour {
		public float volume = 1f;
		public bool isPlaying;

		public void Play () {
			isPlaying = true;
		}
	}

	public class ParticleSystem : Component {
		public bool isPlaying;

		public void Play () {
			isPlaying = true;
		}

		public void Stop () {
			isPlaying = false;
		}
	}
}
