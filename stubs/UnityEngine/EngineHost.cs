// Stand-in for the Unity player loop: the scene list, scene loading, the lifecycle calls
// (Awake, OnEnable, Start, Update, LateUpdate, OnDisable, OnDestroy), Invoke, Destroy and the frame
// loop that a host program drives with Frame(dt). Unity has no such public class; the host in
// example/ plays Unity's part through it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class EngineHost
	{
		internal class Invocation
		{
			public MonoBehaviour target;
			public string method;
			public float time;
		}

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		static readonly List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
		static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
		static readonly Dictionary<Type, Dictionary<string, MethodInfo>> methodCache = new Dictionary<Type, Dictionary<string, MethodInfo>>();
		internal static bool loading;
		internal static int pendingLevel = -1;
		internal static AsyncOperation pendingAsync;

		public static bool quitRequested { get; internal set; }

		/// <summary>Registers a scene under the next build index; build creates its objects.</summary>
		public static void AddScene(string name, Action build)
		{
			scenes.Add(new KeyValuePair<string, Action>(name, build));
		}

		internal static int SceneIndex(string name)
		{
			int index = scenes.FindIndex(s => s.Key == name);
			if (index < 0)
				throw new ArgumentException("Scene '" + name + "' is not registered");
			return index;
		}

		internal static string SceneName(int index)
		{
			return scenes[index].Key;
		}

		/// <summary>Creates a prefab: an object outside every scene that only Instantiate brings to life.</summary>
		public static GameObject CreatePrefab(string name)
		{
			var go = new GameObject(name);
			go.isAsset = true;
			return go;
		}

		/// <summary>Destroys the current scene's objects (not those kept by DontDestroyOnLoad) and builds the scene.</summary>
		public static void LoadScene(int index)
		{
			pendingLevel = -1;
			foreach (var go in objects.Where(g => g.transform.parent == null && !g.dontDestroyOnLoad && !g.isAsset).ToList())
				DestroyNow(go);
			invokes.RemoveAll(i => !i.target);
			Application.loadedLevel = index;
			Application.loadedLevelName = scenes[index].Key;
			loading = true;
			var before = new HashSet<GameObject>(objects);
			try
			{
				scenes[index].Value();
			}
			finally
			{
				loading = false;
			}
			foreach (var go in objects.Where(g => !before.Contains(g) && g.transform.parent == null).ToList())
				if (go.Live)
					ActivateTree(go);
		}

		/// <summary>Runs one frame of dt seconds.</summary>
		public static void Frame(float dt)
		{
			// Time.deltaTime takes dt as given, however large; Unity caps it at
			// Time.maximumDeltaTime.
			Time.deltaTime = dt;
			Time.timeAsDouble += dt;
			if (pendingAsync != null && pendingAsync.allowSceneActivation)
			{
				var op = pendingAsync;
				pendingAsync = null;
				LoadScene(op.level);
				op.progress = 1f;
				op.isDone = true;
			}
			if (pendingLevel >= 0)
				LoadScene(pendingLevel);

			var live = Behaviours();
			foreach (var b in live)
				if (!b.started && b.awoken && b.enabled && b.go.Live)
				{
					b.started = true;
					Call(b, "Start");
				}
			foreach (var b in live)
				if (b.started && b.enabled && b.go.Live)
					Call(b, "Update");
			foreach (var inv in invokes.Where(i => i.time <= Time.time).ToList())
			{
				invokes.Remove(inv);
				if (inv.target)
					Call(inv.target, inv.method);
			}
			foreach (var b in Behaviours())
				foreach (var c in b.coroutines.ToList())
					if (b.go.Live)
						c.Tick();
			foreach (var animator in Object.FindObjectsOfType<Animator>())
				if (animator.enabled)
					animator.SendEvents();
			// Trigger overlaps are checked once per frame here, after Update, Invoke and coroutine
			// steps and before LateUpdate; Unity runs its physics step and the OnTriggerEnter2D
			// callbacks on the fixed timestep, before Update.
			Physics2D.Step();
			foreach (var b in Behaviours())
				if (b.started && b.enabled && b.go.Live)
					Call(b, "LateUpdate");
			foreach (var d in destroyQueue.Where(d => d.Value <= Time.time).ToList())
			{
				destroyQueue.Remove(d);
				DestroyNow(d.Key);
			}
		}

		/// <summary>Runs frames of dt seconds for the given time.</summary>
		public static void Run(float seconds, float dt = 1f / 30f)
		{
			for (float t = 0; t < seconds - 1e-4f; t += dt)
				Frame(dt);
		}

		static List<MonoBehaviour> Behaviours()
		{
			return objects.Where(g => !g.isAsset).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
		}

		internal static void QueueDestroy(Object obj, float t)
		{
			destroyQueue.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
		}

		static void DestroyNow(Object obj)
		{
			if (!obj)
				return;
			if (obj is GameObject go)
			{
				foreach (Transform child in go.transform)
					DestroyNow(child.gameObject);
				foreach (var c in go.components.ToList())
					DestroyComponent(c);
				go.transform.SetParent(null, false);
				go.destroyed = true;
				objects.Remove(go);
			}
			else if (obj is Component c && !(c is Transform))
			{
				DestroyComponent(c);
				c.go.components.Remove(c);
			}
			else
				obj.destroyed = true;
		}

		static void DestroyComponent(Component c)
		{
			if (c is MonoBehaviour b)
			{
				if (b.awoken && b.enabled && b.go.Live)
					Call(b, "OnDisable");
				b.coroutines.Clear();
				if (b.awoken)
					Call(b, "OnDestroy");
			}
			c.destroyed = true;
		}

		internal static void ActivateTree(GameObject go)
		{
			foreach (var c in go.components.ToList())
				Activate(c);
			foreach (Transform child in go.transform)
				if (child.gameObject.activeSelf)
					ActivateTree(child.gameObject);
		}

		internal static void Activate(Component c)
		{
			var b = c as MonoBehaviour;
			if (b == null || !b.go.Live || b.destroyed)
				return;
			if (!b.awoken)
			{
				b.awoken = true;
				Call(b, "Awake");
			}
			if (b.enabled && b.go.Live && !b.destroyed)
				Call(b, "OnEnable");
		}

		static void DeactivateTree(GameObject go)
		{
			foreach (Transform child in go.transform)
				if (child.gameObject.activeSelf)
					DeactivateTree(child.gameObject);
			foreach (var b in go.components.OfType<MonoBehaviour>().ToList())
			{
				b.coroutines.Clear();
				if (b.awoken && b.enabled)
					Call(b, "OnDisable");
			}
		}

		internal static void HierarchyActivationChanged(GameObject go, bool active)
		{
			if (go.IsAsset || loading || go.destroyed)
				return;
			if (active)
				ActivateTree(go);
			else
				DeactivateTree(go);
		}

		internal static MethodInfo FindMethod(Type type, string name)
		{
			Dictionary<string, MethodInfo> cache;
			if (!methodCache.TryGetValue(type, out cache))
				methodCache[type] = cache = new Dictionary<string, MethodInfo>();
			MethodInfo found;
			if (!cache.TryGetValue(name, out found))
			{
				for (var t = type; t != null && found == null; t = t.BaseType)
					found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.Where(m => m.Name == name && m.GetParameters().Length <= 1).OrderBy(m => m.GetParameters().Length).FirstOrDefault();
				cache[name] = found;
			}
			return found;
		}

		internal static void Call(MonoBehaviour b, string name)
		{
			var m = FindMethod(b.GetType(), name);
			if (m == null || m.GetParameters().Length != 0)
				return;
			var result = Invoke(m, b, null);
			if (result is System.Collections.IEnumerator routine)
				b.StartCoroutine(routine);
		}

		internal static void CallMessage(MonoBehaviour b, string name, object value)
		{
			var m = FindMethod(b.GetType(), name);
			if (m == null)
				return;
			var result = Invoke(m, b, m.GetParameters().Length == 0 ? null : new[] { value });
			if (result is System.Collections.IEnumerator routine)
				b.StartCoroutine(routine);
		}

		static object Invoke(MethodInfo m, object target, object[] args)
		{
			try
			{
				return m.Invoke(target, args);
			}
			catch (TargetInvocationException e)
			{
				// As Unity does: the exception is logged and the frame goes on.
				Debug.LogError(e.InnerException);
				return null;
			}
		}
	}
}
