// Stand-in for the Unity 4 engine (UnityEngine): only the members the game's scripts call, plus
// its host side (Engine), with which the example and the tests build scenes in code and run frames.
// Outward effects print one line each; nothing is rendered.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		internal bool destroyed;
		public virtual string name { get; set; }

		public static implicit operator bool(Object o) { return (object)o != null && !o.destroyed; }

		/// <summary>Destroys at once: a GameObject with its children and components, calling OnDestroy.</summary>
		public static void Destroy(Object o) {
			// Unity delays a Destroy until after the current frame's update; here the object is
			// gone, and tests false, before this returns.
			if (!o) return;
			GameObject g = o as GameObject;
			if (g != null) {
				foreach (GameObject child in Engine.objects.Where(c => c.transform.parent == g.transform).ToArray()) Destroy(child);
				foreach (Component c in g.components.ToArray()) Destroy(c);
				Engine.objects.Remove(g);
			} else {
				Component c = (Component)o;
				c.gameObject.components.Remove(c);
				MonoBehaviour b = c as MonoBehaviour;
				if (b != null && b.awoken) b.Call("OnDestroy");
			}
			o.destroyed = true;
		}

		public static void DontDestroyOnLoad(Object o) {
			Component c = o as Component;
			(c != null ? c.gameObject : (GameObject)o).kept = true;
		}
	}

	public class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		internal bool kept;
		public bool activeSelf = true;
		public int layer;
		public Transform transform { get; private set; }

		public GameObject(string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public Camera camera { get { return GetComponent<Camera>(); } }

		/// <summary>
		/// This matches a whole name only, taking the first active object in creation order; unlike
		/// Unity, a path with '/' is not followed.
		/// </summary>
		public static GameObject Find(string name) { return Engine.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy); }
		/// <summary>
		/// Unlike Unity, no OnEnable or OnDisable is called here, and a newly active object's
		/// scripts are woken only at the next frame.
		/// </summary>
		public void SetActive(bool value) { activeSelf = value; }
		public T GetComponent<T>() where T : Component { return components.OfType<T>().FirstOrDefault(); }

		/// <summary>
		/// Unity calls Awake on an added script at once when its object is active; here Awake waits
		/// for the next load or frame.
		/// </summary>
		public T AddComponent<T>() where T : Component, new() {
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		/// <summary>Calls the method on every script of this object that has it; none need have it.</summary>
		public void SendMessage(string method) {
			// Unity's default SendMessage logs an error when no script has the method; here
			// nothing happens.
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToArray()) b.Call(method);
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public Transform transform { get { return gameObject.transform; } }
		public Camera camera { get { return gameObject.camera; } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken, started;

		/// <summary>Calls the method after the delay, in scaled game time.</summary>
		public void Invoke(string method, float delay) { Engine.invokes.Add((this, method, Engine.now + delay)); }

		internal void Call(string method) {
			MethodInfo m = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, System.Type.EmptyTypes, null);
			if (m != null) m.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
		}
	}

	/// <summary>Position only; a child keeps its offset from its parent.</summary>
	public class Transform : Component {
		public Transform parent;
		public Vector3 localPosition;

		public Vector3 position {
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}

		public Transform FindChild(string name) {
			GameObject g = Engine.objects.FirstOrDefault(o => o.transform.parent == this && o.name == name);
			return g == null ? null : g.transform;
		}
	}

	public struct Vector2 {
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
		public override string ToString() { return string.Format("({0:0.00}, {1:0.00})", x, y); }
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float k) { return new Vector3(a.x * k, a.y * k, a.z * k); }
		public override string ToString() { return string.Format("({0:0.00}, {1:0.00}, {2:0.00})", x, y, z); }
	}

	public struct Rect {
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
		public bool Contains(Vector2 p) { return p.x >= x && p.x < x + width && p.y >= y && p.y < y + height; }
		public override string ToString() { return string.Format("(x:{0:0.00}, y:{1:0.00}, width:{2:0.00}, height:{3:0.00})", x, y, width, height); }
	}

	/// <summary>Cameras are orthographic and look along +z, so a ray needs only its origin.</summary>
	public struct Ray {
		public Vector3 origin;
	}

	public struct RaycastHit {
		public Collider collider;
	}

	public class Collider : Component { }

	public class BoxCollider : Collider {
		public Vector3 size = new Vector3(1, 1, 1);
	}

	public struct LayerMask {
		public int value;
		public static implicit operator int(LayerMask mask) { return mask.value; }
	}

	public static class Physics {
		/// <summary>The nearest box collider ahead of the ray, on an active object of a layer in the mask.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance, int layerMask) {
			hit = new RaycastHit();
			foreach (GameObject g in Engine.objects.Where(o => o.activeInHierarchy && (layerMask & (1 << o.layer)) != 0)) {
				BoxCollider box = g.GetComponent<BoxCollider>();
				if (box == null) continue;
				Vector3 d = g.transform.position - ray.origin;
				float ahead = d.z + box.size.z / 2;
				if (System.Math.Abs(d.x) <= box.size.x / 2 && System.Math.Abs(d.y) <= box.size.y / 2 && ahead >= 0 && ahead <= distance) {
					distance = ahead;
					hit.collider = box;
				}
			}
			return hit.collider != null;
		}
	}

	/// <summary>Orthographic: orthographicSize world units from the centre to the top of the screen.</summary>
	public class Camera : Behaviour {
		public float orthographicSize = 5;

		float HalfWidth { get { return orthographicSize * Screen.width / Screen.height; } }

		public Vector3 ScreenToWorldPoint(Vector3 p) {
			Vector3 c = transform.position;
			return new Vector3(c.x + (p.x / Screen.width * 2 - 1) * HalfWidth, c.y + (p.y / Screen.height * 2 - 1) * orthographicSize, c.z + p.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 p) {
			Vector3 c = transform.position;
			return new Vector3(((p.x - c.x) / HalfWidth + 1) / 2 * Screen.width, ((p.y - c.y) / orthographicSize + 1) / 2 * Screen.height, p.z - c.z);
		}

		public Ray ScreenPointToRay(Vector3 p) { return new Ray { origin = ScreenToWorldPoint(new Vector3(p.x, p.y, 0)) }; }
	}

	public static class Screen {
		public static int width = 800, height = 480;
		public static float dpi = 160;
	}

	public static class Time {
		public static float deltaTime { get; internal set; }
		public static float timeScale = 1;
	}

	public enum TouchPhase { Began, Ended }

	public enum KeyCode { Escape }

	public enum EventType { Repaint }

	/// <summary>The stand-in calls OnGUI once a frame, for the repaint event alone.</summary>
	public class Event {
		public static readonly Event current = new Event();
		public EventType type = EventType.Repaint;
	}

	public struct Touch {
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input {
		internal static readonly List<Touch> touches = new List<Touch>();
		internal static readonly List<KeyCode> keysDown = new List<KeyCode>();

		public static int touchCount { get { return touches.Count; } }
		public static Touch GetTouch(int index) { return touches[index]; }
		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
		/// <summary>"Fire1" is down in the frame a touch begins.</summary>
		public static bool GetButtonDown(string button) { return button == "Fire1" && touches.Any(t => t.phase == TouchPhase.Began); }
	}

	public static class Debug {
		public static void Log(object message) { System.Console.WriteLine("Debug.Log: " + message); }
	}

	public static class Mathf {
		public const float Infinity = float.PositiveInfinity;
	}

	public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork }

	public static class Application {
		public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		public static void OpenURL(string url) { System.Console.WriteLine("OpenURL: " + url); }

		public static void LoadLevel(int index) {
			System.Console.WriteLine("LoadLevel: " + index);
			Engine.Load(index);
		}
	}

	public static class GUI {
		public static void DrawTexture(Rect position, Texture2D image) { Engine.drawn.Add(new KeyValuePair<Rect, Texture2D>(position, image)); }
	}

	public class Texture2D : Object { }

	public class AudioClip : Object { }

	public class Font : Object { }

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public float volume = 1;
		public bool loop;

		public void Play() { System.Console.WriteLine("Sound: play " + (clip ? clip.name : "nothing") + (loop ? " looped" : "")); }
		public void PlayOneShot(AudioClip clip) { System.Console.WriteLine("Sound: play " + clip.name); }
		public void Stop() { System.Console.WriteLine("Sound: stop " + (clip ? clip.name : "nothing")); }
	}

	/// <summary>
	/// Load gives a blank asset for any path, where Unity returns null when no asset is at that
	/// path.
	/// </summary>
	public static class Resources {
		/// <summary>
		/// This does nothing here; Unity unloads the assets that nothing references.
		/// </summary>
		public static void UnloadUnusedAssets() { }
		/// <summary>The art is not shipped: a blank asset of that name.</summary>
		public static T Load<T>(string path) where T : Object, new() { return new T { name = path }; }
	}

	public static class RenderSettings {
		public static bool fog = true;
	}

	public class TextMesh : Component {
		public string text;
		public Font font;
		public float characterSize = 1;
	}

	public static class Handheld {
		public static void StartActivityIndicator() { System.Console.WriteLine("Activity indicator: start"); }
		public static void StopActivityIndicator() { System.Console.WriteLine("Activity indicator: stop"); }
	}

	public class SerializeField : System.Attribute { }

	public class NotConverted : System.Attribute { }

	public class NotRenamed : System.Attribute { }

	/// <summary>The host side: what the engine does around the scripts.</summary>
	public static class Engine {
		public static readonly List<GameObject> objects = new List<GameObject>();
		/// <summary>What GUI.DrawTexture drew in the last frame.</summary>
		public static readonly List<KeyValuePair<Rect, Texture2D>> drawn = new List<KeyValuePair<Rect, Texture2D>>();
		internal static readonly List<(MonoBehaviour target, string method, float due)> invokes = new List<(MonoBehaviour, string, float)>();
		internal static float now;
		/// <summary>Builds the objects of the scene with this build index.</summary>
		public static System.Action<int> sceneLoader;

		/// <summary>Destroys every object, kept ones too, and clears time and input.</summary>
		public static void Reset() {
			foreach (GameObject g in objects.ToArray()) Object.Destroy(g);
			invokes.Clear();
			Time.timeScale = 1;
			Input.touches.Clear();
			Input.keysDown.Clear();
		}

		internal static void Load(int index) {
			foreach (GameObject g in objects.ToArray()) if (!Root(g).kept) Object.Destroy(g);
			sceneLoader(index);
			Begin();
		}

		static GameObject Root(GameObject g) { return g.transform.parent == null ? g : Root(g.transform.parent.gameObject); }

		static IEnumerable<MonoBehaviour> Scripts() {
			return objects.ToArray().SelectMany(g => g.components.OfType<MonoBehaviour>().ToArray()).Where(b => b && b.gameObject.activeInHierarchy);
		}

		static void Begin() {
			foreach (MonoBehaviour b in Scripts()) if (!b.awoken) { b.awoken = true; b.Call("Awake"); }
			foreach (MonoBehaviour b in Scripts()) if (!b.started && b.enabled) { b.started = true; b.Call("Start"); }
		}

		/// <summary>One frame of dt real seconds: Awake and Start where due, Update, due Invoke calls, OnGUI.</summary>
		public static void Frame(float dt) {
			Time.deltaTime = dt * Time.timeScale;
			now += Time.deltaTime;
			drawn.Clear();
			Begin();
			foreach (MonoBehaviour b in Scripts()) if (b.started && b.enabled) b.Call("Update");
			foreach (var c in invokes.Where(c => c.due <= now).ToArray()) {
				invokes.Remove(c);
				if (c.target) c.target.Call(c.method);
			}
			foreach (MonoBehaviour b in Scripts()) if (b.started && b.enabled) b.Call("OnGUI");
		}

		/// <summary>A touch that begins in one frame and ends in the next, at a screen point.</summary>
		public static void Tap(Vector2 point) {
			Input.touches.Add(new Touch { position = point, phase = TouchPhase.Began });
			Frame(1 / 30f);
			Input.touches[0] = new Touch { position = point, phase = TouchPhase.Ended };
			Frame(1 / 30f);
			Input.touches.Clear();
		}

		public static void Key(KeyCode key) {
			Input.keysDown.Add(key);
			Frame(1 / 30f);
			Input.keysDown.Clear();
		}
	}
}
