// Stand-in for the Unity engine's object model: Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform and RectTransform, with Unity's messages (Awake, OnEnable, Start,
// FixedUpdate, Update, OnDisable) found by name and run on a frame clock (see Host). Not Unity: a
// plain stand-in that keeps objects and stores what is set; it draws and simulates nothing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string _name = "";
		internal bool destroyed;

		public virtual string name { get => _name; set => _name = value; }

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = ReferenceEquals(a, null) || a.destroyed;
			bool bNull = ReferenceEquals(b, null) || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) => !(a == b);

		public static implicit operator bool(Object o) => !ReferenceEquals(o, null) && !o.destroyed;

		public override bool Equals(object other) => other is Object o ? this == o : other == null && destroyed;

		public override int GetHashCode() => base.GetHashCode();

		public override string ToString() => name;

		public static Object Instantiate(Object original) => Engine.Instantiate(original, null, null);

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) =>
			Engine.Instantiate(original, position, rotation);

		/// <summary>
		/// Destroy takes effect at once in this stub, so the object reads as null straight after
		/// the call, whereas Unity destroys at the end of the frame.
		/// </summary>
		public static void Destroy(Object obj) => Engine.Destroy(obj);

		public static void Destroy(Object obj, float t) => Engine.DestroyLater(obj, t);

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			// This stub keeps the root of a child object, whereas Unity applies DontDestroyOnLoad
			// only to root objects and warns for a child.
			if (go) go.transform.root.gameObject.kept = true;
		}

		public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));

		public static Object FindObjectOfType(Type type) =>
			Engine.ActiveComponents().FirstOrDefault(c => type.IsInstanceOfType(c));
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool active = true;
		internal bool kept;
		internal bool prefab;

		public string tag { get; set; } = "Untagged";
		public Transform transform { get; private set; }

		public GameObject() : this("New Game Object") { }

		public GameObject(string name) : this(name, Type.EmptyTypes) { }

		/// <summary>Pass typeof(RectTransform) for a UI object: its transform is then a RectTransform.</summary>
		public GameObject(string name, params Type[] components)
		{
			Init(name, components.Contains(typeof(RectTransform)));
			foreach (Type type in components)
			{
				if (!typeof(Transform).IsAssignableFrom(type)) AddComponent(type);
			}
		}

		GameObject(string name, bool rect) => Init(name, rect);

		void Init(string name, bool rect)
		{
			this.name = name;
			transform = rect ? new RectTransform() : new Transform();
			transform.gameObject = this;
			components.Add(transform);
			Engine.objects.Add(this);
		}

		internal static GameObject Raw(string name, bool rect) => new GameObject(name, rect);

		public bool activeSelf => active;

		public bool activeInHierarchy =>
			active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value)
		{
			if (active == value) return;
			bool was = activeInHierarchy;
			active = value;
			if (Engine.loading || !Engine.IsLive(this)) return;
			if (!was && activeInHierarchy) Engine.Activate(this);
			else if (was && !activeInHierarchy) Engine.Deactivate(this);
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			if (!Engine.loading && Engine.IsLive(this) && activeInHierarchy) Engine.ActivateSelf(this);
			return c;
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		public T[] GetComponents<T>() => components.OfType<T>().ToArray();

		/// <summary>
		/// Matches the whole name only, unlike Unity, which also accepts a path with slashes.
		/// </summary>
		public static GameObject Find(string name) =>
			Engine.objects.FirstOrDefault(o => o.name == name && Engine.IsLive(o) && o.activeInHierarchy);

		/// <summary>
		/// An undefined tag gives null here, whereas Unity throws for a tag that is not defined.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag) =>
			Engine.objects.FirstOrDefault(o => o.tag == tag && Engine.IsLive(o) && o.activeInHierarchy);

		/// <summary>Calls the method on every MonoBehaviour of this object that has it.</summary>
		public void SendMessage(string methodName, object value = null)
		{
			bool received = false;
			foreach (MonoBehaviour mb in GetComponents<MonoBehaviour>())
			{
				MethodInfo method = Engine.FindMethod(mb.GetType(), methodName, value != null);
				if (method == null || mb.destroyed) continue;
				received = true;
				Engine.Call(mb, method, method.GetParameters().Length == 1 ? new[] { value } : null);
			}
			if (!received) Debug.LogError("SendMessage " + methodName + " has no receiver on " + name);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;

		public override string name { get => gameObject.name; set => gameObject.name = value; }

		public T GetComponent<T>() => gameObject.GetComponent<T>();

		public T[] GetComponents<T>() => gameObject.GetComponents<T>();

		/// <summary>A shallow copy for Instantiate; stand-ins with state of their own override it.</summary>
		internal virtual Component CloneFor(GameObject owner)
		{
			Component copy = (Component)MemberwiseClone();
			copy.gameObject = owner;
			return copy;
		}
	}

	public class Behaviour : Component
	{
		bool _enabled = true;

		public bool enabled
		{
			get => _enabled;
			set
			{
				if (_enabled == value) return;
				_enabled = value;
				if (this is MonoBehaviour mb && !Engine.loading && Engine.IsLive(gameObject) && gameObject.activeInHierarchy)
				{
					if (value) Engine.ActivateSelf(gameObject);
					else Engine.DisableOne(mb);
				}
			}
		}
	}

	public class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal int frame;
		internal double until;
	}

	public sealed class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds) => this.seconds = seconds;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, enabledNow, started;

		internal override Component CloneFor(GameObject owner)
		{
			MonoBehaviour copy = (MonoBehaviour)base.CloneFor(owner);
			copy.awoken = copy.enabledNow = copy.started = false;
			return copy;
		}

		public void Invoke(string methodName, float time) =>
			Engine.invokes.Add(new Engine.Pending { owner = this, method = methodName, due = Time.now + time });

		/// <summary>Runs to the first yield at once; null waits a frame, WaitForSeconds its time.</summary>
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine co = new Coroutine { owner = this, routine = routine };
			if (Engine.Step(co)) Engine.coroutines.Add(co);
			return co;
		}

		public static void print(object message) => Debug.Log(message);
	}

	public class Transform : Component, IEnumerable
	{
		Transform _parent;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition { get; set; }
		public Quaternion rotation { get; set; } = Quaternion.identity;
		public Vector3 localScale { get; set; } = Vector3.one;

		public Vector3 position
		{
			// World position is the parent's position plus the local position, ignoring the
			// parent's rotation and scale, unlike Unity.
			get => _parent == null ? localPosition : _parent.position + localPosition;
			set => localPosition = _parent == null ? value : value - _parent.position;
		}

		public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
		/// <summary>
		/// Local Euler angles equal the world angles here, unlike Unity, which measures them
		/// against the parent.
		/// </summary>
		public Vector3 localEulerAngles { get => eulerAngles; set => eulerAngles = value; }

		public Vector3 forward => rotation * Vector3.forward;
		public Vector3 up => rotation * Vector3.up;

		public Vector3 TransformDirection(Vector3 direction) => rotation * direction;

		/// <summary>Setting the parent keeps the world position.</summary>
		public Transform parent
		{
			get => _parent;
			set
			{
				Vector3 world = position;
				_parent?.children.Remove(this);
				_parent = value;
				value?.children.Add(this);
				position = world;
			}
		}

		internal Transform root => _parent == null ? this : _parent.root;

		public int childCount => children.Count;

		public Transform GetChild(int index) => children[index];

		public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
	}

	public class RectTransform : Transform
	{
		public Vector2 anchoredPosition
		{
			// Anchored position is just the local x and y, with no anchors or pivot as in Unity.
			get => new Vector2(localPosition.x, localPosition.y);
			set => localPosition = new Vector3(value.x, value.y, localPosition.z);
		}

		public Vector3 anchoredPosition3D { get => localPosition; set => localPosition = value; }
	}

	/// <summary>The engine's bookkeeping behind the public classes; only Host drives it.</summary>
	internal static class Engine
	{
		internal class Pending
		{
			public MonoBehaviour owner;
			public Object target;
			public string method;
			public double due;
		}

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Pending> invokes = new List<Pending>();
		internal static readonly List<Pending> destroys = new List<Pending>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly Dictionary<(Type, string, bool), MethodInfo> methods = new Dictionary<(Type, string, bool), MethodInfo>();
		internal static bool loading;

		const BindingFlags AnyInstance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		internal static bool IsLive(GameObject go) => go && !go.transform.root.gameObject.prefab;

		/// <summary>A message method by name, private included; with an argument, one parameter is allowed.</summary>
		internal static MethodInfo FindMethod(Type type, string name, bool withArgument)
		{
			if (methods.TryGetValue((type, name, withArgument), out MethodInfo found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
			{
				found = t.GetMethods(AnyInstance | BindingFlags.DeclaredOnly)
					.Where(m => m.Name == name && m.GetParameters().Length <= (withArgument ? 1 : 0))
					.OrderByDescending(m => m.GetParameters().Length).FirstOrDefault();
			}
			return methods[(type, name, withArgument)] = found;
		}

		internal static void Call(MonoBehaviour mb, MethodInfo method, object[] args = null) =>
			method.Invoke(mb, BindingFlags.DoNotWrapExceptions, null, args, null);

		internal static void Send(MonoBehaviour mb, string message)
		{
			MethodInfo method = FindMethod(mb.GetType(), message, false);
			if (method != null) Call(mb, method);
		}

		static IEnumerable<MonoBehaviour> Behaviours(GameObject go) => go.components.OfType<MonoBehaviour>().ToList();

		/// <summary>Awake (once) then OnEnable for each behaviour of one active object.</summary>
		internal static void ActivateSelf(GameObject go)
		{
			foreach (MonoBehaviour mb in Behaviours(go))
			{
				if (!mb.awoken && !mb.destroyed)
				{
					mb.awoken = true;
					Send(mb, "Awake");
				}
				if (mb.enabled && !mb.enabledNow && !mb.destroyed && go.activeInHierarchy)
				{
					mb.enabledNow = true;
					Send(mb, "OnEnable");
				}
			}
		}

		internal static void Activate(GameObject go)
		{
			ActivateSelf(go);
			foreach (Transform child in go.transform.children.ToList())
			{
				if (child.gameObject.activeInHierarchy) Activate(child.gameObject);
			}
		}

		internal static void DisableOne(MonoBehaviour mb)
		{
			if (!mb.enabledNow) return;
			mb.enabledNow = false;
			Send(mb, "OnDisable");
		}

		internal static void Deactivate(GameObject go)
		{
			foreach (MonoBehaviour mb in Behaviours(go)) DisableOne(mb);
			foreach (Transform child in go.transform.children.ToList())
			{
				if (child.gameObject.activeSelf) Deactivate(child.gameObject);
			}
		}

		internal static void Destroy(Object obj)
		{
			if (!obj) return;
			if (obj is GameObject go)
			{
				if (!loading && IsLive(go) && go.activeInHierarchy) Deactivate(go);
				go.transform.parent = null;
				MarkDestroyed(go);
			}
			else if (obj is Component c)
			{
				if (c is MonoBehaviour mb) DisableOne(mb);
				c.destroyed = true;
				c.gameObject.components.Remove(c);
			}
			else obj.destroyed = true;
		}

		static void MarkDestroyed(GameObject go)
		{
			go.destroyed = true;
			foreach (Component c in go.components) c.destroyed = true;
			foreach (Transform child in go.transform.children) MarkDestroyed(child.gameObject);
			objects.Remove(go);
		}

		internal static void DestroyLater(Object obj, float t) =>
			destroys.Add(new Pending { target = obj, due = Time.now + t });

		internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
		{
			// Only a GameObject can be cloned here, and a component throws on this cast. Unity
			// instead clones the component's object and returns the copy of that component.
			GameObject clone = Clone((GameObject)original);
			clone.name = original.name + "(Clone)";
			if (position.HasValue) clone.transform.position = position.Value;
			if (rotation.HasValue) clone.transform.rotation = rotation.Value;
			if (!loading && clone.activeInHierarchy) Activate(clone);
			return clone;
		}

		static GameObject Clone(GameObject source)
		{
			GameObject go = GameObject.Raw(source.name, source.transform is RectTransform);
			go.tag = source.tag;
			go.active = source.active;
			go.transform.localPosition = source.transform.localPosition;
			go.transform.rotation = source.transform.rotation;
			go.transform.localScale = source.transform.localScale;
			foreach (Component c in source.components.Where(c => !(c is Transform)))
			{
				// Components are shallow copies, so fields that point at objects inside the
				// original still point there. Unity repoints such references to the copy's own
				// objects.
				go.components.Add(c.CloneFor(go));
			}
			foreach (Transform child in source.transform.children.ToList())
			{
				GameObject childClone = Clone(child.gameObject);
				childClone.transform.parent = go.transform;
				childClone.transform.localPosition = child.localPosition;
			}
			return go;
		}

		internal static IEnumerable<Component> ActiveComponents() =>
			objects.ToList().Where(o => IsLive(o) && o.activeInHierarchy).SelectMany(o => o.components.ToList())
				.Where(c => !c.destroyed && !(c is Behaviour b && !b.enabled));

		/// <summary>Runs a coroutine to its next yield; false once it has finished.</summary>
		internal static bool Step(Coroutine co)
		{
			if (!co.routine.MoveNext()) return false;
			co.frame = Time.frameCount;
			co.until = co.routine.Current is WaitForSeconds wait ? Time.now + wait.seconds : 0;
			return true;
		}
	}
}
