// Plain stand-in for the Unity engine's player loop, for the host program that plays Unity's part: it registers the
// scenes' builders, loads levels, and runs frames of 0.02 s (Start, FixedUpdate, physics, Invoke, Update, coroutines,
// then Destroy and level loads at the end of the frame).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public const float step = 0.02f;
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
		static readonly Dictionary<int, string> buildIndex = new Dictionary<int, string>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		internal static bool building;
		static string pendingLevel;
		internal static int frameCount { get; private set; }
		// The layer names of the project's settings, by layer number.
		public static readonly string[] layers = new string[32];
		public static event Action<string> LevelLoaded;
		internal static event Action FrameEnded;

		internal class Invocation
		{
			public MonoBehaviour target;
			public string method;
			public float due;
		}

		// A scene: its name, its build index (or -1) and the code that builds its objects.
		public static void AddScene(int index, string name, Action build)
		{
			builders[name] = build;
			if (index >= 0) buildIndex[index] = name;
		}

		// A prefab: kept outside the scene, so that it is neither found nor updated; Instantiate copies it into the scene.
		public static GameObject MakePrefab(GameObject go)
		{
			go.inScene = false;
			return go;
		}

		internal static IEnumerable<GameObject> Tree(GameObject go)
		{
			yield return go;
			foreach (Transform child in go.transform.children.ToList())
				foreach (GameObject g in Tree(child.gameObject)) yield return g;
		}

		// The loaded scene's active objects.
		public static IEnumerable<GameObject> Scene()
		{
			return objects.Where(go => go.live).ToList();
		}

		internal static void RequestLoad(string name) { pendingLevel = name; }
		internal static void RequestLoad(int index)
		{
			string name;
			if (buildIndex.TryGetValue(index, out name)) pendingLevel = name;
			else Debug.Log("Level " + index + " is not in the build settings");
		}

		static void Load(string name)
		{
			foreach (GameObject go in objects.Where(g => g.transform.parent == null && !g.keep).ToList()) DestroyNow(go);
			building = true;
			try { builders[name](); }
			finally { building = false; }
			Application.loadedLevelName = name;
			foreach (GameObject go in objects.Where(g => g.transform.parent == null && g.live).ToList()) Awaken(go);
			if (LevelLoaded != null) LevelLoaded(name);
		}

		// Awake and OnEnable for the scripts of a tree that has become active.
		internal static void Awaken(GameObject root)
		{
			if (building || !root.live) return;
			foreach (GameObject go in Tree(root).Where(g => g.activeInHierarchy))
				foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToList())
				{
					if (!b.awoken)
					{
						b.awoken = true;
						Call(b, "Awake", null);
					}
					if (b.enabled) Call(b, "OnEnable", null);
				}
		}

		internal static MethodInfo Method(Type type, string name)
		{
			string key = type.FullName + ":" + name;
			MethodInfo m;
			if (!methods.TryGetValue(key, out m))
			{
				for (Type t = type; m == null && t != null; t = t.BaseType)
					m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.Where(x => x.Name == name && x.GetParameters().Length <= 1).OrderBy(x => x.GetParameters().Length).FirstOrDefault();
				methods[key] = m;
			}
			return m;
		}

		// Calls a message by name, private ones too; as in Unity, an exception in a script is printed and play goes on.
		internal static bool Call(MonoBehaviour b, string name, object arg)
		{
			MethodInfo m = Method(b.GetType(), name);
			if (m == null) return false;
			try
			{
				m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { arg });
			}
			catch (TargetInvocationException e)
			{
				Exception x = e.InnerException;
				Console.Error.WriteLine(x.GetType().Name + ": " + x.Message + " in " + b.GetType().Name + "." + name + "\n" + x.StackTrace);
			}
			return true;
		}

		internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
			GameObject copy = Copy(source, null, copies);
			copy.name = source.name + "(Clone)";
			foreach (KeyValuePair<Object, Object> pair in copies.ToList())
				if (pair.Key is Component && !(pair.Key is Transform)) CopyFields(pair.Key, pair.Value, copies);
			copy.transform.position = position ?? source.transform.position;
			copy.transform.rotation = rotation ?? source.transform.rotation;
			Awaken(copy);
			return copies[original];
		}

		static GameObject Copy(GameObject source, Transform parent, Dictionary<Object, Object> copies)
		{
			GameObject go = new GameObject(source.name) { tag = source.tag, layer = source.layer };
			go.SetActive(source.activeSelf);
			copies[source] = go;
			copies[source.transform] = go.transform;
			go.transform.parent = parent;
			go.transform.localPosition = source.transform.localPosition;
			go.transform.localRotation = source.transform.localRotation;
			go.transform.localScale = source.transform.localScale;
			foreach (Component c in source.components.Skip(1))
				copies[c] = go.Attach((Component)Activator.CreateInstance(c.GetType(), true));
			foreach (Transform child in source.transform.children)
				Copy(child.gameObject, go.transform, copies);
			return go;
		}

		// The engine's own components copy all their state; scripts their public and [SerializeField] fields.
		// References into the copied hierarchy point at the copies.
		static void CopyFields(Object from, Object to, Dictionary<Object, Object> copies)
		{
			bool engineType = from.GetType().Assembly == typeof(Object).Assembly;
			for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (!(engineType || t == typeof(Behaviour) || f.IsPublic || f.IsDefined(typeof(SerializeField), false))) continue;
					if (t == typeof(MonoBehaviour)) continue;
					// Values other than objects of the copied tree, Materials and arrays of engine
					// objects are assigned as they are, so a List or a plain class object in a
					// script's field ends up shared by the original and the copy; Unity's
					// Instantiate gives the copy its own copy of such a serialized field instead.
					f.SetValue(to, CopyValue(f.GetValue(from), copies));
				}
		}

		static object CopyValue(object value, Dictionary<Object, Object> copies)
		{
			Object o = value as Object;
			if (o != null && copies.ContainsKey(o)) return copies[o];
			Material m = value as Material;
			if (m != null) return new Material(m);
			Array a = value as Array;
			if (a != null && typeof(Object).IsAssignableFrom(a.GetType().GetElementType()))
			{
				Array b = (Array)a.Clone();
				for (int i = 0; i < b.Length; i++) b.SetValue(CopyValue(b.GetValue(i), copies), i);
				return b;
			}
			return value;
		}

		/// <summary>
		/// Scripts of destroyed objects get neither OnDisable nor OnDestroy in this stub, whereas
		/// Unity sends both before the object goes; a Transform passed here on its own is silently
		/// kept, whereas Unity refuses to destroy a Transform and logs an error.
		/// </summary>
		static void DestroyNow(Object o)
		{
			if (o.destroyed) return;
			GameObject go = o as GameObject;
			if (go != null)
			{
				foreach (GameObject g in Tree(go).Reverse().ToList())
				{
					foreach (Component c in g.components) c.destroyed = true;
					g.destroyed = true;
					objects.Remove(g);
				}
				go.transform.parent = null;
			}
			else if (!(o is Transform))
			{
				Component c = (Component)o;
				c.gameObject.components.Remove(c);
				c.destroyed = true;
			}
		}

		static List<MonoBehaviour> Running()
		{
			return Scene().SelectMany(go => go.components.OfType<MonoBehaviour>()).Where(b => b.enabled).ToList();
		}

		static void RunStarts()
		{
			List<MonoBehaviour> list;
			while ((list = Running().Where(b => !b.started).ToList()).Count > 0)
				foreach (MonoBehaviour b in list)
					if (!b.started && b.gameObject.live && b.enabled)
					{
						b.started = true;
						Call(b, "Start", null);
					}
		}

		static void Broadcast(string message)
		{
			foreach (MonoBehaviour b in Running().Where(x => x.started))
				if (!b.destroyed && b.gameObject.live && b.enabled) Call(b, message, null);
		}

		// One frame of 0.02 s of game time (none while Time.timeScale is 0).
		public static void Frame()
		{
			frameCount++;
			Input.NextFrame();
			Time.deltaTime = step * Time.timeScale;
			Time.time += Time.deltaTime;
			RunStarts();
			if (Time.timeScale > 0)
			{
				// FixedUpdate and the physics step run exactly once in every frame here, because
				// each frame is a fixed 0.02 s, whereas Unity runs them zero or more times per
				// rendered frame to keep pace with its fixed timestep.
				Broadcast("FixedUpdate");
				Physics2D.Step(Time.deltaTime);
			}
			foreach (Invocation i in invokes.Where(x => x.due <= Time.time).OrderBy(x => x.due).ToList())
			{
				if (!invokes.Remove(i)) continue;
				if (!i.target.destroyed) Call(i.target, i.method, null);
			}
			RunStarts();
			Broadcast("Update");
			foreach (Coroutine c in coroutines.ToList())
			{
				if (c.owner.destroyed || !c.owner.gameObject.live) coroutines.Remove(c);
				else if (c.frame < frameCount && c.resumeAt <= Time.time && !c.Step()) coroutines.Remove(c);
			}
			if (FrameEnded != null) FrameEnded();
			foreach (KeyValuePair<Object, float> d in destroys.Where(x => x.Value <= Time.time).ToList())
			{
				destroys.Remove(d);
				DestroyNow(d.Key);
			}
			if (pendingLevel != null)
			{
				string level = pendingLevel;
				pendingLevel = null;
				Load(level);
			}
			invokes.RemoveAll(i => i.target.destroyed);
			coroutines.RemoveAll(c => c.owner.destroyed);
			destroys.RemoveAll(d => d.Key.destroyed);
		}
	}
}
