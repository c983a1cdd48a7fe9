// Stand-in for Unity's player loop, serializer and scene loader (Unity is not rebuilt).
// The host (Play, or a test) registers scene specs and calls Engine.Step to run frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		const BindingFlags Inst = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		static readonly List<GameObject> roots = new List<GameObject>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<InvokeCall> invokes = new List<InvokeCall>();
		static readonly List<KeyValuePair<Object, float>> doomed = new List<KeyValuePair<Object, float>>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static List<Component> building;
		static string pendingScene;
		static AsyncOperation pendingOp;

		/// <summary>Scene name to its spec (see ParseSpec); the host fills this.</summary>
		public static readonly Dictionary<string, string> Scenes = new Dictionary<string, string>();
		/// <summary>Host's aim: rays hit this object (its collider) until cleared.</summary>
		public static GameObject AimTarget;
		public static string AimTag;
		/// <summary>Host's aim by name: rays hit the first object of that name that can still be hit.</summary>
		public static string AimName;

		class InvokeCall { public MonoBehaviour owner; public string method; public float time, repeat; }

		// ---------- hierarchy ----------
		internal static void AddRoot(GameObject g) { if (!roots.Contains(g)) roots.Add(g); }
		internal static void RemoveRoot(GameObject g) { roots.Remove(g); }
		internal static void Keep(Object target)
		{
			GameObject g = target is Component ? ((Component)target).gameObject : target as GameObject;
			if (g == null) return;
			if (g.transform.parent != null) { Debug.LogWarning("DontDestroyOnLoad only works for root GameObjects."); return; }
			foreach (GameObject t in g.Tree()) t.kept = true;
		}
		internal static IEnumerable<GameObject> AllObjects() { return roots.ToArray().SelectMany(r => r.Tree()).Where(g => !g.destroyed); }
		internal static IEnumerable<GameObject> AllActive() { return AllObjects().Where(g => g.activeInHierarchy); }
		internal static IEnumerable<Object> FindObjectsOfType(Type type)
		{
			if (typeof(GameObject) == type) return AllActive().Cast<Object>();
			return AllActive().SelectMany(g => g.components).Where(c => Object.Alive(c) && type.IsInstanceOfType(c)).Cast<Object>();
		}
		internal static GameObject Find(string name)
		{
			if (name.Contains("/"))
			{
				// The leading slash is dropped, so every path starts at a root object; in Unity,
				// only a path that begins with a slash is tied to the roots.
				string path = name.TrimStart('/');
				string first = path.Split('/')[0];
				foreach (GameObject r in roots.ToArray())
					if (r.name == first && r.activeInHierarchy)
					{
						Transform t = path == first ? r.transform : r.transform.Find(path.Substring(first.Length + 1));
						if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
					}
				return null;
			}
			return AllActive().FirstOrDefault(g => g.name == name);
		}

		// ---------- components and messages ----------
		internal static Component AddComponent(GameObject g, Type type, bool run)
		{
			foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (rc.m_Type0 != null && g.GetComponents(rc.m_Type0).Length == 0) AddComponent(g, rc.m_Type0, run);
			Component c = (Component)Activator.CreateInstance(type, true);
			c.go = g;
			g.components.Add(c);
			Serializer.Fill(c);
			// While a spec is built, Build gives placeholders once its declared components are known.
			if (g.placeholder && building == null) Serializer.Placeholders(c, null, 1);
			if (building != null) building.Add(c);
			else if (run && g.activeInHierarchy) Wake(c);
			return c;
		}

		internal static void Wake(Component c)
		{
			if (!Object.Alive(c) || !c.go.activeInHierarchy) return;
			if (!c.awoken) { c.awoken = true; Call(c, "Awake"); }
			if (c is Behaviour && ((Behaviour)c).enabled && Object.Alive(c) && c.go.activeInHierarchy) Call(c, "OnEnable");
		}

		internal static MethodInfo FindMethod(Type t, string name, int argc)
		{
			string key = t.FullName + "." + name + "/" + argc;
			MethodInfo m;
			if (methods.TryGetValue(key, out m)) return m;
			for (Type b = t; b != null && b != typeof(Object); b = b.BaseType)
			{
				m = b.GetMethods(Inst).FirstOrDefault(x => x.Name == name && x.GetParameters().Length == argc && !x.IsGenericMethodDefinition);
				if (m != null) break;
			}
			methods[key] = m;
			return m;
		}

		/// <summary>Calls a message by reflection, as Unity does; an exception is logged and play goes on.</summary>
		internal static bool Call(Component c, string name, params object[] args)
		{
			MethodInfo m = FindMethod(c.GetType(), name, args.Length);
			if (m == null && args.Length == 1) { m = FindMethod(c.GetType(), name, 0); args = new object[0]; }
			if (m == null) return false;
			try
			{
				object r = m.Invoke(c, args);
				if (r is IEnumerator && c is MonoBehaviour) StartCoroutine((MonoBehaviour)c, (IEnumerator)r);
			}
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
			catch (ArgumentException e) { Debug.LogException(e); }
			return true;
		}

		internal static void Send(GameObject g, string name, object value, SendMessageOptions options)
		{
			bool found = false;
			foreach (Component c in g.components.ToArray())
				if (c is MonoBehaviour && Object.Alive(c) && (value == null ? Call(c, name) : Call(c, name, value))) found = true;
			if (!found && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + name + " has no receiver!");
		}

		/// <summary>Sends a message to every active MonoBehaviour (used for PUN callbacks and OnLevelWasLoaded).</summary>
		public static void Broadcast(string name, params object[] args)
		{
			foreach (GameObject g in AllActive().ToArray())
				foreach (Component c in g.components.ToArray())
					if (c is MonoBehaviour && Object.Alive(c) && ((Behaviour)c).enabled && g.activeInHierarchy)
					{
						if (FindMethod(c.GetType(), name, args.Length) != null) Call(c, name, args);
						else if (args.Length > 0 && FindMethod(c.GetType(), name, 0) != null) Call(c, name);
					}
		}

		internal static void SetActive(GameObject g, bool value)
		{
			if (g.activeSelfValue == value) return;
			bool was = g.activeInHierarchy;
			g.activeSelfValue = value;
			ActiveChanged(g, was);
		}

		internal static void ActiveChanged(GameObject g, bool was)
		{
			bool now = g.activeInHierarchy;
			if (was == now || building != null) return;
			foreach (GameObject t in g.Tree().ToArray())
			{
				if (!t.activeSelfValue) continue;
				foreach (Component c in t.components.ToArray())
				{
					if (now) Wake(c);
					else if (c is Behaviour && ((Behaviour)c).enabled && c.awoken)
					{
						Call(c, "OnDisable");
						if (c is MonoBehaviour) StopCoroutines((MonoBehaviour)c, x => true);
					}
				}
			}
		}

		internal static void EnabledChanged(Behaviour b)
		{
			if (b.go == null || !b.go.activeInHierarchy || !b.awoken || building != null) return;
			Call(b, b.enabled ? "OnEnable" : "OnDisable");
		}

		// ---------- destroy ----------
		internal static void Destroy(Object o, float t)
		{
			if (!Object.Alive(o)) return;
			doomed.Add(new KeyValuePair<Object, float>(o, Time.time + t));
		}

		/// <summary>
		/// A Transform is destroyed here like any other component, whereas Unity refuses to destroy
		/// a Transform and logs an error.
		/// </summary>
		internal static void DestroyNow(Object o)
		{
			if (!Object.Alive(o)) return;
			GameObject g = o as GameObject;
			if (g != null)
			{
				foreach (GameObject t in g.Tree().ToArray())
					foreach (Component c in t.components.ToArray()) DestroyComponent(c);
				foreach (GameObject t in g.Tree().ToArray()) t.destroyed = true;
				if (g.transform.parent != null) g.transform.parent.children.Remove(g.transform);
				roots.Remove(g);
			}
			else if (o is Component) { DestroyComponent((Component)o); ((Component)o).go.components.Remove((Component)o); }
			else o.destroyed = true;
		}

		static void DestroyComponent(Component c)
		{
			if (c.destroyed) return;
			if (c.awoken && c.go.activeInHierarchy && c is Behaviour && ((Behaviour)c).enabled) Call(c, "OnDisable");
			if (c.awoken) Call(c, "OnDestroy");
			if (c is MonoBehaviour) { StopCoroutines((MonoBehaviour)c, x => true); CancelInvoke((MonoBehaviour)c, null); }
			c.destroyed = true;
		}

		// ---------- coroutines and invokes ----------
		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			if (routine == null) return null;
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine { owner = owner, first = routine };
			c.stack.Push(routine);
			coroutines.Add(c);
			Advance(c);
			return c;
		}

		internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> which)
		{
			foreach (Coroutine c in coroutines.ToArray())
				if (c.owner == (object)owner && which(c)) { c.done = true; coroutines.Remove(c); }
		}

		static void Advance(Coroutine c)
		{
			c.waitingOn = null;
			c.frame = Time.frameCount;
			while (c.stack.Count > 0)
			{
				IEnumerator top = c.stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { Debug.LogException(e); more = false; c.stack.Clear(); break; }
				if (c.done) return;
				if (!more) { c.stack.Pop(); continue; }
				object y = top.Current;
				if (y is IEnumerator) { c.stack.Push((IEnumerator)y); continue; }
				if (y is WaitForSeconds) c.resumeAt = Time.time + ((WaitForSeconds)y).seconds;
				c.waitingOn = y ?? Next;
				return;
			}
			c.done = true;
			coroutines.Remove(c);
		}
		static readonly object Next = new object();

		static bool Ready(Coroutine c, bool endOfFrame)
		{
			object w = c.waitingOn;
			if (w is WaitForEndOfFrame) return endOfFrame;
			if (endOfFrame || c.frame == Time.frameCount) return false;
			if (w is WaitForSeconds) return Time.time >= c.resumeAt;
			if (w is Coroutine) return ((Coroutine)w).done;
			if (w is WWW) return ((WWW)w).isDone;
			if (w is AsyncOperation) return ((AsyncOperation)w).isDone;
			if (w is CustomYieldInstruction) return !((CustomYieldInstruction)w).keepWaiting;
			return true;
		}

		static void RunCoroutines(bool endOfFrame)
		{
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (c.done) continue;
				if (!Object.Alive(c.owner) || !c.owner.gameObject.activeInHierarchy) { c.done = true; coroutines.Remove(c); continue; }
				if (Ready(c, endOfFrame)) Advance(c);
			}
		}

		internal static void Invoke(MonoBehaviour owner, string method, float time, float repeat)
		{
			invokes.Add(new InvokeCall { owner = owner, method = method, time = Time.time + time, repeat = repeat });
		}
		internal static void CancelInvoke(MonoBehaviour owner, string method)
		{
			invokes.RemoveAll(i => i.owner == (object)owner && (method == null || i.method == method));
		}
		internal static bool IsInvoking(MonoBehaviour owner, string method)
		{
			return invokes.Any(i => i.owner == (object)owner && i.method == method);
		}
		static void RunInvokes()
		{
			foreach (InvokeCall i in invokes.ToArray())
			{
				if (!invokes.Contains(i) || Time.time < i.time) continue;
				if (!Object.Alive(i.owner)) { invokes.Remove(i); continue; }
				if (i.repeat > 0f) i.time += i.repeat; else invokes.Remove(i);
				Call(i.owner, i.method);
			}
		}

		// ---------- the frame ----------
		static float fixedTime;
		/// <summary>Runs one frame: Start, FixedUpdate (once per fixedDeltaTime of game time passed), Update, coroutines, invokes, LateUpdate, OnGUI, end of frame, destroys, scene load.</summary>
		public static void Step(float delta)
		{
			Time.Advance(delta);
			foreach (Component c in Live())
				if (!c.started && c.awoken && ((Behaviour)c).enabled) { c.started = true; Call(c, "Start"); }
			for (fixedTime += Time.deltaTime; fixedTime >= Time.fixedDeltaTime - 1e-5f; fixedTime -= Time.fixedDeltaTime) Each("FixedUpdate");
			Each("Update");
			RunCoroutines(false);
			RunInvokes();
			Each("LateUpdate");
			Each("OnGUI");
			RunCoroutines(true);
			foreach (var d in doomed.ToArray())
				if (Time.time >= d.Value) { doomed.Remove(d); DestroyNow(d.Key); }
			Input.EndFrame();
			if (pendingScene != null) { string s = pendingScene; pendingScene = null; LoadNow(s); }
			Time.frameCount++;
		}

		/// <summary>Runs frames for the given seconds of game time.</summary>
		public static void Run(float seconds, float delta = 0.05f)
		{
			for (float t = 0f; t < seconds - 1e-4f; t += delta) Step(delta);
		}

		static IEnumerable<Component> Live()
		{
			return AllActive().SelectMany(g => g.components.ToArray()).Where(c => c is MonoBehaviour || c is NavMeshAgent).ToArray();
		}
		static void Each(string message)
		{
			foreach (Component c in Live())
				if (Object.Alive(c) && c.started && ((Behaviour)c).enabled && c.go.activeInHierarchy && FindMethod(c.GetType(), message, 0) != null)
					Call(c, message);
		}

		// ---------- scenes ----------
		public static string LoadedScene { get; private set; }
		public static int LoadedSceneIndex { get { return Scenes.Keys.ToList().IndexOf(LoadedScene); } }

		internal static AsyncOperation RequestLoad(string name)
		{
			pendingScene = name;
			pendingOp = new AsyncOperation();
			return pendingOp;
		}

		/// <summary>Loads a scene now: destroys what DontDestroyOnLoad does not keep and builds the named scene.</summary>
		public static void LoadNow(string name)
		{
			string spec;
			if (!Scenes.TryGetValue(name, out spec))
			{
				Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			Debug.Log("[scene] " + name);
			foreach (GameObject r in roots.ToArray()) if (!r.kept) DestroyNow(r);
			foreach (var d in doomed.ToArray()) if (!Object.Alive(d.Key)) doomed.Remove(d);
			LoadedScene = name;
			Time.levelLoadTime = Time.time;
			Build(spec, null);
			if (pendingOp != null) { pendingOp.isDone = true; pendingOp = null; }
			foreach (GameObject g in AllActive().Where(x => x.kept).ToArray())
				foreach (Component c in g.components.ToArray())
					if (c is MonoBehaviour && Object.Alive(c)) Call(c, "OnLevelWasLoaded", LoadedSceneIndex);
		}

		/// <summary>Destroys everything, clears the loop and the saved-prefs cache: a fresh process for tests.</summary>
		public static void Reset()
		{
			// Objects made while destroying (e.g. a singleton looked up in OnDisable) go too.
			for (int i = 0; i < 4 && roots.Count > 0; i++) foreach (GameObject r in roots.ToArray()) DestroyNow(r);
			roots.Clear(); coroutines.Clear(); invokes.Clear(); doomed.Clear();
			pendingScene = null; pendingOp = null; LoadedScene = null;
			AimTarget = null; AimTag = null; AimName = null;
			Resources.Clear();
			PlayerPrefs.Reload();
			Time.Reset();
			Input.Reset();
			fixedTime = 0f;
		}

		/// <summary>
		/// Builds objects from a spec (a scene of the host's table, or a prefab file). One line each:
		/// <c>Name: Comp Comp</c> makes an object (indent = child of the object above), <c>Name [off]: ...</c>
		/// makes it inactive, a bare <c>Comp</c> adds a component to the current object, and
		/// <c>Type.field = value</c> sets an inspector value on the current object's component (an object is
		/// named, or found by a path <c>Name/Child</c>; an NGUI event list is <c>Target.Method(Arg); ...</c>;
		/// <c>null</c> keeps the field empty, without a placeholder; a Vector3 is <c>x y z</c>; a list is <c>a, b</c>).
		/// <c>Type.member.field</c> reaches into a [Serializable] member; <c>GameObject.tag</c>/<c>layer</c> set the object's own.
		/// With asset set, the lines describe that prefab asset. Returns the objects made.
		/// </summary>
		internal static List<GameObject> Build(string spec, GameObject asset)
		{
			var made = new List<GameObject>();
			var declared = new List<Component>();
			var values = new List<KeyValuePair<GameObject, string>>();
			var stack = new List<KeyValuePair<int, GameObject>>();
			GameObject current = asset;
			if (asset != null) made.Add(asset);
			List<Component> outer = building;
			building = new List<Component>();
			foreach (string raw in spec.Replace("\r", "").Split('\n'))
			{
				string line = raw.TrimEnd();
				string body = line.Trim();
				if (body.Length == 0 || body.StartsWith("#")) continue;
				int indent = line.Length - line.TrimStart().Length;
				int eq = body.IndexOf('='), colon = body.IndexOf(':');
				if (eq > 0) { values.Add(new KeyValuePair<GameObject, string>(current, body)); continue; }
				if (colon > 0)
				{
					string objName = body.Substring(0, colon).Trim();
					bool off = objName.EndsWith("[off]");
					if (off) objName = objName.Substring(0, objName.Length - 5).Trim();
					while (stack.Count > 0 && stack[stack.Count - 1].Key >= indent) stack.RemoveAt(stack.Count - 1);
					GameObject parent = stack.Count > 0 ? stack[stack.Count - 1].Value : asset;
					current = new GameObject(objName, asset != null);
					if (parent != null) current.transform.SetParent(parent.transform, false);
					if (off) current.activeSelfValue = false;
					stack.Add(new KeyValuePair<int, GameObject>(indent, current));
					made.Add(current);
					body = body.Substring(colon + 1);
				}
				foreach (string typeName in body.Split(new[] { ' ', ',' }, StringSplitOptions.RemoveEmptyEntries))
				{
					Type t = TypeByName(typeName);
					if (t == null) throw new InvalidOperationException("Unknown component type in spec: " + typeName);
					declared.Add(current.GetComponent(t) ?? AddComponent(current, t, false));
				}
			}
			foreach (var v in values) SetValue(v.Key, v.Value, made);
			foreach (Component c in declared.ToArray()) Serializer.Placeholders(c, declared, 0);
			foreach (Component c in building.ToArray()) if (c.go.placeholder && !declared.Contains(c)) Serializer.Placeholders(c, declared, 1);
			List<Component> created = building;
			building = outer;
			if (asset != null) return made;
			foreach (Component c in created) if (Object.Alive(c)) Wake(c);
			return made;
		}

		static void SetValue(GameObject target, string line, List<GameObject> made)
		{
			int eq = line.IndexOf('=');
			string left = line.Substring(0, eq).Trim(), text = line.Substring(eq + 1).Trim();
			// Type.field, or Type.member.field for a field of a [Serializable] member; GameObject.tag/layer set the object's own.
			int dot = left.LastIndexOf('.');
			Type t = TypeByName(left.Substring(0, dot));
			while (t == null && left.LastIndexOf('.', dot - 1) > 0) t = TypeByName(left.Substring(0, dot = left.LastIndexOf('.', dot - 1)));
			if (t == typeof(GameObject))
			{
				FieldInfo gf = typeof(GameObject).GetField(left.Substring(dot + 1));
				gf.SetValue(target, Convert(gf.FieldType, text));
				return;
			}
			Component c = target == null ? null : target.GetComponents(t).FirstOrDefault();
			if (c == null) throw new InvalidOperationException("No " + left.Substring(0, dot) + " on " + (target == null ? "(none)" : target.name));
			object owner = c;
			string[] path = left.Substring(dot + 1).Split('.');
			FieldInfo f = null;
			for (int i = 0; i < path.Length; i++)
			{
				if (i > 0) owner = f.GetValue(owner);
				f = owner == null ? null : Serializer.Field(owner.GetType(), path[i]);
				if (f == null) throw new InvalidOperationException("No field " + left);
			}
			object value = Parse(f.FieldType, text, made, c);
			f.SetValue(owner, value);
			if (value == null) Serializer.Nulls.Add(new KeyValuePair<object, FieldInfo>(owner, f));
		}

		static object Parse(Type type, string text, List<GameObject> made, Component owner)
		{
			if (type == typeof(List<EventDelegate>)) return EventDelegate.FromSpec(text, x => Named(x, made));
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList l = (IList)Activator.CreateInstance(type);
				foreach (object x in (Array)Parse(type.GetGenericArguments()[0].MakeArrayType(), text, made, owner)) l.Add(x);
				return l;
			}
			if (type.IsArray && text.StartsWith("[") && text.EndsWith("]"))
			{
				int n = int.Parse(text.Substring(1, text.Length - 2));
				Array a = Array.CreateInstance(type.GetElementType(), n);
				Type e = type.GetElementType();
				for (int i = 0; i < n; i++)
					a.SetValue(typeof(Object).IsAssignableFrom(e) ? Serializer.PlaceholderFor(e, e.Name + i, owner.transform, null, 0) : Activator.CreateInstance(e), i);
				if (!typeof(Object).IsAssignableFrom(e)) foreach (object x in a) Serializer.Fill(x);
				return a;
			}
			if (type.IsArray)
			{
				string[] parts = text.Split(',');
				Array a = Array.CreateInstance(type.GetElementType(), parts.Length);
				for (int i = 0; i < parts.Length; i++) a.SetValue(Parse(type.GetElementType(), parts[i].Trim(), made, owner), i);
				return a;
			}
			if (typeof(Object).IsAssignableFrom(type))
			{
				Object o;
				if (text == "null") return null;
				if (text.StartsWith("@")) o = Resources.Load(text.Substring(1), type);
				else if (text.StartsWith("prefab ")) o = Resources.Prefab(text.Substring(7), "");
				else o = Named(text, made);
				if (o is GameObject && typeof(Component).IsAssignableFrom(type)) o = ((GameObject)o).GetComponent(type);
				return o;
			}
			return Convert(type, text);
		}

		/// <summary>An object of the spec (or else of the scene) by name, or by a path "Name/Child/..." below it.</summary>
		internal static GameObject Named(string text, List<GameObject> made)
		{
			string[] path = text.Split('/');
			foreach (GameObject g in made.Concat(AllObjects()))
			{
				Transform t = g.name == path[0] ? g.transform : null;
				for (int i = 1; i < path.Length && t != null; i++) t = t.children.FirstOrDefault(c => c.name == path[i]);
				if (t != null) return t.gameObject;
			}
			return null;
		}

		public static object Convert(Type type, string text)
		{
			if (type == typeof(string)) return text;
			if (type.IsEnum) return Enum.Parse(type, text);
			if (type == typeof(Vector3))
			{
				float[] v = text.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).Select(x => float.Parse(x, System.Globalization.CultureInfo.InvariantCulture)).ToArray();
				return new Vector3(v[0], v[1], v[2]);
			}
			if (type.IsPrimitive) return System.Convert.ChangeType(text, type, System.Globalization.CultureInfo.InvariantCulture);
			MethodInfo imp = type.GetMethods(BindingFlags.Public | BindingFlags.Static)
				.FirstOrDefault(m => m.Name == "op_Implicit" && m.ReturnType == type && m.GetParameters()[0].ParameterType.IsPrimitive || m.Name == "op_Implicit" && m.ReturnType == type && m.GetParameters()[0].ParameterType == typeof(string));
			if (imp != null) return imp.Invoke(null, new[] { Convert(imp.GetParameters()[0].ParameterType, text) });
			throw new InvalidOperationException("Cannot set a " + type.Name + " from text");
		}

		static Dictionary<string, Type> types;
		public static Type TypeByName(string name)
		{
			if (types == null)
			{
				types = new Dictionary<string, Type>();
				foreach (Type t in typeof(Engine).Assembly.GetTypes())
				{
					if (!types.ContainsKey(t.Name) || t.Namespace == null) types[t.Name] = t;
					if (t.FullName != null) types[t.FullName] = t;
				}
			}
			Type r;
			return types.TryGetValue(name, out r) ? r : null;
		}

		/// <summary>A blank stand-in object for missing scene or prefab content.</summary>
		internal static GameObject Placeholder(string name, Type type, Transform parent)
		{
			GameObject g = new GameObject(name, parent != null && parent.gameObject.asset) { placeholder = true };
			if (parent != null) g.transform.SetParent(parent, false);
			if (typeof(Component).IsAssignableFrom(type) && type != typeof(Transform)) g.GetComponent(type);
			return g;
		}

		/// <summary>The host walks the player (the object tagged Player) into a trigger.</summary>
		public static void Enter(GameObject trigger)
		{
			GameObject player = GameObject.FindWithTag("Player");
			if (player == null || trigger == null) { Debug.LogWarning("enter: no player or no trigger"); return; }
			// No physics decides this: unlike Unity, OnTriggerEnter is sent with no Rigidbody,
			// trigger flag or overlap check, and a missing collider is added to either object.
			Collider pc = player.GetComponent<Collider>() ?? player.AddComponent<CapsuleCollider>();
			Collider tc = trigger.GetComponent<Collider>() ?? trigger.AddComponent<BoxCollider>();
			Send(trigger, "OnTriggerEnter", pc, SendMessageOptions.DontRequireReceiver);
			Send(player, "OnTriggerEnter", tc, SendMessageOptions.DontRequireReceiver);
		}

		// ---------- clone ----------
		internal static Object Clone(Object original, Transform parent, bool place, Vector3 position, Quaternion rotation)
		{
			if (!Object.Alive(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject src = original is Component ? ((Component)original).gameObject : original as GameObject;
			if (src == null)
			{
				// Unlike Unity's Instantiate, an asset that is not a GameObject, such as a
				// Material, comes back as a new instance made by its parameterless constructor;
				// none of the original's values are copied, only its name with (Clone) added.
				Object copy = (Object)Activator.CreateInstance(original.GetType(), true);
				copy.name = original.name + "(Clone)";
				return copy;
			}
			var map = new Dictionary<object, object>();
			List<Component> outer = building;
			building = new List<Component>();
			GameObject root = CloneTree(src, map);
			root.name = src.name + "(Clone)";
			foreach (var pair in map.ToArray())
				if (pair.Key is Component && !(pair.Key is Transform)) Serializer.Copy((Component)pair.Key, (Component)pair.Value, map);
			Transform rt = root.transform;
			if (parent != null) rt.SetParent(parent, false);
			if (place) { rt.position = position; rt.rotation = rotation; }
			List<Component> created = building;
			building = outer;
			if (outer != null) outer.AddRange(created);
			else foreach (Component c in created) if (Object.Alive(c)) Wake(c);
			return original is Component ? (Object)map[original] : root;
		}

		static GameObject CloneTree(GameObject src, Dictionary<object, object> map)
		{
			GameObject g = new GameObject(src.name, false) { tag = src.tag, layer = src.layer, placeholder = src.placeholder };
			g.activeSelfValue = src.activeSelfValue;
			map[src] = g;
			Transform st = src.transform, gt = g.transform;
			gt.localPosition = st.localPosition; gt.localRotation = st.localRotation; gt.localScale = st.localScale;
			map[st] = gt;
			foreach (Component c in src.components)
			{
				if (c is Transform || !Object.Alive(c)) continue;
				Component n = (Component)Activator.CreateInstance(c.GetType(), true);
				n.go = g;
				g.components.Add(n);
				if (c is Behaviour) ((Behaviour)n).enabled = ((Behaviour)c).enabled;
				building.Add(n);
				map[c] = n;
			}
			foreach (Transform child in st.children.ToArray())
				if (Object.Alive(child)) CloneTree(child.gameObject, map).transform.SetParent(gt, false);
			return g;
		}
	}

	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }
		public object Current { get { return null; } }
		public bool MoveNext() { return keepWaiting; }
		public void Reset() { }
	}
}
