// Stand-in for the Unity engine (the host, not rebuilt): objects, components and their life cycle,
// with only the members the game's scripts call. Host plays the engine's part: frames and quitting.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;

		public virtual string name { get; set; }

		internal virtual bool alive { get { return !destroyed; } }

		/// <summary>False for null and for destroyed objects, as in the engine.</summary>
		public static implicit operator bool(Object obj)
		{
			return !ReferenceEquals(obj, null) && obj.alive;
		}

		/// <summary>A destroyed object equals null, as in the engine.</summary>
		public static bool operator ==(Object a, Object b)
		{
			return ReferenceEquals(a, b) || (!a && !b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public override bool Equals(object other)
		{
			// Equals here compares references only, so a destroyed object does not equal null
			// through Equals, unlike Unity, where Equals treats a destroyed object as null just as
			// == does.
			return ReferenceEquals(this, other);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		/// <summary>Takes effect at the end of the frame.</summary>
		public static void Destroy(Object obj)
		{
			Host.destroyQueue.Add(obj);
		}

		/// <summary>Scenes are not loaded here, so every object already outlives its scene.</summary>
		public static void DontDestroyOnLoad(Object target)
		{
		}

		public static Object FindObjectOfType(Type type)
		{
			foreach (GameObject go in Host.objects.ToArray())
			{
				if (go && go.activeInHierarchy)
				{
					foreach (Component c in go.components)
					{
						if (type.IsInstanceOfType(c) && c)
						{
							return c;
						}
					}
				}
			}
			return null;
		}

		/// <summary>Copies a GameObject with its components' field values and its children.</summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			// Only a GameObject can be copied here; a Component passed in fails the cast, unlike
			// Unity, which clones the component's whole GameObject and returns the matching
			// component of the copy.
			GameObject copy = ((GameObject)original).Copy(null);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			Host.Refresh(copy);
			return copy;
		}

		public override string ToString()
		{
			return name + " (" + GetType().Name + ")";
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		private bool active = true;

		public GameObject(string name) : this(name, false)
		{
		}

		/// <summary>An asset (a loaded resource) is kept out of the scene until it is instantiated.</summary>
		internal GameObject(string name, bool asset)
		{
			this.name = name;
			transform = new Transform();
			Attach(transform);
			if (!asset)
			{
				Host.objects.Add(this);
			}
		}

		public Transform transform { get; private set; }

		public bool activeSelf { get { return active; } }

		public bool activeInHierarchy
		{
			get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }

		public void SetActive(bool value)
		{
			bool before = activeInHierarchy;
			active = value;
			if (before != activeInHierarchy && Host.objects.Contains(this))
			{
				Host.Refresh(this);
			}
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			Attach(component);
			if (Host.objects.Contains(this))
			{
				Host.Wake(component);
			}
			return component;
		}

		public T GetComponent<T>() where T : class
		{
			foreach (Component c in components)
			{
				if (c is T found && c)
				{
					return found;
				}
			}
			return null;
		}

		public void SendMessage(string methodName, SendMessageOptions options)
		{
			SendMessage(methodName, null, options);
		}

		public void SendMessage(string methodName, object value, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			bool received = false;
			foreach (Component c in components.ToArray())
			{
				received |= Host.Call(c, methodName, value);
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
			{
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
			}
		}

		/// <summary>Finds an active object by name, or by a path "A/B/C" through its children.</summary>
		public static GameObject Find(string name)
		{
			string[] parts = name.Split('/');
			foreach (GameObject go in Host.objects.ToArray())
			{
				if (go && go.activeInHierarchy && go.name == parts[0])
				{
					Transform found = go.transform;
					for (int i = 1; i < parts.Length && found != null; i++)
					{
						found = found.Find(parts[i]);
					}
					if (found != null && found.gameObject.activeInHierarchy)
					{
						return found.gameObject;
					}
				}
			}
			return null;
		}

		private void Attach(Component component)
		{
			component.owner = this;
			components.Add(component);
		}

		internal GameObject Copy(Transform parent)
		{
			GameObject copy = new GameObject(parent == null ? name + "(Clone)" : name);
			copy.active = active;
			copy.transform.parent = parent;
			copy.transform.localPosition = transform.localPosition;
			copy.transform.localRotation = transform.localRotation;
			copy.transform.localScale = transform.localScale;
			foreach (Component c in components)
			{
				if (!(c is Transform))
				{
					copy.Attach(c.CloneFor());
				}
			}
			foreach (Transform child in transform.children.ToArray())
			{
				child.gameObject.Copy(copy.transform);
			}
			return copy;
		}
	}

	public class Component : Object
	{
		internal GameObject owner;

		public GameObject gameObject { get { return owner; } }

		public Transform transform { get { return owner.transform; } }

		public Collider collider { get { return GetComponent<Collider>(); } }

		public override string name
		{
			get { return owner == null ? GetType().Name : owner.name; }
			set { owner.name = value; }
		}

		internal override bool alive { get { return !destroyed && (owner == null || owner.alive); } }

		public T GetComponent<T>() where T : class
		{
			return owner.GetComponent<T>();
		}

		internal virtual Component CloneFor()
		{
			// MemberwiseClone keeps every reference field pointing at the same objects as the
			// original, unlike Unity, which points references to objects inside the copied
			// hierarchy at their copies.
			return (Component)MemberwiseClone();
		}
	}

	public class Behaviour : Component
	{
		private bool isEnabled = true;
		internal bool awoken;
		internal bool started;
		internal bool live;

		public bool enabled
		{
			get { return isEnabled; }
			set
			{
				isEnabled = value;
				if (value)
				{
					Host.Wake(this);
				}
				else
				{
					Host.Sleep(this);
				}
			}
		}

		internal override Component CloneFor()
		{
			Behaviour copy = (Behaviour)base.CloneFor();
			copy.awoken = false;
			copy.started = false;
			copy.live = false;
			return copy;
		}
	}

	public class MonoBehaviour : Behaviour
	{
		private class Routine
		{
			public IEnumerator steps;
			public object wait;
			public double until;
			public int frame;
		}

		private List<Routine> routines = new List<Routine>();
		private List<KeyValuePair<string, double>> invokes = new List<KeyValuePair<string, double>>();

		/// <summary>Runs the routine to its first yield now, then on from frame to frame.</summary>
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Routine r = new Routine { steps = routine };
			routines.Add(r);
			Step(r);
			return new Coroutine();
		}

		public Coroutine StartCoroutine(string methodName)
		{
			return StartCoroutine((IEnumerator)Host.Method(GetType(), methodName).Invoke(this, null));
		}

		public void Invoke(string methodName, float time)
		{
			invokes.Add(new KeyValuePair<string, double>(methodName, Host.clock + time));
		}

		internal override Component CloneFor()
		{
			MonoBehaviour copy = (MonoBehaviour)base.CloneFor();
			copy.routines = new List<Routine>();
			copy.invokes = new List<KeyValuePair<string, double>>();
			return copy;
		}

		internal void StopCoroutines()
		{
			routines.Clear();
		}

		internal void RunDue()
		{
			foreach (Routine r in routines.ToArray())
			{
				if (routines.Contains(r) && Ready(r))
				{
					Step(r);
				}
			}
			foreach (KeyValuePair<string, double> invoke in invokes.ToArray())
			{
				if (invoke.Value <= Host.clock + 1e-6)
				{
					invokes.Remove(invoke);
					Host.Call(this, invoke.Key, null);
				}
			}
		}

		private static bool Ready(Routine r)
		{
			if (Host.frameCount <= r.frame)
			{
				return false;
			}
			if (r.wait is WaitForSeconds)
			{
				return Host.clock + 1e-6 >= r.until;
			}
			if (r.wait is WWW)
			{
				return ((WWW)r.wait).isDone;
			}
			if (r.wait is AsyncOperation)
			{
				return ((AsyncOperation)r.wait).isDone;
			}
			return true;
		}

		private void Step(Routine r)
		{
			bool more;
			try
			{
				more = r.steps.MoveNext();
			}
			catch (Exception e)
			{
				Debug.LogError(e);
				more = false;
			}
			if (!more)
			{
				routines.Remove(r);
				return;
			}
			r.wait = r.steps.Current;
			r.frame = Host.frameCount;
			if (r.wait is WaitForSeconds)
			{
				r.until = Host.clock + ((WaitForSeconds)r.wait).seconds;
			}
		}
	}

	public class Transform : Component
	{
		private Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition { get; set; }
		public Vector3 localScale { get; set; } = Vector3.one;
		public Quaternion localRotation { get; set; } = Quaternion.identity;

		/// <summary>Plain: a world position is the parent's plus the local one.</summary>
		public Vector3 position
		{
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}

		/// <summary>Plain: rotations are not combined with the parent's.</summary>
		public Quaternion rotation
		{
			get { return localRotation; }
			set { localRotation = value; }
		}

		/// <summary>Keeps the world position, as the engine does.</summary>
		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 world = position;
				if (parentTransform != null)
				{
					parentTransform.children.Remove(this);
				}
				parentTransform = value;
				if (value != null)
				{
					value.children.Add(this);
				}
				position = world;
			}
		}

		public Transform Find(string name)
		{
			return children.FirstOrDefault(child => child.gameObject.name == name);
		}
	}

	/// <summary>The host's part of the engine: the scene's objects, frames and quitting.</summary>
	public static class Host
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Object> destroyQueue = new List<Object>();
		internal static double clock;
		internal static int frameCount;
		private static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

		/// <summary>One frame: Start where due, FixedUpdate, Update, due coroutines and Invokes, OnGUI.</summary>
		public static void Frame(float deltaTime)
		{
			frameCount++;
			clock += deltaTime;
			Time.deltaTime = deltaTime;
			foreach (Behaviour b in Live(false))
			{
				if (!b.started)
				{
					b.started = true;
					Call(b, "Start", null);
				}
			}
			// FixedUpdate runs exactly once per frame here, whatever deltaTime is, unlike Unity,
			// which runs it zero or more times per frame on its fixed timestep.
			Each("FixedUpdate");
			Each("Update");
			foreach (GameObject go in objects.ToArray())
			{
				foreach (MonoBehaviour m in go.components.OfType<MonoBehaviour>().ToArray())
				{
					if (m)
					{
						m.RunDue();
					}
				}
			}
			GUI.drawn.Clear();
			Each("OnGUI");
			Input.EndFrame();
			foreach (Object obj in destroyQueue.ToArray())
			{
				DestroyNow(obj);
			}
			destroyQueue.Clear();
		}

		/// <summary>Sends OnApplicationQuit to every object, as the engine does on a quit.</summary>
		public static void Quit()
		{
			foreach (Behaviour b in Live(false))
			{
				Call(b, "OnApplicationQuit", null);
			}
		}

		/// <summary>Destroys every object and starts the clock again, as a new scene would.</summary>
		public static void Clear()
		{
			foreach (GameObject go in objects.ToArray())
			{
				DestroyNow(go);
			}
			objects.Clear();
			destroyQueue.Clear();
			clock = 0;
			frameCount = 0;
			GUI.drawn.Clear();
			Input.SetMouseButton(false);
			Input.EndFrame();
		}

		private static void Each(string message)
		{
			foreach (Behaviour b in Live(true))
			{
				if (b && b.live)
				{
					Call(b, message, null);
				}
			}
		}

		private static List<Behaviour> Live(bool startedOnly)
		{
			return objects.ToArray().Where(go => go && go.activeInHierarchy)
				.SelectMany(go => go.components.OfType<Behaviour>())
				.Where(b => b && b.live && (b.started || !startedOnly)).ToList();
		}

		/// <summary>Awake once, then OnEnable, for an enabled component of an active object.</summary>
		internal static void Wake(Component component)
		{
			Behaviour b = component as Behaviour;
			if (b == null || !b.gameObject.activeInHierarchy)
			{
				return;
			}
			if (!b.awoken)
			{
				b.awoken = true;
				Call(b, "Awake", null);
			}
			if (b.enabled && !b.live && b.gameObject.activeInHierarchy)
			{
				b.live = true;
				Call(b, "OnEnable", null);
			}
		}

		/// <summary>OnDisable for a component that had OnEnable; its coroutines stop.</summary>
		internal static void Sleep(Component component)
		{
			Behaviour b = component as Behaviour;
			if (b != null && b.live)
			{
				b.live = false;
				Call(b, "OnDisable", null);
				// Coroutines also stop when a behaviour is disabled through enabled = false,
				// unlike Unity, which stops them only when the GameObject is deactivated or the
				// behaviour is destroyed.
				if (b is MonoBehaviour)
				{
					((MonoBehaviour)b).StopCoroutines();
				}
			}
		}

		/// <summary>Wakes or puts to sleep an object's components and its children's, as each now stands.</summary>
		internal static void Refresh(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
			{
				if (go.activeInHierarchy)
				{
					Wake(c);
				}
				else
				{
					Sleep(c);
				}
			}
			foreach (Transform child in go.transform.children.ToArray())
			{
				Refresh(child.gameObject);
			}
		}

		/// <summary>
		/// No OnDestroy message is sent here, unlike Unity, which calls OnDestroy on a behaviour as
		/// it is destroyed.
		/// </summary>
		private static void DestroyNow(Object obj)
		{
			if (!obj)
			{
				return;
			}
			GameObject go = obj as GameObject;
			if (go != null)
			{
				if (go.activeInHierarchy)
				{
					go.SetActive(false);
				}
				foreach (Transform child in go.transform.children.ToArray())
				{
					DestroyNow(child.gameObject);
				}
				foreach (Component c in go.components)
				{
					c.destroyed = true;
				}
				objects.Remove(go);
			}
			else if (obj is Component c)
			{
				Sleep(c);
				c.gameObject.components.Remove(c);
			}
			obj.destroyed = true;
		}

		internal static MethodInfo Method(Type type, string name)
		{
			string key = type.FullName + "." + name;
			MethodInfo found;
			if (!methods.TryGetValue(key, out found))
			{
				for (Type t = type; t != null && found == null; t = t.BaseType)
				{
					found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
				}
				methods[key] = found;
			}
			return found;
		}

		/// <summary>Calls a message by name, private ones too; an exception is logged, as the engine does.</summary>
		internal static bool Call(Component component, string name, object value)
		{
			MethodInfo method = Method(component.GetType(), name);
			if (method == null)
			{
				return false;
			}
			try
			{
				method.Invoke(component, method.GetParameters().Length == 1 ? new object[] { value } : null);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogError(e.InnerException);
			}
			return true;
		}
	}
}
