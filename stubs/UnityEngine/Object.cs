// Stand-in for the Unity engine's object model (UnityEngine.Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform): the hierarchy, components and the lifecycle calls that Unity makes.
// Not the Unity engine; only the members that the game's code calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string _name;
		internal bool destroyed;

		public virtual string name
		{
			get { return _name; }
			set { _name = value; }
		}

		public static implicit operator bool(Object o)
		{
			return !ReferenceEquals(o, null) && !o.destroyed;
		}

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = !a, bNull = !b;
			if (aNull || bNull)
				return aNull == bNull;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public override bool Equals(object other)
		{
			return other is Object o ? this == o : other == null && !this;
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		public override string ToString()
		{
			return name + " (" + GetType().Name + ")";
		}

		public static T Instantiate<T>(T original) where T : Object
		{
			return (T)Cloner.Clone(original, null);
		}

		public static T Instantiate<T>(T original, Transform parent) where T : Object
		{
			return (T)Cloner.Clone(original, parent);
		}

		internal static GameObject GameObjectOf(Object o)
		{
			return o as GameObject ?? ((Component)o).gameObject;
		}

		public static void Destroy(Object obj)
		{
			Destroy(obj, 0f);
		}

		public static void Destroy(Object obj, float t)
		{
			if (obj)
				EngineHost.QueueDestroy(obj, t);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			// The root of target's hierarchy is marked here, whatever object is passed; Unity only
			// accepts a root GameObject or a component on one and logs a warning otherwise.
			GameObjectOf(target).transform.root.gameObject.dontDestroyOnLoad = true;
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			return FindObjectsOfType<T>().FirstOrDefault();
		}

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			var list = new List<T>();
			foreach (var go in EngineHost.objects.ToList())
			{
				if (!go.activeInHierarchy || go.IsAsset)
					continue;
				if (go is T g)
					list.Add(g);
				list.AddRange(go.components.OfType<T>());
			}
			return list.ToArray();
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelfValue = true;
		internal bool dontDestroyOnLoad;
		internal bool isAsset;
		public string tag = "Untagged";
		public int layer;

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			var t = components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
			t.gameObject = this;
			this.components.Add(t);
			EngineHost.objects.Add(this);
			foreach (var type in components)
				if (type != typeof(RectTransform))
					AddComponent(type);
		}

		public Transform transform
		{
			get { return (Transform)components[0]; }
		}

		public GameObject gameObject
		{
			get { return this; }
		}

		public bool activeSelf
		{
			get { return activeSelfValue; }
		}

		public bool activeInHierarchy
		{
			get { return activeSelfValue && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		internal bool IsAsset
		{
			get { return transform.root.gameObject.isAsset; }
		}

		internal bool Live
		{
			get { return !destroyed && activeInHierarchy && !IsAsset && !EngineHost.loading; }
		}

		public void SetActive(bool value)
		{
			if (activeSelfValue == value)
				return;
			bool was = activeInHierarchy;
			activeSelfValue = value;
			if (was != activeInHierarchy)
				EngineHost.HierarchyActivationChanged(this, value);
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type type)
		{
			var c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			components.Add(c);
			if (Live)
				EngineHost.Activate(c);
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

		public T GetComponentInChildren<T>()
		{
			return GetComponentsInChildren<T>(false).FirstOrDefault();
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			var list = new List<T>();
			Collect(this, list, includeInactive);
			return list.ToArray();
		}

		static void Collect<T>(GameObject go, List<T> list, bool includeInactive)
		{
			if (!includeInactive && !go.activeInHierarchy)
				return;
			list.AddRange(go.components.OfType<T>());
			foreach (Transform child in go.transform)
				Collect(child.gameObject, list, includeInactive);
		}

		public T GetComponentInParent<T>()
		{
			// Parents are searched whether active or not; Unity's GetComponentInParent, without
			// includeInactive, returns only components on active objects.
			for (var t = transform; t != null; t = t.parent)
			{
				var c = t.gameObject.GetComponent<T>();
				if (c != null && !c.Equals(null))
					return c;
			}
			return default(T);
		}

		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			// options is ignored here, so a message with no receiver passes silently; Unity logs
			// an error for RequireReceiver when no component has the method.
			foreach (var b in components.OfType<MonoBehaviour>().ToList())
				EngineHost.CallMessage(b, methodName, value);
		}

		public static GameObject Find(string name)
		{
			var parts = name.TrimStart('/').Split('/');
			foreach (var go in EngineHost.objects.ToList())
			{
				if (go.name != parts[0] || !go.activeInHierarchy || go.IsAsset || (name.StartsWith("/") && go.transform.parent != null))
					continue;
				var t = parts.Length == 1 ? go.transform : go.transform.Find(string.Join("/", parts.Skip(1)));
				if (t != null && t.gameObject.activeInHierarchy)
					return t.gameObject;
			}
			return null;
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			// An unknown tag just matches nothing here; Unity throws a UnityException for a tag
			// that is not defined.
			return EngineHost.objects.Where(go => go.tag == tag && go.activeInHierarchy && !go.IsAsset).ToArray();
		}
	}

	public enum SendMessageOptions
	{
		RequireReceiver,
		DontRequireReceiver
	}

	public class Component : Object
	{
		internal GameObject go;

		public GameObject gameObject
		{
			get { return go; }
			internal set { go = value; }
		}

		public Transform transform
		{
			get { return go.transform; }
		}

		public override string name
		{
			get { return go.name; }
			set { go.name = value; }
		}

		public string tag
		{
			get { return go.tag; }
			set { go.tag = value; }
		}

		public T GetComponent<T>()
		{
			return go.GetComponent<T>();
		}

		public T[] GetComponents<T>()
		{
			return go.GetComponents<T>();
		}

		public T GetComponentInChildren<T>()
		{
			return go.GetComponentInChildren<T>();
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			return go.GetComponentsInChildren<T>(includeInactive);
		}

		public T GetComponentInParent<T>()
		{
			return go.GetComponentInParent<T>();
		}

		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			go.SendMessage(methodName, value, options);
		}
	}

	public class Behaviour : Component
	{
		bool _enabled = true;

		public bool enabled
		{
			get { return _enabled; }
			set
			{
				if (_enabled == value)
					return;
				_enabled = value;
				if (this is MonoBehaviour mb && go.Live && mb.awoken)
				{
					if (value)
						EngineHost.Call(mb, "OnEnable");
					else
						EngineHost.Call(mb, "OnDisable");
				}
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken;
		internal bool started;
		internal readonly List<Coroutine> coroutines = new List<Coroutine>();

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return StartCoroutine(routine, null);
		}

		public Coroutine StartCoroutine(string methodName)
		{
			var m = EngineHost.FindMethod(GetType(), methodName);
			return StartCoroutine((IEnumerator)m.Invoke(this, null), methodName);
		}

		Coroutine StartCoroutine(IEnumerator routine, string methodName)
		{
			// The coroutine starts even on an inactive object here; Unity refuses and logs an
			// error when the GameObject is inactive.
			var c = new Coroutine(this, routine, methodName);
			coroutines.Add(c);
			c.Step();
			return c;
		}

		public void StopCoroutine(IEnumerator routine)
		{
			foreach (var c in coroutines.Where(c => c.root == routine).ToList())
				c.Stop();
		}

		public void StopCoroutine(Coroutine routine)
		{
			if (routine != null)
				routine.Stop();
		}

		public void StopCoroutine(string methodName)
		{
			foreach (var c in coroutines.Where(c => c.methodName == methodName).ToList())
				c.Stop();
		}

		public void StopAllCoroutines()
		{
			foreach (var c in coroutines.ToList())
				c.Stop();
		}

		public void Invoke(string methodName, float time)
		{
			EngineHost.invokes.Add(new EngineHost.Invocation { target = this, method = methodName, time = Time.time + time });
		}
	}

	public class Transform : Component, IEnumerable
	{
		Transform _parent;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Vector3 localEulerAngles;

		public Transform parent
		{
			get { return _parent; }
			set { SetParent(value, true); }
		}

		public void SetParent(Transform value, bool worldPositionStays = true)
		{
			var world = position;
			bool was = go.activeInHierarchy;
			if (_parent != null)
				_parent.children.Remove(this);
			_parent = value;
			if (_parent != null)
				_parent.children.Add(this);
			if (worldPositionStays)
				position = world;
			if (was != go.activeInHierarchy)
				EngineHost.HierarchyActivationChanged(go, !was);
		}

		public Transform root
		{
			get { return _parent == null ? this : _parent.root; }
		}

		public Vector3 position
		{
			// Only the parents' offsets are summed here; Unity also applies each parent's rotation
			// and scale to the world position.
			get { return _parent == null ? localPosition : _parent.position + localPosition; }
			set { localPosition = _parent == null ? value : value - _parent.position; }
		}

		public Vector3 eulerAngles
		{
			// Local angles are returned as world angles here; Unity's eulerAngles combines the
			// parents' rotations.
			get { return localEulerAngles; }
			set { localEulerAngles = value; }
		}

		public int childCount
		{
			get { return children.Count; }
		}

		public Transform GetChild(int index)
		{
			return children[index];
		}

		public Transform Find(string path)
		{
			var t = this;
			foreach (var part in path.Split('/'))
			{
				t = t.children.FirstOrDefault(c => c.name == part);
				if (t == null)
					return null;
			}
			return t;
		}

		public IEnumerator GetEnumerator()
		{
			return children.ToList().GetEnumerator();
		}
	}

	public class RectTransform : Transform
	{
	}
}
