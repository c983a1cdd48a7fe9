// Stand-in for NGUI (UI library, not available here): EventDelegate really calls its target's method by
// name, each parameter a plain value or a field/property of an object read when the delegate runs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine;
using Object = UnityEngine.Object;

[Serializable]
public class EventDelegate
{
	public delegate void Callback();
	const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

	[Serializable]
	public class Parameter
	{
		public Object obj;
		public string field;
		[NonSerialized] object mValue;
		[NonSerialized] public Type expectedType = typeof(void);

		public Parameter() { }
		public Parameter(Object obj, string field) { this.obj = obj; this.field = field; }
		public Parameter(object value) { mValue = value; }

		/// <summary>The plain value if one is set, else obj's field or property named by field (read now), else obj.</summary>
		public object value
		{
			get
			{
				if (mValue != null) return mValue;
				if (obj != null && !string.IsNullOrEmpty(this.field))
					for (Type t = obj.GetType(); t != null; t = t.BaseType)
					{
						PropertyInfo p = t.GetProperty(this.field, Members);
						if (p != null) return p.GetValue(obj, null);
						FieldInfo f = t.GetField(this.field, Members);
						if (f != null) return f.GetValue(obj);
					}
				return obj;
			}
			set { mValue = value; }
		}
	}

	[SerializeField] MonoBehaviour mTarget;
	[SerializeField] string mMethodName;
	[SerializeField] Parameter[] mParameters;
	public bool oneShot;
	[NonSerialized] Callback mCallback;

	public EventDelegate() { }
	public EventDelegate(Callback call) { mCallback = call; mTarget = call.Target as MonoBehaviour; mMethodName = call.Method.Name; }
	public EventDelegate(MonoBehaviour target, string methodName) { mTarget = target; mMethodName = methodName; }

	public MonoBehaviour target { get { return mTarget; } set { mTarget = value; mCallback = null; } }
	public string methodName { get { return mMethodName; } set { mMethodName = value; mCallback = null; } }
	public bool isValid { get { return mCallback != null || Method() != null; } }

	MethodInfo Method()
	{
		if (mTarget == null || string.IsNullOrEmpty(mMethodName)) return null;
		for (Type t = mTarget.GetType(); t != null; t = t.BaseType)
			foreach (MethodInfo m in t.GetMethods(Members))
				if (m.Name == mMethodName && !m.IsGenericMethodDefinition) return m;
		return null;
	}

	/// <summary>One entry per parameter of the target method, made when first asked for.</summary>
	public Parameter[] parameters
	{
		get
		{
			MethodInfo m = Method();
			if (m == null) return mParameters ?? (mParameters = new Parameter[0]);
			ParameterInfo[] ps = m.GetParameters();
			if (mParameters == null || mParameters.Length != ps.Length)
			{
				Parameter[] n = new Parameter[ps.Length];
				for (int i = 0; i < n.Length; i++)
					n[i] = mParameters != null && i < mParameters.Length && mParameters[i] != null ? mParameters[i] : new Parameter();
				mParameters = n;
			}
			for (int i = 0; i < ps.Length; i++) mParameters[i].expectedType = ps[i].ParameterType;
			return mParameters;
		}
	}

	/// <summary>Calls the method; an exception thrown by it goes on to the caller.</summary>
	public bool Execute()
	{
		if (mCallback != null) { mCallback(); return true; }
		MethodInfo m = Method();
		if (m == null) return false;
		Parameter[] ps = parameters;
		object[] args = new object[ps.Length];
		for (int i = 0; i < args.Length; i++) args[i] = ps[i].value;
		try
		{
			object r = m.Invoke(mTarget, args);
			if (r is IEnumerator) mTarget.StartCoroutine((IEnumerator)r);
		}
		catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
		catch (ArgumentException e)
		{
			Debug.LogError("Error calling " + mTarget.GetType() + "." + m.Name + ": " + e.Message);
			return false;
		}
		return true;
	}

	/// <summary>Runs each delegate of the list in order; one-shot delegates are removed after running.</summary>
	public static void Execute(List<EventDelegate> list)
	{
		if (list == null) return;
		for (int i = 0; i < list.Count; )
		{
			EventDelegate d = list[i];
			if (d != null)
			{
				d.Execute();
				if (i >= list.Count) break;
				if (list[i] != d) continue;
				if (d.oneShot) { list.RemoveAt(i); continue; }
			}
			i++;
		}
	}

	/// <summary>Runs the list with the widget's static current set to sender, restored afterwards.</summary>
	internal static void Execute<T>(ref T current, T sender, List<EventDelegate> list) where T : class
	{
		T previous = current;
		current = sender;
		try { Execute(list); } finally { current = previous; }
	}

	/// <summary>
	/// A list as the inspector sets it, from a scene spec: <c>Target.Method(Arg, ...); ...</c>, where Target is a
	/// component type (its first component in the scene) or an object (its MonoBehaviour with that method), and
	/// each Arg an object (passed as the type the method wants) or <c>Object.member</c> (read when it runs).
	/// </summary>
	internal static List<EventDelegate> FromSpec(string text, Func<string, GameObject> find)
	{
		List<EventDelegate> list = new List<EventDelegate>();
		foreach (string call in text.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
		{
			string head = call.Substring(0, call.IndexOf('(')).Trim(), inner = call.Substring(call.IndexOf('(') + 1).TrimEnd(' ', ')');
			string name = head.Substring(0, head.LastIndexOf('.')), method = head.Substring(head.LastIndexOf('.') + 1);
			Type type = Engine.TypeByName(name);
			MonoBehaviour target = null;
			if (type != null && typeof(MonoBehaviour).IsAssignableFrom(type))
				target = Array.Find(Resources.FindObjectsOfTypeAll<MonoBehaviour>(), type.IsInstanceOfType);
			if (target == null && find(name) != null)
				foreach (MonoBehaviour m in find(name).GetComponents<MonoBehaviour>()) if (new EventDelegate(m, method).isValid) { target = m; break; }
			if (target == null) throw new InvalidOperationException("No target for " + call);
			EventDelegate d = new EventDelegate(target, method);
			string[] args = inner.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
			for (int i = 0; i < args.Length && i < d.parameters.Length; i++)
			{
				string arg = args[i].Trim(), member = null;
				GameObject g = find(arg);
				if (g == null && arg.Contains(".")) { member = arg.Substring(arg.LastIndexOf('.') + 1); g = find(arg.Substring(0, arg.LastIndexOf('.'))); }
				if (g == null) throw new InvalidOperationException("No object " + arg + " for " + call);
				Parameter p = d.parameters[i];
				p.field = member;
				if (member != null) p.obj = typeof(GameObject).GetProperty(member) != null ? (Object)g : g.transform;
				else p.obj = typeof(Component).IsAssignableFrom(p.expectedType) ? (Object)g.GetComponent(p.expectedType) : g;
			}
			list.Add(d);
		}
		return list;
	}


	bool Same(EventDelegate o)
	{
		return o != null && (mCallback != null ? mCallback.Equals(o.mCallback) : o.mCallback == null && mTarget == o.mTarget && mMethodName == o.mMethodName);
	}

	public static EventDelegate Set(List<EventDelegate> list, Callback callback)
	{
		EventDelegate d = new EventDelegate(callback);
		Set(list, d);
		return d;
	}
	public static void Set(List<EventDelegate> list, EventDelegate del) { list.Clear(); list.Add(del); }
	public static EventDelegate Add(List<EventDelegate> list, Callback callback) { return Add(list, callback, false); }
	public static EventDelegate Add(List<EventDelegate> list, Callback callback, bool oneShot)
	{
		EventDelegate d = new EventDelegate(callback) { oneShot = oneShot };
		Add(list, d);
		return d;
	}
	public static void Add(List<EventDelegate> list, EventDelegate ev)
	{
		foreach (EventDelegate d in list) if (ev.Same(d)) return;
		list.Add(ev);
	}
	public static bool Remove(List<EventDelegate> list, Callback callback) { return Remove(list, new EventDelegate(callback)); }
	public static bool Remove(List<EventDelegate> list, EventDelegate ev)
	{
		return list != null && list.RemoveAll(d => ev.Same(d)) > 0;
	}
}
