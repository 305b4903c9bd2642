// Stand-in of the Unity engine API that the scripts call: plain objects in one static scene, no
// renderer, physics or scene files. The host (example/, tests) builds the scene in code and sends
// the messages that Unity would send.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		public string name;
		internal bool destroyed;

		public static implicit operator bool (Object o) { return o != null && !o.destroyed; }

		// A copy of a GameObject, or of the GameObject that holds a Component, is placed in the scene
		// active; for a Component the copy's matching component is returned.
		public static Object Instantiate (Object original) {
			Component c = original as Component;
			GameObject copy = Copy(c != null ? c.gameObject : (GameObject)original, null);
			copy.name += "(Clone)";
			// A copy comes out active here even from an inactive original, unlike Unity, where a
			// copy keeps the original's active state.
			copy.activeSelf = true;
			return c != null ? copy.GetComponent(c.GetType()) : copy;
		}

		static GameObject Copy (GameObject go, Transform parent) {
			GameObject copy = new GameObject(go.name);
			copy.tag = go.tag;
			copy.activeSelf = go.activeSelf;
			copy.transform.position = go.transform.position;
			copy.transform.rotation = go.transform.rotation;
			copy.transform.parent = parent;
			foreach (Component c in go.components) {
				if (c is Transform) continue;
				// Fields are copied shallowly, so lists, arrays and references to objects inside
				// the copied hierarchy still point at the original's, unlike Unity, which copies
				// serialized fields and remaps such references to the copy.
				Component k = (Component)c.MemberwiseClone();
				k.gameObject = copy;
				copy.components.Add(k);
			}
			foreach (Transform child in go.transform.children.ToArray()) Copy(child.gameObject, copy.transform);
			return copy;
		}

		public static void Destroy (Object obj) {
			// Destruction takes effect at once, unlike Unity, which waits until the end of the
			// frame; passing a Component throws on this cast, where Unity removes only that
			// component.
			GameObject go = (GameObject)obj;
			foreach (Transform child in go.transform.children.ToArray()) Destroy(child.gameObject);
			go.destroyed = true;
			foreach (Component c in go.components) c.destroyed = true;
			GameObject.scene.Remove(go);
		}
	}

	public class GameObject : Object {
		// The live objects; the host reads it to send a frame's messages and empties it for a new scene.
		public static readonly List<GameObject> scene = new List<GameObject>();
		internal readonly List<Component> components = new List<Component>();
		public Transform transform;
		public string tag = "Untagged";
		public bool activeSelf = true;

		public GameObject (string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			scene.Add(this);
		}

		public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }

		/// <summary>
		/// Only the flag changes: no OnEnable or OnDisable is sent, as Unity would send.
		/// </summary>
		public void SetActive (bool state) { activeSelf = state; }

		public static GameObject Find (string name) { return scene.Find(g => g.name == name && g.activeInHierarchy); }

		public Component GetComponent (Type type) { return components.Find(c => type.IsInstanceOfType(c)); }
		public T GetComponent<T> () where T : Component { return (T)GetComponent(typeof(T)); }

		public T AddComponent<T> () where T : Component, new() {
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		// Calls the named method, public or not, on each component that has it.
		public void SendMessage (string methodName, object value = null) {
			foreach (Component c in components.ToArray()) {
				MethodInfo m = c.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				// A name that no component has does nothing, unlike Unity, which by default logs
				// an error for a message with no receiver.
				if (m != null) m.Invoke(c, m.GetParameters().Length == 0 ? null : new object[] { value });
			}
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Component GetComponent (Type type) { return gameObject.GetComponent(type); }
		public T GetComponent<T> () where T : Component { return gameObject.GetComponent<T>(); }
	}

	public class MonoBehaviour : Component { }

	// Positions are world positions; a child does not move with its parent.
	public class Transform : Component {
		public Vector3 position;
		public Quaternion rotation;
		internal readonly List<Transform> children = new List<Transform>();
		Transform mParent;

		public Transform parent {
			get { return mParent; }
			set {
				if (mParent != null) mParent.children.Remove(this);
				mParent = value;
				if (value != null) value.children.Add(this);
			}
		}

		public Transform root { get { return mParent == null ? this : mParent.root; } }

		public Transform FindChild (string name) { return children.Find(c => c.gameObject.name == name); }

		/// <summary>
		/// Euler angles are only added, with no wrapping, unlike Unity, which composes the
		/// rotation.
		/// </summary>
		public void Rotate (float x, float y, float z) { rotation.eulerAngles += new Vector3(x, y, z); }
	}

	public record struct Vector3 (float x, float y, float z) {
		public static Vector3 up { get { return new Vector3(0f, 1f, 0f); } }
		public static Vector3 left { get { return new Vector3(-1f, 0f, 0f); } }
		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator * (Vector3 a, float k) { return new Vector3(a.x * k, a.y * k, a.z * k); }
	}

	public record struct Vector2 (float x, float y);

	public struct Quaternion {
		public Vector3 eulerAngles;
		public static Quaternion Euler (float x, float y, float z) { return new Quaternion { eulerAngles = new Vector3(x, y, z) }; }
	}

	public record struct Rect (float x, float y, float width, float height);

	public record struct Color (float r, float g, float b, float a) {
		public static Color red { get { return new Color(1f, 0f, 0f, 1f); } }
	}

	public static class Mathf {
		public static float Abs (float f) { return Math.Abs(f); }
		public static float Max (float a, float b) { return Math.Max(a, b); }
		public static float Round (float f) { return (float)Math.Round(f); }
		public static float Floor (float f) { return (float)Math.Floor(f); }
		public static int RoundToInt (float f) { return (int)Math.Round(f); }
	}

	public static class Random {
		static readonly System.Random rng = new System.Random();
		public static int Range (int min, int max) { return max <= min ? min : rng.Next(min, max); }
		public static float Range (float min, float max) { return min + (float)rng.NextDouble() * (max - min); }
	}

	public static class Debug {
		public static void Log (object message) { Console.WriteLine(message); }
	}

	public static class Time {
		/// <summary>
		/// None of these advance by themselves, unlike Unity, which updates them each frame.
		/// </summary>
		public static float deltaTime = 0.02f, timeSinceLevelLoad, realtimeSinceStartup;
	}

	public static class Screen {
		public static int width = 1280, height = 720;
	}

	public enum KeyCode { Space }

	public struct Touch { public Vector2 position; }

	public static class Input {
		// Keys the host marks released this frame, and this frame's touches.
		public static readonly List<KeyCode> keysUp = new List<KeyCode>();
		public static Touch[] touches = new Touch[0];
		public static bool GetKeyUp (KeyCode key) { return keysUp.Contains(key); }
	}

	public enum RuntimePlatform { WindowsPlayer, Android }

	public static class Application {
		public static RuntimePlatform platform;
		public static string loadedLevelName = "";
		public static event Action quitting;

		// Scenes are not stored: the host builds the named one.
		public static void LoadLevel (string name) {
			loadedLevelName = name;
			// The old objects stay in GameObject.scene, unlike Unity, which destroys them on load.
			Time.timeSinceLevelLoad = 0f;
		}

		public static void Quit () { if (quitting != null) quitting(); }
	}

	public static class Resources {
		// Objects the host registers under a name, as the Resources folder would hold them.
		public static readonly Dictionary<string, Object> objects = new Dictionary<string, Object>();
		public static Object Load (string name, Type type) {
			Object o;
			return objects.TryGetValue(name, out o) && type.IsInstanceOfType(o) ? o : null;
		}
	}

	public struct RaycastHit { }

	public static class Physics {
		// True when an active object with a Rigidbody stands within 1 m of the ray and within
		// maxDistance along it.
		public static bool Raycast (Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance) {
			// hitInfo stays empty, unlike Unity, which fills in the hit point and collider.
			hitInfo = new RaycastHit();
			float len = (float)Math.Sqrt(direction.x * direction.x + direction.y * direction.y + direction.z * direction.z);
			Vector3 d = direction * (1f / len);
			foreach (GameObject go in GameObject.scene) {
				if (!go.activeInHierarchy || go.rigidbody == null) continue;
				Vector3 v = go.transform.position - origin;
				float t = v.x * d.x + v.y * d.y + v.z * d.z;
				Vector3 off = v - d * t;
				if (t >= 0f && t <= maxDistance && off.x * off.x + off.y * off.y + off.z * off.z <= 1f) return true;
			}
			return false;
		}
	}

	public class Camera : Component {
		public Rect rect = new Rect(0f, 0f, 1f, 1f);
		public float orthographicSize = 1f;

		public static Camera main {
			get {
				GameObject go = GameObject.scene.Find(g => g.tag == "MainCamera" && g.activeInHierarchy);
				return go == null ? null : go.GetComponent<Camera>();
			}
		}

		// One world unit to a pixel, with the camera's position at the screen's centre.
		public Vector3 WorldToScreenPoint (Vector3 p) {
			Vector3 c = transform.position;
			return new Vector3(p.x - c.x + Screen.width / 2f, p.y - c.y + Screen.height / 2f, p.z - c.z);
		}
	}

	public class Rigidbody : Component { public Vector3 velocity; }

	public class Renderer : Component { public Material material = new Material(); }

	public class Material {
		readonly Dictionary<string, float> floats = new Dictionary<string, float>();
		public void SetFloat (string name, float value) { floats[name] = value; }
		public float GetFloat (string name) { float v; return floats.TryGetValue(name, out v) ? v : 0f; }
	}

	public class TextMesh : Component { public string text; }

	public class Texture2D : Object {
		public int width, height;
		public Texture2D (int width, int height) { this.width = width; this.height = height; }
	}

	public static class GUI {
		// Nothing is drawn here: one console line names the texture and the rect.
		public static void DrawTexture (Rect position, Texture2D image) { Console.WriteLine("GUI.DrawTexture " + image.name + " at " + position); }
	}

	public class Collision { }

	/// <summary>
	/// Adding a component here never adds the required one, as Unity does.
	/// </summary>
	public class RequireComponent : Attribute { public RequireComponent (Type type) { } }
	public class AddComponentMenu : Attribute { public AddComponentMenu (string menuName) { } }
	public class ExecuteInEditMode : Attribute { }
	public class HideInInspector : Attribute { }
}
