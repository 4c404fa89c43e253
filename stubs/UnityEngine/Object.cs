// Stands in for the Unity engine: objects, components and the scene's load order and frame loop.
// No rendering, sound or physics.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		internal bool destroyed;

		// A destroyed object compares equal to null, as in Unity.
		public static bool operator == (Object a, Object b) {
			bool an = (object)a == null || a.destroyed, bn = (object)b == null || b.destroyed;
			return an || bn ? an && bn : ReferenceEquals (a, b);
		}
		public static bool operator != (Object a, Object b) { return !(a == b); }
		public override bool Equals (object o) { return o is Object && this == (Object)o; }
		public override int GetHashCode () { return base.GetHashCode (); }

		// Takes effect at the end of the frame.
		public static void Destroy (GameObject obj) { Scene.doomed.Add (obj); }

		public static GameObject Instantiate (GameObject original, Vector3 position, Quaternion rotation) {
			GameObject copy = new GameObject (original.name + "(Clone)");
			copy.tag = original.tag;
			copy.active = original.active;
			foreach (Component c in original.components.Where (c => !(c is Transform))) {
				Component k = (Component)c.MemberwiseClone ();
				k.gameObject = copy;
				copy.components.Add (k);
			}
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}
	}

	public class GameObject : Object {
		public string name;
		public string tag = "Untagged";
		internal bool active = true;
		internal List<Component> components = new List<Component> ();
		public Transform transform;

		public GameObject (string name) {
			this.name = name;
			transform = AddComponent<Transform> ();
			Scene.objects.Add (this);
		}

		public bool activeSelf { get { return active; } }
		public void SetActive (bool value) { active = value; }

		public T AddComponent<T> () where T : Component, new() {
			T c = new T ();
			c.gameObject = this;
			components.Add (c);
			return c;
		}
		public T GetComponent<T> () where T : Component { return components.OfType<T> ().FirstOrDefault (); }

		// Calls the method, private ones too, on each component that has it.
		public void SendMessage (string methodName, object value) {
			foreach (Component c in components.ToList ()) c.Call (methodName, value);
		}

		public static GameObject Find (string name) { return Scene.Live ().FirstOrDefault (o => o.name == name); }
		public static GameObject[] FindGameObjectsWithTag (string tag) { return Scene.Live ().Where (o => o.tag == tag).ToArray (); }
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public T GetComponent<T> () where T : Component { return gameObject.GetComponent<T> (); }

		internal void Call (string method, params object[] args) {
			MethodInfo m = GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m != null) m.Invoke (this, BindingFlags.DoNotWrapExceptions, null, args, null);
		}
	}

	public class MonoBehaviour : Component {
		internal bool started;
	}

	/// <summary>
	/// The host's side of the engine: loads the scene that was built, runs its frames and unloads it.
	/// </summary>
	public static class Scene {
		internal static List<GameObject> objects = new List<GameObject> ();
		internal static List<GameObject> doomed = new List<GameObject> ();

		internal static IEnumerable<GameObject> Live () { return objects.Where (o => o.active); }

		static void Each (IEnumerable<GameObject> list, string method) {
			foreach (GameObject o in list.ToList ())
				foreach (MonoBehaviour c in o.components.OfType<MonoBehaviour> ().ToList ())
					if (o.active || method == "OnDestroy") {
						if (method == "Start" && c.started) continue;
						c.started |= method == "Start";
						c.Call (method);
					}
		}

		// Every object exists before the first Awake.
		public static void Load () {
			Each (objects, "Awake");
			EndFrame ();
		}

		// Start comes before a component's first Update.
		public static void Frame (float seconds) {
			Time.frameCount++;
			Each (objects, "Start");
			Time.deltaTime = seconds * Time.timeScale;
			Each (objects, "Update");
			EndFrame ();
		}

		static void EndFrame () {
			List<GameObject> list = doomed.Distinct ().ToList ();
			doomed.Clear ();
			Each (list, "OnDestroy");
			foreach (GameObject o in list) {
				objects.Remove (o);
				o.destroyed = true;
				o.components.ForEach (c => c.destroyed = true);
			}
		}

		// Unloading destroys every object; the engine's global state starts again.
		public static void Unload () {
			doomed.AddRange (objects);
			EndFrame ();
			Time.timeScale = 1;
			Time.frameCount = 0;
		}
	}
}
