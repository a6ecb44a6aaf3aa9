// Stand-in for the Unity engine, the scripts' host: the members the scripts call, doing their work
// plainly, and EngineLoop, the frame loop that the engine runs. Nothing is drawn or animated.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 forward => new Vector3(0, 0, 1);
		public static Vector3 up => new Vector3(0, 1, 0);
		internal float this[int i] => i == 0 ? x : i == 1 ? y : z;
		internal float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float f) => new Vector3(a.x * f, a.y * f, a.z * f);
		public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
		public override string ToString() => $"({x:0.##}, {y:0.##}, {z:0.##})";
	}

	/// <summary>
	/// Gives an all-zero colour in this stub, unlike Unity, whose Color.red is opaque red (1, 0, 0,
	/// 1).
	/// </summary>
	public struct Color { public static Color red => new Color(); }
	public struct RaycastHit { public Collider collider; }
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
	public class WaitForSeconds { internal float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }
	public static class Time { public static float time { get; internal set; } }
	/// <summary>
	/// The body is empty in this stub, so nothing is drawn, unlike Unity, which draws the line in
	/// the Scene view.
	/// </summary>
	public static class Debug { public static void DrawLine(Vector3 start, Vector3 end, Color color) { } }

	public static class Random
	{
		static System.Random random = new System.Random();
		public static int Range(int min, int max) => random.Next(min, max);
	}

	/// <summary>Held in memory; a scene load keeps them, as the device's store would.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, object> values = new Dictionary<string, object>();
		static T Get<T>(string key, T defaultValue) => values.TryGetValue(key, out object v) ? (T)v : defaultValue;
		public static void SetInt(string key, int value) => values[key] = value;
		public static int GetInt(string key, int defaultValue = 0) => Get(key, defaultValue);
		public static void SetFloat(string key, float value) => values[key] = value;
		public static float GetFloat(string key, float defaultValue = 0) => Get(key, defaultValue);
		public static void SetString(string key, string value) => values[key] = value;
		public static string GetString(string key, string defaultValue = "") => Get(key, defaultValue);
		public static void DeleteAll() => values.Clear();
	}

	public class Object
	{
		/// <summary>After t seconds, at the end of that frame, a GameObject leaves the scene and a component its object.</summary>
		public static void Destroy(Object obj, float t = 0)
		{
			// Only the object itself leaves the scene list here, and objects parented to it stay
			// findable, unlike Unity, where destroying a GameObject destroys its children too.
			if (obj is GameObject g) EngineLoop.After(t, () => EngineLoop.scene.Remove(g));
			else if (obj is Component c) EngineLoop.After(t, () => c.gameObject.components.Remove(c));
		}
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		public string name;
		public string tag = "Untagged";
		public Transform transform;
		public bool activeSelf { get; private set; } = true;
		internal bool active => activeSelf && (transform.parent == null || transform.parent.gameObject.active);
		public GameObject gameObject => this;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			EngineLoop.scene.Add(this);
		}

		/// <summary>
		/// Only the flag changes in this stub. Unity also calls OnEnable or OnDisable on the
		/// object's scripts, and Awake on first activation.
		/// </summary>
		public void SetActive(bool value) => activeSelf = value;
		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		/// <summary>Adds the component and calls its Awake, if it has one.</summary>
		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T { gameObject = this };
			components.Add(component);
			// Awake runs even on an inactive object in this stub, unlike Unity, which holds it
			// until the object is first activated.
			EngineLoop.Call(component, "Awake", null);
			return component;
		}

		public static GameObject Find(string name) => EngineLoop.scene.FirstOrDefault(g => g.active && g.name == name);

		/// <summary>Calls the named method, private too, on each script of this object.</summary>
		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			bool received = false;
			foreach (Component c in components.ToArray()) received |= EngineLoop.Call(c, methodName, value);
			if (!received && options == SendMessageOptions.RequireReceiver) Console.Error.WriteLine("SendMessage " + methodName + " has no receiver!");
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		public string name => gameObject.name;
		public T GetComponent<T>() => gameObject.GetComponent<T>();
		internal bool alive => EngineLoop.scene.Contains(gameObject) && gameObject.active && gameObject.components.Contains(this);
	}

	public class Behaviour : Component { public bool enabled = true; }

	public class MonoBehaviour : Behaviour
	{
		internal bool started;
		/// <summary>
		/// Writes to Trace listeners in this stub, unlike Unity, where print logs to the Console as
		/// Debug.Log does.
		/// </summary>
		public static void print(object message) => System.Diagnostics.Trace.WriteLine(message);

		/// <summary>Runs to the first yield now, then on after each WaitForSeconds, while the script is alive.</summary>
		public void StartCoroutine(IEnumerator routine)
		{
			if (routine.MoveNext())
				EngineLoop.After((routine.Current as WaitForSeconds)?.seconds ?? 0, () => { if (alive) StartCoroutine(routine); });
		}
	}

	/// <summary>One rotation in degrees, applied as Unity does: Z, then X, then Y. A parent's rotation is not applied.</summary>
	public class Transform : Component
	{
		public Vector3 position, eulerAngles;
		public Vector3 localEulerAngles { get => eulerAngles; set => eulerAngles = value; }
		public Transform parent;

		public void LookAt(Transform target)
		{
			Vector3 d = target.position - position;
			double deg = 180 / Math.PI;
			eulerAngles = new Vector3((float)(-Math.Atan2(d.y, Math.Sqrt(d.x * d.x + d.z * d.z)) * deg), (float)(Math.Atan2(d.x, d.z) * deg), 0);
		}

		public Vector3 TransformDirection(Vector3 v)
		{
			double rad = Math.PI / 180, c = Math.Cos(eulerAngles.z * rad), s = Math.Sin(eulerAngles.z * rad);
			v = new Vector3((float)(v.x * c - v.y * s), (float)(v.x * s + v.y * c), v.z);
			c = Math.Cos(eulerAngles.x * rad); s = Math.Sin(eulerAngles.x * rad);
			v = new Vector3(v.x, (float)(v.y * c - v.z * s), (float)(v.y * s + v.z * c));
			c = Math.Cos(eulerAngles.y * rad); s = Math.Sin(eulerAngles.y * rad);
			return new Vector3((float)(v.x * c + v.z * s), v.y, (float)(v.z * c - v.x * s));
		}

		public void Translate(Vector3 translation) => position += TransformDirection(translation);
		public Transform FindChild(string name) => EngineLoop.scene.FirstOrDefault(g => g.transform.parent == this && g.name == name)?.transform;
	}

	public class Collider : Component { public bool enabled = true; }
	public class BoxCollider : Collider { public Vector3 size = new Vector3(1, 1, 1); }
	public class Collision { public GameObject gameObject; }
	public class Rigidbody : Component { public bool isKinematic; }
	public class MeshRenderer : Component { public bool enabled = true; }
	public class Animator : Behaviour { public string state; public void Play(string stateName) => state = stateName; }

	public static class Physics
	{
		/// <summary>The nearest enabled BoxCollider of an active object that the ray crosses; a box that holds the origin is not hit.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit();
			direction = direction * (1 / direction.magnitude);
			float nearest = float.MaxValue;
			foreach (GameObject g in EngineLoop.scene.Where(g => g.active))
			foreach (BoxCollider box in g.components.OfType<BoxCollider>().Where(b => b.enabled))
			{
				float near = 0, far = maxDistance;
				bool inside = true;
				for (int i = 0; i < 3; i++)
				{
					// Boxes are axis-aligned here and ignore the object's rotation and scale,
					// unlike Unity's BoxCollider, which turns and scales with its transform.
					float lo = g.transform.position[i] - box.size[i] / 2, hi = lo + box.size[i], o = origin[i], d = direction[i];
					inside &= o >= lo && o <= hi;
					if (d == 0) { if (o < lo || o > hi) far = -1; continue; }
					float t1 = (lo - o) / d, t2 = (hi - o) / d;
					near = Math.Max(near, Math.Min(t1, t2));
					far = Math.Min(far, Math.Max(t1, t2));
				}
				if (!inside && near <= far && near < nearest) { nearest = near; hitInfo.collider = box; }
			}
			return hitInfo.collider != null;
		}
	}

	/// <summary>The engine's frame loop: Start, Update, due coroutines, due Destroys.</summary>
	public static class EngineLoop
	{
		internal static List<GameObject> scene = new List<GameObject>();
		static List<(float at, Action act)> due = new List<(float, Action)>();

		internal static void After(float seconds, Action act) => due.Add((Time.time + seconds, act));

		internal static bool Call(Component c, string method, object value)
		{
			MethodInfo m = c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			m?.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { value });
			return m != null;
		}

		/// <summary>A new scene load: no objects, nothing pending, the time back at 0.</summary>
		public static void Reset()
		{
			scene.Clear();
			due.Clear();
			Time.time = 0;
		}

		public static void Step(float seconds)
		{
			Time.time += seconds;
			foreach (MonoBehaviour m in scene.ToArray().SelectMany(g => g.components.ToArray()).OfType<MonoBehaviour>())
			{
				if (!m.enabled || !m.alive) continue;
				if (!m.started) { m.started = true; Call(m, "Start", null); }
				Call(m, "Update", null);
			}
			foreach (var d in due.Where(d => d.at <= Time.time).ToList()) { due.Remove(d); d.act(); }
		}
	}
}

namespace UnityEngine.SceneManagement
{
	/// <summary>Only the namespace is used: EnemyCardamage has the using.</summary>
	public static class SceneManager { }
}
