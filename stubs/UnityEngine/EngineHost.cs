// Stand-in for the Unity player loop, scenes and prefabs. Unity itself is not rebuilt: this is
// the plain part of it that the game's scripts need, and the hooks that the host program (the
// example, which builds the scenes in code as their scene files would hold them) uses to register
// scenes and resources, run frames and press the pointer.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class EngineHost
	{
		public const float FixedStep = 0.02f;

		class Invocation
		{
			public MonoBehaviour owner;
			public string method;
			public float due, repeat;
		}

		class SceneEntry
		{
			public string name;
			public Action build;
		}

		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<Invocation> invokes = new List<Invocation>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
		static readonly List<SceneEntry> scenes = new List<SceneEntry>();
		static readonly Dictionary<string, Func<Object>> resourceMakers = new Dictionary<string, Func<Object>>();
		static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
		static readonly List<GameObject> built = new List<GameObject>();
		static int building;
		static int pendingScene = -1;
		static AsyncOperation pendingOperation;

		/// <summary>What the last OnGUI pass drew, one line an item.</summary>
		public static readonly List<string> Drawn = new List<string>();
		public static IEnumerable<GameObject> Objects { get { return objects.Where(o => !o.destroyed).ToList(); } }
		public static string SceneName { get; private set; }
		public static int SceneIndex { get; private set; }
		internal static float Time { get; private set; }
		public static int SceneLoads { get; private set; }

		// ---- Host hooks

		public static void RegisterScene(string name, Action build) { scenes.Add(new SceneEntry { name = name, build = build }); }

		/// <summary>Registers what Resources.Load returns for a path; made on first load and kept out of the scene.</summary>
		public static void RegisterResource(string path, Func<Object> make) { resourceMakers[path] = make; }

		/// <summary>Ends everything: every object (kept ones too), timers, scenes and resources.</summary>
		public static void Reset()
		{
			foreach (GameObject go in objects.Where(o => o.transform.parent == null).ToList())
				DestroyNow(go);
			objects.Clear();
			invokes.Clear();
			coroutines.Clear();
			destroys.Clear();
			scenes.Clear();
			resourceMakers.Clear();
			resources.Clear();
			Physics2D.Clear();
			Drawn.Clear();
			pendingScene = -1;
			pendingOperation = null;
			Time = 0;
			UnityEngine.Time.timeScale = 1;
			Input.Clear();
		}

		public static void PointerDown() { Input.Press(true); }
		public static void PointerUp() { Input.Press(false); }

		/// <summary>Builds scene 0 at once, as the player starts the build's first scene.</summary>
		public static void Start()
		{
			SwitchScene(0);
			ProcessDestroys(true);
		}

		public static void Run(float seconds)
		{
			for (int i = 0; i < Math.Max(1, (int)Math.Round(seconds / FixedStep)); i++)
				Frame();
		}

		public static void Frame()
		{
			Input.BeginFrame();
			float dt = FixedStep * UnityEngine.Time.timeScale;
			UnityEngine.Time.deltaTime = dt;
			Time += dt;
			StartNewComponents();
			if (UnityEngine.Time.timeScale > 0)
			{
				// FixedUpdate runs exactly once per frame here, with a time-scaled step. Unity
				// runs it zero or more times per frame to keep pace with scaled time.
				Call("FixedUpdate");
				Physics2D.Step(dt);
			}
			StartNewComponents();
			// LateUpdate is never called in this stub. Unity calls it on every enabled script
			// after Update each frame.
			Call("Update");
			RunInvokes();
			RunCoroutines();
			Drawn.Clear();
			// OnGUI is called once per frame here. Unity calls it once per GUI event, so at least
			// twice per frame, for layout and for repaint.
			Call("OnGUI");
			ProcessDestroys(false);
			if (pendingOperation != null && !pendingOperation.isDone)
			{
				pendingOperation.progress = Math.Min(0.9f, pendingOperation.progress + 0.3f);
				if (pendingOperation.progress >= 0.9f)
					pendingScene = pendingOperation.scene;
			}
			if (pendingScene >= 0)
			{
				int index = pendingScene;
				AsyncOperation op = pendingOperation;
				pendingScene = -1;
				pendingOperation = null;
				SwitchScene(index);
				if (op != null)
				{
					op.progress = 1f;
					op.isDone = true;
				}
				ProcessDestroys(true);
			}
		}

		// ---- Scenes and resources

		internal static int SceneIndexOf(string name)
		{
			int index = scenes.FindIndex(s => s.name == name);
			// A name that is not in the build throws here. Unity logs an error and loads nothing.
			if (index < 0)
				throw new ArgumentException("Scene '" + name + "' is not in the build");
			return index;
		}

		internal static void LoadScene(int index) { pendingScene = index; pendingOperation = null; }

		internal static AsyncOperation LoadSceneAsync(int index)
		{
			pendingOperation = new AsyncOperation { scene = index };
			return pendingOperation;
		}

		static void SwitchScene(int index)
		{
			foreach (GameObject go in objects.Where(o => o.transform.parent == null && !o.keepOnLoad).ToList())
				DestroyNow(go);
			objects.RemoveAll(o => o.destroyed);
			SceneIndex = index;
			SceneName = scenes[index].name;
			SceneLoads++;
			Build(scenes[index].build);
		}

		/// <summary>Runs code that creates objects as a scene file holds them: fields set before Awake.</summary>
		static void Build(Action build)
		{
			building++;
			try
			{
				build();
			}
			finally
			{
				building--;
			}
			if (building == 0)
			{
				List<GameObject> made = built.ToList();
				built.Clear();
				foreach (GameObject go in made)
					if (go.transform.parent == null && go.activeInHierarchy)
						Activate(go);
			}
		}

		internal static Object LoadResource(string path)
		{
			Object asset;
			if (resources.TryGetValue(path, out asset))
				return asset;
			Func<Object> make;
			if (!resourceMakers.TryGetValue(path, out make))
				return null;
			building++;
			asset = make();
			building--;
			if (asset is GameObject go)
			{
				MarkAsset(go);
				built.RemoveAll(o => o.isAsset);
			}
			resources[path] = asset;
			return asset;
		}

		static void MarkAsset(GameObject go)
		{
			go.isAsset = true;
			objects.Remove(go);
			foreach (Transform child in go.transform.children)
				MarkAsset(child.gameObject);
		}

		// ---- Objects and lifecycle

		internal static void Register(GameObject go)
		{
			objects.Add(go);
			if (building > 0)
				built.Add(go);
		}

		internal static void ComponentAdded(Component c)
		{
			if (building == 0 && c.gameObject.activeInHierarchy && c is Behaviour b)
				Enable(b);
		}

		internal static void Activate(GameObject go)
		{
			if (building > 0 || !go.activeInHierarchy)
				return;
			// Only enabled behaviours get Awake here. Unity also calls Awake on a disabled script
			// once its object is active.
			foreach (Component c in go.components.ToArray())
				if (c is Behaviour b && b.enabled && go.activeInHierarchy)
					Enable(b);
			foreach (Transform child in go.transform.children.ToArray())
				if (child.gameObject.activeSelf)
					Activate(child.gameObject);
		}

		internal static void Deactivate(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
				if (c is Behaviour b)
					Disable(b);
			coroutines.RemoveAll(r => r.owner.gameObject == go);
			foreach (Transform child in go.transform.children.ToArray())
				Deactivate(child.gameObject);
		}

		internal static void Enable(Behaviour b)
		{
			if (!b.awoken)
			{
				b.awoken = true;
				CallOn(b, "Awake");
				if (!b.enabled || !b.gameObject.activeInHierarchy)
					return;
			}
			if (!b.enableCalled)
			{
				b.enableCalled = true;
				CallOn(b, "OnEnable");
			}
		}

		internal static void Disable(Behaviour b)
		{
			if (b.enableCalled)
			{
				b.enableCalled = false;
				CallOn(b, "OnDisable");
			}
		}

		internal static void ScheduleDestroy(Object obj, float delay)
		{
			if (obj == null)
				return;
			if (obj is GameObject go && delay <= 0)
				go.pendingDestroy = true;
			destroys.Add(new KeyValuePair<Object, float>(obj, Time + delay));
		}

		static void ProcessDestroys(bool onlyImmediate)
		{
			foreach (KeyValuePair<Object, float> d in destroys.ToList())
			{
				if (d.Value > Time || (onlyImmediate && !(d.Key is GameObject g && g.pendingDestroy)))
					continue;
				destroys.Remove(d);
				DestroyNow(d.Key);
			}
			objects.RemoveAll(o => o.destroyed);
		}

		static void DestroyNow(Object obj)
		{
			if (obj.destroyed)
				return;
			if (obj is Component c)
			{
				if (c is Behaviour b && c.gameObject.activeInHierarchy)
					Disable(b);
				if (c.awoken)
					CallOn(c, "OnDestroy");
				c.destroyed = true;
				c.gameObject.components.Remove(c);
				invokes.RemoveAll(i => i.owner == (object)c);
				coroutines.RemoveAll(r => r.owner == (object)c);
				return;
			}
			GameObject go = (GameObject)obj;
			if (go.activeInHierarchy)
				Deactivate(go);
			foreach (Transform child in go.transform.children.ToArray())
				DestroyNow(child.gameObject);
			foreach (Component comp in go.components.ToArray())
			{
				if (comp.awoken)
					CallOn(comp, "OnDestroy");
				comp.destroyed = true;
			}
			go.destroyed = true;
			invokes.RemoveAll(i => i.owner.gameObject == (object)go);
			coroutines.RemoveAll(r => r.owner.gameObject == (object)go);
			if (go.transform.parent != null && !go.transform.parent.destroyed)
				go.transform.parent.children.Remove(go.transform);
		}

		static void StartNewComponents()
		{
			for (int pass = 0; pass < 10; pass++)
			{
				List<Behaviour> waiting = Live().Where(b => b.awoken && !b.started && b.enabled).ToList();
				if (waiting.Count == 0)
					return;
				foreach (Behaviour b in waiting)
				{
					if (b.started || b.destroyed || !b.gameObject.activeInHierarchy)
						continue;
					b.started = true;
					CallOn(b, "Start");
				}
			}
		}

		static IEnumerable<Behaviour> Live()
		{
			foreach (GameObject go in objects.ToList())
				if (go.activeInHierarchy && !go.pendingDestroy)
					foreach (Component c in go.components.ToArray())
						if (c is Behaviour b)
							yield return b;
		}

		static void Call(string method)
		{
			foreach (Behaviour b in Live().ToList())
				if (b.started && b.enabled && !b.destroyed && b.gameObject.activeInHierarchy)
					CallOn(b, method);
		}

		static readonly Dictionary<string, MethodInfo> methodCache = new Dictionary<string, MethodInfo>();

		internal static MethodInfo FindMethod(Type type, string name)
		{
			string key = type.FullName + ":" + name;
			MethodInfo found;
			if (methodCache.TryGetValue(key, out found))
				return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
				found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(m => m.Name == name && m.GetParameters().Length == 0);
			methodCache[key] = found;
			return found;
		}

		static void CallOn(Component c, string method)
		{
			MethodInfo m = FindMethod(c.GetType(), method);
			if (m == null)
				return;
			try
			{
				// A Start or other message that returns IEnumerator is invoked here and its
				// enumerator dropped. Unity runs such a method as a coroutine.
				m.Invoke(c, null);
			}
			catch (TargetInvocationException e)
			{
				// As in Unity, an exception in one script is logged and the frame goes on.
				Debug.Log("Exception in " + c.GetType().Name + "." + method + ": " + e.InnerException);
			}
		}

		// ---- Invoke and coroutines

		internal static void AddInvoke(MonoBehaviour owner, string method, float time, float repeat)
		{
			invokes.Add(new Invocation { owner = owner, method = method, due = Time + time, repeat = repeat });
		}

		internal static void CancelInvokes(MonoBehaviour owner, string method)
		{
			invokes.RemoveAll(i => i.owner == (object)owner && (method == null || i.method == method));
		}

		static void RunInvokes()
		{
			foreach (Invocation i in invokes.Where(i => i.due <= Time + 1e-4f).OrderBy(i => i.due).ToList())
			{
				if (!invokes.Contains(i))
					continue;
				if (i.repeat > 0)
					i.due += i.repeat;
				else
					invokes.Remove(i);
				if (!i.owner.destroyed)
					CallOn(i.owner, i.method);
			}
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
		{
			if (routine == null || !owner.gameObject.activeInHierarchy)
				return null;
			Coroutine co = new Coroutine { owner = owner, methodName = name };
			co.stack.Push(routine);
			coroutines.Add(co);
			Advance(co);
			return co;
		}

		internal static void StopCoroutines(MonoBehaviour owner, string name)
		{
			foreach (Coroutine co in coroutines.Where(r => r.owner == (object)owner && (name == null || r.methodName == name)))
				co.done = true;
			coroutines.RemoveAll(r => r.done);
		}

		static void RunCoroutines()
		{
			foreach (Coroutine co in coroutines.ToList())
			{
				if (co.done || !Ready(co.waitFor))
					continue;
				Advance(co);
			}
			coroutines.RemoveAll(r => r.done);
		}

		static bool Ready(object wait)
		{
			if (wait is float due)
				return Time + 1e-4f >= due;
			if (wait is AsyncOperation op)
				return op.isDone;
			return true;
		}

		static void Advance(Coroutine co)
		{
			while (co.stack.Count > 0)
			{
				IEnumerator top = co.stack.Peek();
				bool more;
				try
				{
					more = top.MoveNext();
				}
				catch (Exception e)
				{
					Debug.Log("Exception in coroutine of " + co.owner.GetType().Name + ": " + e);
					co.done = true;
					return;
				}
				if (!more)
				{
					co.stack.Pop();
					continue;
				}
				object y = top.Current;
				if (y is IEnumerator nested)
				{
					co.stack.Push(nested);
					continue;
				}
				co.waitFor = y is WaitForSeconds w ? (object)(Time + w.seconds) : y;
				return;
			}
			co.done = true;
		}

		// ---- Instantiate

		internal static Object Clone(Object original, Action<Transform> place)
		{
			if (!(original is GameObject source))
				return original;
			var map = new Dictionary<object, Object>();
			building++;
			GameObject copy = CloneTree(source, map);
			foreach (KeyValuePair<object, Object> pair in map.ToList())
				if (pair.Key is Component from && !(from is Transform))
					CopyFields(from, (Component)pair.Value, map);
			building--;
			built.RemoveAll(o => map.ContainsValue(o));
			place?.Invoke(copy.transform);
			Activate(copy);
			return copy;
		}

		static GameObject CloneTree(GameObject source, Dictionary<object, Object> map)
		{
			GameObject copy = new GameObject(source.name + (source.transform.parent == null ? "(Clone)" : ""), source.transform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]);
			map[source] = copy;
			map[source.transform] = copy.transform;
			copy.tag = source.tag;
			if (!source.activeSelf)
				copy.SetActive(false);
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localRotation = source.transform.localRotation;
			copy.transform.localScale = source.transform.localScale;
			foreach (Component c in source.components)
			{
				if (c is Transform)
					continue;
				Component cc = (Component)Activator.CreateInstance(c.GetType(), true);
				cc.gameObject = copy;
				copy.components.Add(cc);
				map[c] = cc;
			}
			foreach (Transform child in source.transform.children)
			{
				GameObject cg = CloneTree(child.gameObject, map);
				cg.transform.parent = copy.transform;
				cg.transform.localPosition = child.localPosition;
				cg.transform.localRotation = child.localRotation;
			}
			return copy;
		}

		// Game scripts get their public fields copied, as Unity serializes them; engine components
		// get their whole state. References inside the original point at the copy's parts.
		static void CopyFields(Component from, Component to, Dictionary<object, Object> map)
		{
			bool engineType = from.GetType().Assembly == typeof(Object).Assembly;
			for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					// Non-public fields of game scripts stay at their defaults even when marked
					// SerializeField. Unity copies those fields on Instantiate.
					if (!engineType && !f.IsPublic)
						continue;
					f.SetValue(to, Remap(f.GetValue(from), map));
				}
			}
			if (from is Behaviour fb)
				((Behaviour)to).SetEnabledSilently(fb.enabled);
		}

		static object Remap(object value, Dictionary<object, Object> map)
		{
			Object mapped;
			if (value is Object o)
				return map.TryGetValue(o, out mapped) ? mapped : value;
			if (value is Array array)
			{
				Array copy = (Array)array.Clone();
				for (int i = 0; i < copy.Length; i++)
					copy.SetValue(Remap(copy.GetValue(i), map), i);
				return copy;
			}
			if (value is IList list && value.GetType().IsGenericType)
			{
				IList copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list)
					copy.Add(Remap(item, map));
				return copy;
			}
			return value;
		}
	}

	public class AsyncOperation
	{
		internal int scene;

		public float progress { get; internal set; }
		public bool isDone { get; internal set; }
	}
}
