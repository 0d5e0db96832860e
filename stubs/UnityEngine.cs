// Stand-in for the game engine's scripting API (namespaces UnityEngine, UnityEngine.Audio and
// UnityEngine.UI): plain objects with no renderer, no physics solver and no scene files. It holds
// only the members that src/ calls and those that the host (the example, the tests' setup) needs
// to build objects and send them messages; sounds, links and scene loads are reported on
// standard output.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine {
	public class Object {
		internal float destroyAt = float.PositiveInfinity;
		string objectName;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		/// <summary>Destroyed once Time.time reaches the time Destroy set.</summary>
		internal virtual bool destroyed { get { return destroyAt <= Time.time; } }

		/// <summary>A destroyed object compares equal to null, as in the engine.</summary>
		public static bool operator ==(Object a, Object b) {
			bool aGone = a is null || a.destroyed;
			bool bGone = b is null || b.destroyed;
			// Any two objects that are null or destroyed compare equal here. In Unity, two
			// distinct destroyed objects are still unequal, and only a destroyed object against
			// null gives true.
			if (aGone || bGone) {
				return aGone && bGone;
			}
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object other) { return other is Object && this == (Object)other; }
		public override int GetHashCode() { return base.GetHashCode(); }

		public static void Destroy(Object obj, float t = 0) {
			// With t of 0 the object counts as destroyed at once, while Unity destroys it after
			// the current frame's updates. A second call can only bring the time forward, never
			// push it back.
			obj.destroyAt = Math.Min(obj.destroyAt, Time.time + t);
		}

		/// <summary>Clones a GameObject, or a component's GameObject, with its components and children.</summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			// Unlike Unity, the clone keeps the original's name without the "(Clone)" suffix, and
			// no Awake is sent to it. Its components are shallow copies, so fields pointing into
			// the original hierarchy are not redirected to the clone.
			GameObject clone = source.Clone(null);
			clone.transform.position = position;
			clone.transform.localRotation = rotation;
			if (original is GameObject) {
				return clone;
			}
			return clone.components[source.components.IndexOf((Component)original)];
		}

		/// <summary>Scene loads unload nothing here, so every object already lives on.</summary>
		public static void DontDestroyOnLoad(Object target) { }

		public static T[] FindObjectsOfType<T>() where T : Object {
			return GameObject.all.Where(g => g.live).SelectMany(g => g.components).OfType<T>().ToArray();
		}
	}

	public sealed class GameObject : Object {
		internal static readonly List<GameObject> all = new List<GameObject>();
		internal readonly List<Component> components = new List<Component>();
		bool active = true;
		public string tag = "Untagged";
		public Transform transform { get; private set; }

		public GameObject(string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			all.Add(this);
		}

		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		internal override bool destroyed { get { return base.destroyed || transform.parent is not null && transform.parent.gameObject.destroyed; } }
		internal bool live { get { return !base.destroyed && active && (transform.parent is null || transform.parent.gameObject.live); } }

		public void SetActive(bool value) { active = value; }

		public T AddComponent<T>() where T : Component, new() {
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() where T : Component {
			return components.OfType<T>().FirstOrDefault();
		}

		/// <summary>Calls the named method, private or not, on each behaviour of this object.</summary>
		public void SendMessage(string methodName, object value = null) {
			foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToArray()) {
				MethodInfo method = behaviour.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				// A missing method is skipped silently. Unity's default SendMessage logs an error
				// when no behaviour has a receiver.
				if (method == null) {
					continue;
				}
				try {
					method.Invoke(behaviour, method.GetParameters().Length == 0 ? null : new[] { value });
				} catch (TargetInvocationException e) {
					ExceptionDispatchInfo.Capture(e.InnerException).Throw();
				}
			}
		}

		public static GameObject Find(string name) {
			return all.FirstOrDefault(g => g.live && g.name == name);
		}

		public static GameObject FindGameObjectWithTag(string tag) {
			return FindGameObjectsWithTag(tag).FirstOrDefault();
		}

		public static GameObject[] FindGameObjectsWithTag(string tag) {
			return all.Where(g => g.live && g.tag == tag).ToArray();
		}

		internal GameObject Clone(Transform parent) {
			GameObject clone = new GameObject(name) { tag = tag, active = active };
			foreach (Component component in components.Skip(1)) {
				clone.components.Add(component.CopyTo(clone));
			}
			clone.transform.SetParent(parent);
			clone.transform.localPosition = transform.localPosition;
			clone.transform.localScale = transform.localScale;
			clone.transform.localRotation = transform.localRotation;
			foreach (Transform child in transform.children) {
				child.gameObject.Clone(clone.transform);
			}
			return clone;
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		internal override bool destroyed { get { return base.destroyed || gameObject.destroyed; } }

		public T GetComponent<T>() where T : Component {
			return gameObject.GetComponent<T>();
		}

		/// <summary>This object's components first, then its children's, depth first.</summary>
		public T[] GetComponentsInChildren<T>() where T : Component {
			List<T> found = gameObject.components.OfType<T>().ToList();
			foreach (Transform child in transform.children) {
				found.AddRange(child.GetComponentsInChildren<T>());
			}
			return found.ToArray();
		}

		internal Component CopyTo(GameObject owner) {
			Component copy = (Component)MemberwiseClone();
			copy.gameObject = owner;
			copy.destroyAt = float.PositiveInfinity;
			return copy;
		}
	}

	/// <summary>Positions are kept relative to the parent; parents neither rotate nor scale their children.</summary>
	public class Transform : Component {
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Quaternion localRotation = Quaternion.identity;

		public Transform parent { get { return parentTransform; } }
		public int childCount { get { return children.Count; } }
		public Vector3 up { get { return localRotation * new Vector3(0, 1, 0); } }

		public Vector3 position {
			get { return parentTransform is null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform is null ? value : value - parentTransform.position; }
		}

		/// <summary>Keeps the world position, as the engine does by default.</summary>
		public void SetParent(Transform newParent) {
			Vector3 worldPosition = position;
			if (parentTransform is not null) {
				parentTransform.children.Remove(this);
			}
			parentTransform = newParent;
			if (newParent is not null) {
				newParent.children.Add(this);
			}
			position = worldPosition;
		}

		public Transform GetChild(int index) { return children[index]; }
		public Transform Find(string childName) { return children.FirstOrDefault(c => c.name == childName); }
		public void Rotate(Vector3 eulers) { localRotation = localRotation * Quaternion.Euler(eulers.x, eulers.y, eulers.z); }
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour { }

	public class Camera : Behaviour {
		public Rect rect = new Rect(0, 0, 1, 1);
	}

	public class Animator : Behaviour {
		readonly Dictionary<string, bool> parameters = new Dictionary<string, bool>();

		public void SetBool(string name, bool value) { parameters[name] = value; }
		public bool GetBool(string name) { return parameters.TryGetValue(name, out bool value) && value; }
		/// <summary>
		/// The trigger stays true until set again. Unity resets a trigger once a transition
		/// consumes it.
		/// </summary>
		public void SetTrigger(string name) { parameters[name] = true; }
	}

	public class Rigidbody2D : Component {
		public Vector2 velocity;
		public float gravityScale = 1;
		public bool isKinematic;

		/// <summary>
		/// The force is added straight to velocity, with no mass or time step. Unity's default
		/// force mode scales it by mass and the physics step.
		/// </summary>
		public void AddForce(Vector2 force) { velocity = velocity + force; }
	}

	public class Collider2D : Behaviour { }
	public class BoxCollider2D : Collider2D { }
	public class PolygonCollider2D : Collider2D { }

	public struct ContactPoint2D {
		public Vector2 point;
	}

	public class Collision2D {
		public GameObject gameObject;
		public ContactPoint2D[] contacts;
	}

	public class ParticleSystem : Component {
		public float emissionRate;
		public bool enableEmission = true;
	}

	public class AudioClip : Object { }
	public class Sprite : Object { }

	public class AudioSource : Behaviour {
		public void Play() {
			Console.WriteLine("AudioSource on " + name + " plays");
		}

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) {
			Console.WriteLine("clip " + clip.name + " plays at " + position + " with volume " + volume.ToString(CultureInfo.InvariantCulture));
		}
	}

	public struct Vector2 {
		public float x, y;

		public Vector2(float x, float y) { this.x = x; this.y = y; }

		public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
		public static Vector2 operator *(Vector2 a, float d) { return new Vector2(a.x * d, a.y * d); }
		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }

		public static float Distance(Vector2 a, Vector2 b) {
			return (float)Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y));
		}

		/// <summary>t is clamped to 0..1.</summary>
		public static Vector2 Lerp(Vector2 a, Vector2 b, float t) {
			t = Math.Clamp(t, 0, 1);
			return new Vector2(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t);
		}
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(float d, Vector3 a) { return new Vector3(a.x * d, a.y * d, a.z * d); }

		public override string ToString() {
			return string.Format(CultureInfo.InvariantCulture, "({0:0.0##}, {1:0.0##}, {2:0.0##})", x, y, z);
		}
	}

	public struct Quaternion {
		public float x, y, z, w;

		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

		public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

		/// <summary>Turns about z, then x, then y, in degrees.</summary>
		public static Quaternion Euler(float x, float y, float z) {
			return About(0, 1, 0, y) * About(1, 0, 0, x) * About(0, 0, 1, z);
		}

		static Quaternion About(float ax, float ay, float az, float degrees) {
			double half = degrees * Math.PI / 360;
			float s = (float)Math.Sin(half);
			return new Quaternion(ax * s, ay * s, az * s, (float)Math.Cos(half));
		}

		public static Quaternion operator *(Quaternion a, Quaternion b) {
			return new Quaternion(
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
				a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		public static Vector3 operator *(Quaternion q, Vector3 v) {
			Quaternion turned = q * new Quaternion(v.x, v.y, v.z, 0) * new Quaternion(-q.x, -q.y, -q.z, q.w);
			return new Vector3(turned.x, turned.y, turned.z);
		}
	}

	public struct Rect {
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public static class Mathf {
		public const float PI = (float)Math.PI;

		public static float Abs(float f) { return Math.Abs(f); }
		public static float Sin(float f) { return (float)Math.Sin(f); }
	}

	public static class Random {
		static readonly System.Random source = new System.Random();

		/// <summary>Excludes max.</summary>
		public static int Range(int min, int max) { return source.Next(min, max); }
		/// <summary>Includes max.</summary>
		public static float Range(float min, float max) { return min + (max - min) * value; }
		public static float value { get { return source.Next(16777217) / 16777216f; } }
	}

	/// <summary>time and deltaTime are set by the host for each frame.</summary>
	public static class Time {
		public static float time, deltaTime;
		public static float timeScale = 1;
	}

	public static class Debug {
		public static void Log(object message) { Console.WriteLine(message); }
	}

	/// <summary>A missing key, or one stored as another type, reads 0, 0f or "".</summary>
	public static class PlayerPrefs {
		/// <summary>
		/// Values live only in memory for the process. Unity writes PlayerPrefs to disk and keeps
		/// them between runs.
		/// </summary>
		static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();

		public static int GetInt(string key) { return prefs.TryGetValue(key, out object v) && v is int ? (int)v : 0; }
		public static float GetFloat(string key) { return prefs.TryGetValue(key, out object v) && v is float ? (float)v : 0f; }
		public static string GetString(string key) { return prefs.TryGetValue(key, out object v) && v is string ? (string)v : ""; }
		public static void SetInt(string key, int value) { prefs[key] = value; }
		public static void SetFloat(string key, float value) { prefs[key] = value; }
		public static void SetString(string key, string value) { prefs[key] = value; }
		public static void DeleteAll() { prefs.Clear(); }
	}

	public enum RuntimePlatform { LinuxPlayer, Android, IPhonePlayer }
	public enum SystemLanguage { English, Portuguese, Russian, Spanish, Unknown }
	public enum KeyCode { Escape }

	public static class Application {
		/// <summary>The scenes in build order, set by the host.</summary>
		public static string[] levels = new string[0];
		public static string loadedLevelName = "";
		public static int loadedLevel;
		public static bool isPlaying = true;
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;

		public static SystemLanguage systemLanguage {
			get {
				switch (CultureInfo.CurrentUICulture.TwoLetterISOLanguageName) {
				case "en": return SystemLanguage.English;
				case "pt": return SystemLanguage.Portuguese;
				case "ru": return SystemLanguage.Russian;
				case "es": return SystemLanguage.Spanish;
				default: return SystemLanguage.Unknown;
				}
			}
		}

		public static void LoadLevel(string name) {
			// Only the name and index are recorded, immediately. Unity loads the scene after the
			// current frame and destroys objects not marked with DontDestroyOnLoad.
			loadedLevelName = name;
			loadedLevel = Array.IndexOf(levels, name);
			Console.WriteLine("scene " + name + " loaded");
		}

		public static void LoadLevel(int index) {
			LoadLevel(index < levels.Length ? levels[index] : "");
			loadedLevel = index;
		}

		public static void OpenURL(string url) { Console.WriteLine("open URL " + url); }
		public static void Quit() { Console.WriteLine("quit"); }
	}

	/// <summary>Set by the host.</summary>
	public static class Screen {
		public static int width, height;
	}

	public static class SystemInfo {
		public static int processorCount = Environment.ProcessorCount;
		/// <summary>No graphics device here: the host sets it, in megabytes.</summary>
		public static int graphicsMemorySize;
	}

	public static class QualitySettings {
		public static int masterTextureLimit;
	}

	public static class Input {
		/// <summary>The keys the host presses for the current frame.</summary>
		public static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
	}
}

namespace UnityEngine.Audio {
	/// <summary>Stores the exposed parameters it is given.</summary>
	public class AudioMixer : Object {
		readonly Dictionary<string, float> parameters = new Dictionary<string, float>();

		/// <summary>
		/// This always returns true. Unity returns false when the mixer has no exposed parameter of
		/// that name.
		/// </summary>
		public bool SetFloat(string name, float value) { parameters[name] = value; return true; }
		public bool GetFloat(string name, out float value) { return parameters.TryGetValue(name, out value); }
	}
}

namespace UnityEngine.UI {
	public class Slider : Behaviour {
		public float value;
	}

	public class Text : Behaviour {
		public string text;
	}

	public class Image : Behaviour {
		public Sprite sprite;
	}
}
