// Stand-in for the Unity engine (UnityEngine, UnityEngine.EventSystems): not Unity, only the members FenneVel's
// scripts call, on a plain frame loop that the host in example/ drives through Engine. Rendering, sound and
// physics are not rebuilt: sounds, links and errors are printed, colliders are spheres round their position.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using N = System.Numerics.Vector3;
using Q = System.Numerics.Quaternion;

namespace UnityEngine
{
	// The host's part, not Unity's: the scene's objects, the levels it can build, and a frame of 0.02 s
	public static class Engine
	{
		public static List<GameObject> objects = new List<GameObject>();
		public static Dictionary<string, Action> levels = new Dictionary<string, Action>();
		internal static List<Routine> routines = new List<Routine>();
		internal static string loadingLevel;
		internal static AsyncOperation loading;
		internal static int loadingFrames;
		static bool building;

		// For a fresh start: nothing is kept from the scene before, nothing is loading
		public static void Reset()
		{
			objects.ForEach(o => o.kept = false);
			loading = null;
		}

		// Destroys what is not kept, builds the level, then wakes what is active
		public static void Load(string level)
		{
			foreach (GameObject go in objects.Where(o => o.transform.parent == null && !o.kept).ToArray())
			{
				Object.Destroy(go);
			}
			building = true;
			levels[level]();
			building = false;
			foreach (GameObject go in objects.Where(o => o.transform.parent == null).ToArray())
			{
				Refresh(go);
			}
		}

		public static void Frame()
		{
			if (loading != null && --loadingFrames == 0)
			{
				loading.isDone = true;
				loading = null;
				Load(loadingLevel);
			}
			MonoBehaviour[] all = objects.SelectMany(o => o.components).OfType<MonoBehaviour>().ToArray();
			foreach (MonoBehaviour m in all.Where(m => !m.started && m.Running))
			{
				m.started = true;
				m.Call("Start");
			}
			// Unity runs FixedUpdate on its own fixed step, zero or more times a frame; here each
			// running script gets exactly one FixedUpdate and then one Update per frame.
			foreach (string step in new[] { "FixedUpdate", "Update" })
			{
				foreach (MonoBehaviour m in all.Where(m => m.started && m.Running))
				{
					m.Call(step);
				}
			}
			foreach (Routine r in routines.ToArray())
			{
				if (!routines.Contains(r))
				{
					continue;
				}
				if (!r.owner || !r.owner.gameObject.activeInHierarchy)
				{
					routines.Remove(r);
				}
				else if (r.Ready())
				{
					r.Step();
				}
			}
		}

		// Awake and OnEnable once an object is active in the hierarchy, OnDisable once it is not
		internal static void Refresh(GameObject go)
		{
			if (building)
			{
				return;
			}
			foreach (MonoBehaviour m in go.components.OfType<MonoBehaviour>().ToArray())
			{
				if (go.activeInHierarchy && !m.awake)
				{
					m.awake = true;
					m.Call("Awake");
				}
				if (go.activeInHierarchy && !m.onEnabled)
				{
					m.onEnabled = true;
					m.Call("OnEnable");
				}
				else if (!go.activeInHierarchy && m.onEnabled)
				{
					m.onEnabled = false;
					m.Call("OnDisable");
				}
			}
			foreach (Transform child in go.transform.children.ToArray())
			{
				Refresh(child.gameObject);
			}
		}
	}

	internal class Routine
	{
		public MonoBehaviour owner;
		public string name;
		public IEnumerator body;
		float wait;

		public bool Ready()
		{
			if (body.Current is WaitForSeconds)
			{
				wait -= Time.deltaTime;
				return wait <= 0.0001f;
			}
			AsyncOperation operation = body.Current as AsyncOperation;
			return operation == null || operation.isDone;
		}

		public void Step()
		{
			if (!body.MoveNext())
			{
				Engine.routines.Remove(this);
			}
			else if (body.Current is WaitForSeconds)
			{
				wait = ((WaitForSeconds)body.Current).seconds;
			}
		}
	}

	public class Object
	{
		internal bool destroyed;
		internal bool kept;

		public virtual string name { get; set; }

		public static implicit operator bool(Object o)
		{
			return (object)o != null && !o.destroyed;
		}

		public static bool operator ==(Object a, Object b)
		{
			return a ? ReferenceEquals(a, b) : !b;
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		// Components of active objects, in an array of the type asked for
		public static Object[] FindObjectsOfType(Type type)
		{
			Object[] found = Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).Where(type.IsInstanceOfType).ToArray();
			Array typed = Array.CreateInstance(type, found.Length);
			Array.Copy(found, typed, found.Length);
			return (Object[])typed;
		}

		// An active copy of a game object, with its components' public fields and its children
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject clone = Clone((GameObject)original, null);
			clone.name = original.name + "(Clone)";
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			// Unity's Instantiate keeps the original's active state; this one always activates the
			// copy.
			clone.SetActive(true);
			return clone;
		}

		static GameObject Clone(GameObject original, Transform parent)
		{
			GameObject copy = new GameObject(original.name);
			copy.tag = original.tag;
			copy.active = original.active;
			copy.transform.parent = parent;
			foreach (Component c in original.components)
			{
				Component d = c is Transform ? copy.transform : copy.AddComponent(c.GetType());
				foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
				{
					// Only public fields are copied as they stand, so references into the original
					// hierarchy still point there; Unity remaps them to the clone and also copies
					// serialized private fields.
					f.SetValue(d, f.GetValue(c));
				}
			}
			foreach (Transform child in original.transform.children)
			{
				Clone(child.gameObject, copy.transform);
			}
			return copy;
		}

		// The scripts destroy whole root objects
		public static void Destroy(Object obj)
		{
			// Unity accepts any Object and destroys it after the current Update loop; here only a
			// GameObject is accepted, anything else throws InvalidCastException, and removal is
			// immediate.
			GameObject go = (GameObject)obj;
			Remove(go);
			Engine.Refresh(go);
		}

		static void Remove(GameObject go)
		{
			go.destroyed = true;
			Engine.objects.Remove(go);
			go.components.ForEach(c => c.destroyed = true);
			foreach (Transform child in go.transform.children)
			{
				Remove(child.gameObject);
			}
		}

		public static void DontDestroyOnLoad(Object target)
		{
			target.kept = true;
		}
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool active = true;
		public string tag = "Untagged";

		public GameObject(string name)
		{
			this.name = name;
			AddComponent(typeof(Transform));
			Engine.objects.Add(this);
		}

		public Transform transform
		{
			get { return (Transform)components[0]; }
		}

		public bool activeSelf
		{
			get { return active; }
		}

		public bool activeInHierarchy
		{
			get { return !destroyed && active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			active = value;
			Engine.Refresh(this);
		}

		// Components wake when the level is loaded or their object is activated
		public Component AddComponent(Type type)
		{
			// Unity calls Awake and OnEnable at once when the object is active; here the new
			// component waits for the next Engine.Refresh.
			Component c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public T GetComponent<T>()
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public T[] GetComponents<T>()
		{
			return components.OfType<T>().ToArray();
		}

		public T GetComponentInChildren<T>() where T : Component
		{
			// Inactive children are searched too, where Unity by default returns only components
			// on active objects.
			return GetComponent<T>() ?? transform.children.Select(t => t.gameObject.GetComponentInChildren<T>()).FirstOrDefault(c => c);
		}

		// Calls the method, private too, on each script of an active object, with the value if it takes one
		public void SendMessage(string methodName, object value = null)
		{
			if (!activeInHierarchy)
			{
				return;
			}
			foreach (MonoBehaviour m in components.OfType<MonoBehaviour>().ToArray())
			{
				// A message that no script handles is silently dropped; Unity by default logs an
				// error when there is no receiver.
				m.Call(methodName, value);
			}
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		/// <summary>
		/// Only the getter is overridden, so setting a component's name changes nothing it reports,
		/// whereas Unity renames its game object.
		/// </summary>
		public override string name
		{
			get { return gameObject.name; }
		}

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awake, onEnabled, started;

		internal bool Running
		{
			get { return enabled && gameObject.activeInHierarchy; }
		}

		internal void Call(string method, object value = null)
		{
			MethodInfo m = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m != null)
			{
				m.Invoke(this, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : new[] { value }, null);
			}
		}

		// Runs to its first yield now, then resumes once a frame when what it waits for is done
		public void StartCoroutine(IEnumerator routine)
		{
			Start(routine, null);
		}

		public void StartCoroutine(string methodName)
		{
			// GetMethod without flags finds public methods only; Unity's string overload also
			// starts private ones.
			Start((IEnumerator)GetType().GetMethod(methodName).Invoke(this, null), methodName);
		}

		void Start(IEnumerator body, string name)
		{
			Routine r = new Routine { owner = this, name = name, body = body };
			Engine.routines.Add(r);
			r.Step();
		}

		public void StopCoroutine(string methodName)
		{
			Engine.routines.RemoveAll(r => r.owner == this && r.name == methodName);
		}
	}

	// No parent-space maths: positions and rotations are kept as set
	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;
		internal List<Transform> children = new List<Transform>();
		Transform parentTransform;

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				// The child stays in its old parent's children, unlike Unity.
				parentTransform = value;
				if (value)
				{
					value.children.Add(this);
				}
			}
		}

		public Quaternion localRotation
		{
			get { return rotation; }
			set { rotation = value; }
		}

		public int childCount
		{
			get { return children.Count; }
		}

		public Transform GetChild(int index)
		{
			return children[index];
		}

		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			Q turn = Q.CreateFromAxisAngle(N.Normalize(axis), angle * Mathf.Deg2Rad);
			position = N.Add(point, N.Transform(N.Subtract(position, point), turn));
			rotation.q = Q.Concatenate(rotation.q, turn);
		}
	}

	public class Collider : Component
	{
		public float radius = 0.5f;
	}

	public class MeshRenderer : Behaviour
	{
		public bool isVisible
		{
			// Unity's isVisible means some camera renders it; here it only means enabled and
			// active.
			get { return enabled && gameObject.activeInHierarchy; }
		}
	}

	public class AudioSource : Behaviour
	{
		public void PlayOneShot(AudioClip clip)
		{
			Debug.Log("sound: " + clip.name);
		}
	}

	public class AudioClip : Object
	{
	}

	public class Sprite : Object
	{
	}

	public class Collision
	{
		public GameObject gameObject;
	}

	public struct RaycastHit
	{
		public Collider collider;
	}

	public static class Physics
	{
		// Each active collider whose sphere the segment from origin along direction crosses
		public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance)
		{
			N along = N.Normalize(direction);
			return ((Collider[])Object.FindObjectsOfType(typeof(Collider))).Where(c =>
			{
				// The clamp at 0 counts a sphere that contains the origin; Unity's raycasts miss
				// colliders they start inside.
				float t = Math.Clamp(N.Dot(N.Subtract(c.transform.position, origin), along), 0, maxDistance);
				return N.Distance(N.Add(origin, along * t), c.transform.position) <= c.radius;
			}).Select(c => new RaycastHit { collider = c }).ToArray();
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

		public static readonly Vector3 up = new Vector3(0, 1, 0);
		public static readonly Vector3 one = new Vector3(1, 1, 1);

		public static Vector3 operator -(Vector3 a, Vector3 b)
		{
			return N.Subtract(a, b);
		}

		public static implicit operator N(Vector3 v)
		{
			return new N(v.x, v.y, v.z);
		}

		public static implicit operator Vector3(N v)
		{
			return new Vector3(v.X, v.Y, v.Z);
		}
	}

	public struct Quaternion
	{
		internal Q q;

		public static readonly Quaternion identity = new Quaternion { q = Q.Identity };

		// Z, then X, then Y, as Unity turns
		public static Quaternion Euler(float x, float y, float z)
		{
			return new Quaternion { q = Q.CreateFromYawPitchRoll(y * Mathf.Deg2Rad, x * Mathf.Deg2Rad, z * Mathf.Deg2Rad) };
		}

		public static Quaternion Euler(Vector3 euler)
		{
			return Euler(euler.x, euler.y, euler.z);
		}

		public static Quaternion Slerp(Quaternion a, Quaternion b, float t)
		{
			return new Quaternion { q = Q.Slerp(a.q, b.q, Math.Clamp(t, 0, 1)) };
		}

		// In degrees from 0 to 360, the inverse of Euler
		public Vector3 eulerAngles
		{
			get
			{
				float x = MathF.Asin(Math.Clamp(2 * (q.W * q.X - q.Y * q.Z), -1, 1));
				float y = MathF.Atan2(2 * (q.X * q.Z + q.W * q.Y), 1 - 2 * (q.X * q.X + q.Y * q.Y));
				float z = MathF.Atan2(2 * (q.X * q.Y + q.W * q.Z), 1 - 2 * (q.X * q.X + q.Z * q.Z));
				return new Vector3(Degrees(x), Degrees(y), Degrees(z));
			}
		}

		static float Degrees(float radians)
		{
			return (radians / Mathf.Deg2Rad + 360) % 360;
		}
	}

	public static class Mathf
	{
		public const float Deg2Rad = MathF.PI / 180;

		public static float MoveTowards(float current, float target, float maxDelta)
		{
			return Math.Abs(target - current) <= maxDelta ? target : current + Math.Sign(target - current) * maxDelta;
		}
	}

	public static class Random
	{
		static System.Random random = new System.Random();

		public static int Range(int min, int max)
		{
			return random.Next(min, max);
		}
	}

	public static class Time
	{
		public static float timeScale = 1;

		public static float deltaTime
		{
			get { return 0.02f * timeScale; }
		}
	}

	public static class Screen
	{
		public static int sleepTimeout;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public static class AudioListener
	{
		public static float volume = 1;
	}

	public static class Application
	{
		public static bool isLoadingLevel
		{
			get { return Engine.loading != null; }
		}

		// Loads over about 5 s of frames; an unknown level logs an error and gives null
		public static AsyncOperation LoadLevelAsync(string levelName)
		{
			if (!Engine.levels.ContainsKey(levelName))
			{
				Debug.Log("error: level '" + levelName + "' couldn't be loaded: it is not registered");
				return null;
			}
			Engine.loadingLevel = levelName;
			Engine.loadingFrames = 240;
			return Engine.loading = new AsyncOperation();
		}

		// The device's part: the link is printed
		public static void OpenURL(string url)
		{
			Debug.Log("open URL: " + url);
		}
	}

	public class AsyncOperation
	{
		public bool isDone;
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}

		/// <summary>
		/// Draws nothing; Unity draws the ray in the Scene view.
		/// </summary>
		public static void DrawRay(Vector3 start, Vector3 dir)
		{
		}
	}

	public class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName)
		{
		}
	}
}

namespace UnityEngine.EventSystems
{
	public class PointerEventData
	{
	}

	public interface IPointerDownHandler
	{
		void OnPointerDown(PointerEventData eventData);
	}

	public interface IPointerUpHandler
	{
		void OnPointerUp(PointerEventData eventData);
	}
}
