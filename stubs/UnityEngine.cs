// Stand-in for the UnityEngine game engine, written from what the game's scripts call: a plain
// scene graph, a frame loop (Loop) that the host's part runs, input, clicks through an orthographic
// camera's rays and box colliders, GUI buttons and a data folder. Nothing is drawn.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string objectName = string.Empty;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		internal virtual bool IsDestroyed { get { return destroyed; } }

		public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.IsDestroyed; }

		public static bool operator ==(Object a, Object b)
		{
			if (!a || !b) return !a && !b;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public override bool Equals(object o) { return o is Object && this == (Object)o; }

		public override int GetHashCode() { return base.GetHashCode(); }

		// Takes effect at the end of the current frame, as in the engine.
		public static void Destroy(Object obj) { Loop.doomed.Add(obj); }

		/// <summary>
		/// Does nothing here, and Loop.Clear marks every object destroyed, so nothing survives it.
		/// In Unity, an object passed to this outlives scene loads.
		/// </summary>
		public static void DontDestroyOnLoad(Object obj) { }

		// Clones a GameObject with its components and children; given a component, clones its
		// GameObject and returns the clone's matching component.
		public static Object Instantiate(Object original)
		{
			Component c = original as Component;
			GameObject source = c != null ? c.gameObject : (GameObject)original;
			GameObject copy = Clone(source);
			return c != null ? copy.components[source.components.IndexOf(c)] : (Object)copy;
		}

		static GameObject Clone(GameObject source)
		{
			GameObject copy = new GameObject(source.name);
			copy.transform.position = source.transform.position;
			copy.transform.localScale = source.transform.localScale;
			foreach (Component c in source.components.GetRange(1, source.components.Count - 1))
			{
				Component clone = (Component)c.MemberwiseClone();
				clone.gameObject = copy;
				if (clone is MonoBehaviour) ((MonoBehaviour)clone).started = false;
				copy.components.Add(clone);
			}
			foreach (Transform child in source.transform.children)
				Clone(child.gameObject).transform.parent = copy.transform;
			return copy;
		}

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			List<T> found = new List<T>();
			foreach (GameObject go in Loop.objects.ToArray())
			{
				if (go is T && go) found.Add((T)(Object)go);
				foreach (Component c in go.components.ToArray())
					if (c is T && c) found.Add((T)(Object)c);
			}
			return found.ToArray();
		}
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();

		public GameObject() : this("GameObject") { }

		public GameObject(string name)
		{
			this.name = name;
			AddComponent<Transform>();
			Loop.objects.Add(this);
		}

		public GameObject gameObject { get { return this; } }
		public Transform transform { get { return (Transform)components[0]; } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			// Only the stub's Added hook runs here. Awake and OnEnable are never called anywhere
			// in this stub, unlike Unity, which calls them as the component is added.
			c.Added();
			return c;
		}

		public T GetComponent<T>() where T : Component
		{
			foreach (Component c in components)
				if (c is T) return (T)c;
			return null;
		}

		public T GetComponentInChildren<T>() where T : Component
		{
			T found = GetComponent<T>();
			for (int i = 0; found == null && i < transform.GetChildCount(); i++)
				found = transform.GetChild(i).gameObject.GetComponentInChildren<T>();
			return found;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		internal override bool IsDestroyed { get { return destroyed || gameObject.destroyed; } }

		public Transform transform { get { return gameObject.transform; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public AudioSource audio { get { return gameObject.audio; } }
		public Collider collider { get { return gameObject.collider; } }
		public Camera camera { get { return gameObject.camera; } }
		public Animation animation { get { return gameObject.animation; } }

		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		public T GetComponentInChildren<T>() where T : Component { return gameObject.GetComponentInChildren<T>(); }

		internal virtual void Added() { }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;
	}

	public class Transform : Component
	{
		Vector3 worldPosition;
		Transform parentTransform;
		internal List<Transform> children = new List<Transform>();

		public Vector3 localScale = Vector3.one;

		// Children move with their parent.
		public Vector3 position
		{
			get { return worldPosition; }
			set
			{
				Vector3 shift = value - worldPosition;
				worldPosition = value;
				foreach (Transform child in children) child.position += shift;
			}
		}

		public Vector3 lossyScale
		{
			get { return parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale); }
		}

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				if (parentTransform != null) parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null) value.children.Add(this);
			}
		}

		public Transform GetChild(int index) { return children[index]; }

		public int GetChildCount() { return children.Count; }

		public void DetachChildren()
		{
			foreach (Transform child in children.ToArray()) child.parent = null;
		}

		public Transform Find(string path)
		{
			Transform found = this;
			foreach (string part in path.Split('/'))
			{
				found = found.children.Find(c => c.name == part);
				if (found == null) return null;
			}
			return found;
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool isPlaying;

		/// <summary>
		/// Nothing ever sets isPlaying back to false, unlike Unity, where it turns false when
		/// playback ends. PlayOneShot also ignores its clip.
		/// </summary>
		public void Play() { isPlaying = clip != null; }

		public void PlayOneShot(AudioClip clip) { isPlaying = true; }
	}

	public class AnimationClip : Object { }

	public class AnimationState
	{
		public Dictionary<Transform, bool> mixingTransforms = new Dictionary<Transform, bool>();

		public void AddMixingTransform(Transform mix, bool recursive) { mixingTransforms[mix] = recursive; }
	}

	public class Animation : Behaviour
	{
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

		public AnimationState this[string name]
		{
			get { AnimationState state; return states.TryGetValue(name, out state) ? state : null; }
		}

		public void AddClip(AnimationClip clip, string newName) { states[newName] = new AnimationState(); }
	}

	// An orthographic camera looking along +z.
	public class Camera : Behaviour
	{
		public float orthographicSize = 5;

		public static Camera main
		{
			// Gives the first enabled camera found, not the one tagged MainCamera as Unity does.
			get { return Array.Find(FindObjectsOfType<Camera>(), c => c.enabled); }
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			// Uses only position and orthographicSize; rotation and perspective are ignored,
			// unlike Unity.
			float unit = 2 * orthographicSize / Screen.height;
			Vector3 origin = transform.position + new Vector3((position.x - Screen.width / 2f) * unit, (position.y - Screen.height / 2f) * unit, 0);
			return new Ray(origin, new Vector3(0, 0, 1));
		}
	}

	public struct Ray
	{
		public Vector3 origin;
		public Vector3 direction;

		public Ray(Vector3 origin, Vector3 direction)
		{
			this.origin = origin;
			this.direction = direction;
		}
	}

	public struct RaycastHit
	{
		public float distance;
	}

	public class Collider : Component
	{
		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }

		public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit();
			Bounds box = bounds;
			float near = 0, far = maxDistance;
			for (int i = 0; i < 3; i++)
			{
				float origin = ray.origin[i], direction = ray.direction[i];
				if (direction == 0)
				{
					if (origin < box.min[i] || origin > box.max[i]) return false;
					continue;
				}
				float t1 = (box.min[i] - origin) / direction, t2 = (box.max[i] - origin) / direction;
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
				if (near > far) return false;
			}
			hitInfo.distance = near;
			return true;
		}
	}

	// A box around the object: extents are half its size before the object's scale.
	public class BoxCollider : Collider
	{
		public Vector3 extents = new Vector3(0.5f, 0.5f, 0.5f);

		public override Bounds bounds
		{
			get
			{
				Vector3 size = Vector3.Scale(extents * 2, transform.lossyScale);
				return new Bounds(transform.position, new Vector3(Math.Abs(size.x), Math.Abs(size.y), Math.Abs(size.z)));
			}
		}
	}

	public static class Physics
	{
		public static bool Raycast(Ray ray, float distance)
		{
			RaycastHit hit;
			return Array.Exists(Object.FindObjectsOfType<Collider>(), c => c.Raycast(ray, out hit, distance));
		}
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }

		/// <summary>
		/// Read-only here, and any index other than 0 or 1 gives z, whereas Unity throws for
		/// indexes outside 0 to 2.
		/// </summary>
		public float this[int index] { get { return index == 0 ? x : index == 1 ? y : z; } }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static bool operator ==(Vector3 a, Vector3 b) { return (a - b).sqrMagnitude < 1e-9f; }
		public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }

		public float sqrMagnitude { get { return x * x + y * y + z * z; } }

		public override bool Equals(object o) { return o is Vector3 && this == (Vector3)o; }
		public override int GetHashCode() { return x.GetHashCode() ^ y.GetHashCode() ^ z.GetHashCode(); }
		public override string ToString() { return string.Format("({0:F1}, {1:F1}, {2:F1})", x, y, z); }

		public static Vector3 Scale(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }

		public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
		{
			t = Math.Clamp(t, 0, 1);
			return a + (b - a) * t;
		}
	}

	public struct Bounds
	{
		public Vector3 center;
		public Vector3 size;

		public Bounds(Vector3 center, Vector3 size)
		{
			this.center = center;
			this.size = size;
		}

		public Vector3 extents { get { return size * 0.5f; } }
		public Vector3 min { get { return center - extents; } }
		public Vector3 max { get { return center + extents; } }
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}

	public class Texture : Object
	{
		public int width;
		public int height;
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}
	}

	public class GUIStyleState
	{
		public Texture2D background;
	}

	public class GUIStyle
	{
		public GUIStyleState normal = new GUIStyleState();
	}

	public static class GUI
	{
		// True in the OnGUI pass of a frame in which the mouse went down inside the rect; GUI y
		// counts from the top of the screen.
		public static bool Button(Rect position, string text, GUIStyle style)
		{
			// True in the frame the button goes down, whereas Unity's GUI.Button reports the click
			// on release. The text and style are ignored.
			float x = Input.mousePosition.x, y = Screen.height - Input.mousePosition.y;
			return Loop.inGui && Input.GetMouseButtonDown(0) && x >= position.x && x <= position.x + position.width
				&& y >= position.y && y <= position.y + position.height;
		}
	}

	public enum KeyCode
	{
		Return = 13
	}

	// Set by the host's part to act as the player.
	public static class Input
	{
		public static Vector3 mousePosition;
		public static bool mouseButton;
		public static HashSet<KeyCode> keys = new HashSet<KeyCode>();
		static bool wasDown, wentDown;

		public static bool GetKey(KeyCode key) { return keys.Contains(key); }

		/// <summary>
		/// Only button 0 is modelled; every other button always reads as up, unlike Unity.
		/// </summary>
		public static bool GetMouseButton(int button) { return button == 0 && mouseButton; }

		public static bool GetMouseButtonDown(int button) { return button == 0 && wentDown; }

		internal static void NextFrame()
		{
			wentDown = mouseButton && !wasDown;
			wasDown = mouseButton;
		}
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed, writable sizes here; Unity's Screen.width and height are read-only and follow the
		/// display.
		/// </summary>
		public static int width = 1024;
		public static int height = 768;
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
	}

	public static class Random
	{
		static System.Random rng = new System.Random();

		// The upper bound is exclusive.
		public static int Range(int min, int max) { return rng.Next(min, max); }
	}

	// The engine's console is standard error here; standard output stays the program's own.
	public static class Debug
	{
		public static void Log(object message) { Console.Error.WriteLine(message); }

		public static void LogError(object message) { Console.Error.WriteLine(message); }
	}

	public static class Application
	{
		static string dataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "slots");

		public static string persistentDataPath
		{
			// Settable here, unlike Unity's read-only property, and the getter creates the folder
			// before returning it.
			get { Directory.CreateDirectory(dataPath); return dataPath; }
			set { dataPath = value; }
		}
	}

	public class AddComponentMenuAttribute : Attribute
	{
		public AddComponentMenuAttribute(string menuName) { }
	}

	// The engine's frame loop, run by the host's part: Start once before the first Update, then
	// Update, then OnGUI for each live, enabled MonoBehaviour, then the frame's Destroy calls.
	public static class Loop
	{
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Object> doomed = new List<Object>();
		internal static bool inGui;

		public static void Frame(float deltaTime, int count = 1)
		{
			for (int n = 0; n < count; n++)
			{
				Time.deltaTime = deltaTime;
				Input.NextFrame();
				MonoBehaviour[] behaviours = Object.FindObjectsOfType<MonoBehaviour>();
				foreach (MonoBehaviour b in behaviours)
				{
					if (b && b.enabled && !b.started)
					{
						b.started = true;
						Call(b, "Start");
					}
				}
				foreach (MonoBehaviour b in behaviours) if (b && b.enabled) Call(b, "Update");
				inGui = true;
				foreach (MonoBehaviour b in behaviours) if (b && b.enabled) Call(b, "OnGUI");
				inGui = false;
				foreach (Object o in doomed.ToArray()) Remove(o);
				doomed.Clear();
			}
		}

		// Empties the scene, as loading a new one does.
		public static void Clear()
		{
			foreach (GameObject go in objects) go.destroyed = true;
			objects.Clear();
			doomed.Clear();
			Input.mouseButton = false;
			Input.keys.Clear();
			Input.NextFrame();
		}

		static void Remove(Object o)
		{
			GameObject go = o as GameObject;
			if (go == null)
			{
				Component c = (Component)o;
				c.destroyed = true;
				c.gameObject.components.Remove(c);
				return;
			}
			go.transform.parent = null;
			foreach (Transform child in go.transform.children.ToArray()) Remove(child.gameObject);
			go.destroyed = true;
			objects.Remove(go);
		}

		static void Call(MonoBehaviour b, string method)
		{
			for (Type t = b.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
			{
				MethodInfo m = t.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				if (m != null)
				{
					// DoNotWrapExceptions lets a script's exception escape Frame and end the run,
					// whereas Unity logs it and carries on with the other scripts.
					m.Invoke(b, BindingFlags.DoNotWrapExceptions, null, null, null);
					return;
				}
			}
		}
	}
}
