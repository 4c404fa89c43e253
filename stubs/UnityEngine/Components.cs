// Stands in for the Unity engine: the components that the scripts use, and the save.
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine {

	// A child rides with its parent: localPosition and localRotation are relative to it.
	public class Transform : Component {
		public Transform parent;
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = new Vector3 (1, 1, 1);

		public Quaternion rotation {
			get { return parent == null ? localRotation : parent.rotation * localRotation; }
			set { localRotation = parent == null ? value : Quaternion.Inverse (parent.rotation) * value; }
		}
		public Vector3 position {
			get { return parent == null ? localPosition : parent.position + parent.rotation * localPosition; }
			set { localPosition = parent == null ? value : Quaternion.Inverse (parent.rotation) * (value - parent.position); }
		}
		public Vector3 forward { get { return rotation * new Vector3 (0, 0, 1); } }

		// Both in the object's own space.
		public void Rotate (Vector3 eulers) { localRotation = localRotation * Quaternion.Euler (eulers); }
		public void Translate (Vector3 translation) { position = position + rotation * translation; }
	}

	// No physics: the velocity is held, not simulated.
	public class Rigidbody : Component {
		public Vector3 velocity;
	}

	public class Collider : Component {
	}

	public class Animation : Component {
		string clip;
		public void Play (string animation) { clip = animation; }
		public void CrossFade (string animation) { clip = animation; }
		public bool IsPlaying (string name) { return clip == name; }
	}

	// No sound device: playing writes a line to the log.
	public class AudioSource : Component {
		public void Play () { Debug.Log ("play " + gameObject.name); }
	}

	public class GUITexture : Component {
		public Color color;
	}

	public class WaitForSeconds {
		public WaitForSeconds (float seconds) { }
	}

	// Ints kept in a plain text file of KEY=VALUE lines.
	public static class PlayerPrefs {
		public static string path = "PlayerPrefs.txt";

		static Dictionary<string, int> Read () {
			return File.Exists (path) ? File.ReadAllLines (path).Select (l => l.Split ('=')).ToDictionary (p => p[0], p => int.Parse (p[1])) : new Dictionary<string, int> ();
		}
		public static int GetInt (string key, int defaultValue = 0) {
			Dictionary<string, int> prefs = Read ();
			return prefs.ContainsKey (key) ? prefs[key] : defaultValue;
		}
		public static void SetInt (string key, int value) {
			Dictionary<string, int> prefs = Read ();
			prefs[key] = value;
			File.WriteAllLines (path, prefs.Select (p => p.Key + "=" + p.Value));
		}
	}
}

namespace UnityEngine.UI {

	public class Text : Component {
		public string text;
	}
}
