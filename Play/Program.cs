// The start: registers the scene table, loads the entry scene and runs frames, reading typed commands
// from standard input (see README). It does Unity's part (scenes, frames, input) and nothing of the game's.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;

static class Program
{
	/// <summary>
	/// Step length in seconds: "wait" passes it to Engine.Run, and most other commands call
	/// Engine.Step with it once after acting.
	/// </summary>
	const float Frame = 0.05f;

	static void Main()
	{
		// The scene table is filled before the entry scene is loaded by its key.
		Scenes.Register();
		Engine.LoadNow(Scenes.Entry);
		string line;
		// The loop ends when standard input runs out (ReadLine returns null) or once
		// Application.quitRequested is set.
		while (!Application.quitRequested && (line = Console.ReadLine()) != null)
		{
			line = line.Trim();
			// Blank lines and lines starting with "#" are skipped without being echoed.
			if (line.Length == 0 || line.StartsWith("#")) continue;
			// The echo comes before the command runs, so any output from the command follows its
			// own "> " line.
			Console.WriteLine("> " + line);
			// A throwing command prints "! " and the exception message, and the next line is still
			// read.
			try { Run(line); }
			catch (Exception e) { Console.WriteLine("! " + e.Message); }
		}
		// End of input also ends the run, unless a quit was already requested.
		if (!Application.quitRequested) Application.Quit();
	}

	static void Run(string line)
	{
		string[] w = line.Split(' ');
		// With "click Panel_Shop/Button_Back", w[0] is "click" and rest is
		// "Panel_Shop/Button_Back". Any later spaces stay in rest. A command that needs w[1] but
		// has no second word throws IndexOutOfRangeException, which Main prints.
		string rest = w.Length > 1 ? line.Substring(w[0].Length + 1) : "";
		switch (w[0])
		{
			case "wait": Engine.Run(float.Parse(w[1]), Frame); break;
			case "show": Show(); break;
			case "quit": Application.Quit(); break;
			// GameObject.Find accepts hierarchy paths, so repeated names such as Button_Back can
			// be told apart by path. SendMessage with DontRequireReceiver does not fail when no
			// component has OnClick.
			case "click": Shown(rest).SendMessage("OnClick", SendMessageOptions.DontRequireReceiver); Engine.Step(Frame); break;
			case "press":
				// The press is sent only to an active object. The release uses Named, so it still
				// reaches the object if the press deactivated it during the frame in between.
				Shown(w[1]).SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
				Engine.Step(Frame);
				Named(w[1]).SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
				Engine.Step(Frame);
				break;
			// "input List_GameTime 15" passes the field List_GameTime and the text "15". With only
			// two words the text is empty. No frame is stepped afterwards.
			case "input": SetInput(Named(w[1]), w.Length > 2 ? rest.Substring(w[1].Length + 1) : ""); break;
			// Arguments are split on single spaces, so one argument can't contain a space.
			case "call": Call(w[1], w[2], w.Skip(3).ToArray()); Engine.Step(Frame); break;
			// "aim" on its own clears both values. One word sets the name and clears the tag.
			case "aim": Engine.AimName = w.Length > 1 ? w[1] : null; Engine.AimTag = w.Length > 2 ? w[2] : null; break;
			case "enter": Engine.Enter(Named(rest)); Engine.Step(Frame); break;
			case "load": Engine.LoadNow(w[1]); Engine.Step(Frame); break;
			// The key must be an exact KeyCode member name. Any other name makes Enum.Parse throw.
			case "key": Input.HoldKey((KeyCode)Enum.Parse(typeof(KeyCode), w[1])); Engine.Step(Frame); break;
			case "answer": EtceteraAndroid.Answer(rest); Engine.Step(Frame); break;
			case "keyboard": TouchScreenKeyboard.Type(rest); Engine.Step(Frame); break;
			default: Console.WriteLine("! unknown command"); break;
		}
	}

	/// <summary>Types into a UIInput, or picks one of a UIPopupList's items (its onChange runs).</summary>
	static void SetInput(GameObject field, string text)
	{
		// FirstOrDefault yields null when there is no UIPopupList. The text then goes to the
		// UIInput, and it throws if that component is missing too.
		UIPopupList list = field.GetComponents<UIPopupList>().FirstOrDefault();
		if (list == null) { field.GetComponent<UIInput>().value = text; return; }
		// The item must match exactly. For example, "20" on List_GameTime fails with "no item 20
		// in List_GameTime (5, 10, 15)".
		if (!list.items.Contains(text)) throw new ArgumentException("no item " + text + " in " + field.name + " (" + string.Join(", ", list.items) + ")");
		list.value = text;
	}

	/// <summary>The active object of that name, or else an inactive one in the scene.</summary>
	static GameObject Named(string name)
	{
		// GameObject.Find sees only active objects. The fallback also scans inactive ones but
		// compares plain names, so a slash path never matches there, and the first object with a
		// repeated name wins.
		GameObject g = GameObject.Find(name) ?? Resources.FindObjectsOfTypeAll<GameObject>().FirstOrDefault(x => x.name == name);
		if (g == null) throw new ArgumentException("no object " + name);
		return g;
	}

	/// <summary>An object a finger can reach: active, by name.</summary>
	static GameObject Shown(string name)
	{
		GameObject g = GameObject.Find(name);
		if (g == null) throw new ArgumentException("no active object " + name);
		return g;
	}

	static void Show()
	{
		// FindObjectsOfType returns only active objects, so panels still marked off are not
		// listed.
		foreach (UIPanel p in UnityEngine.Object.FindObjectsOfType<UIPanel>()) Console.WriteLine("panel " + p.name);
		foreach (GameObject g in UnityEngine.Object.FindObjectsOfType<GameObject>())
			if (g.name.StartsWith("Panel") || g.name.StartsWith("Popup")) Console.WriteLine("panel " + g.name);
		foreach (UILabel l in UnityEngine.Object.FindObjectsOfType<UILabel>())
			if (!string.IsNullOrEmpty(l.text)) Console.WriteLine("label " + l.name + ": " + l.text);
		foreach (TextMesh t in UnityEngine.Object.FindObjectsOfType<TextMesh>())
			if (!string.IsNullOrEmpty(t.text)) Console.WriteLine("text " + t.name + ": " + t.text);
		// Only sources that are playing are listed, by clip name.
		foreach (AudioSource a in UnityEngine.Object.FindObjectsOfType<AudioSource>())
			if (a.isPlaying) Console.WriteLine("sound " + a.clip.name + ": volume " + a.volume);
	}

	static void Call(string typeName, string method, string[] args)
	{
		Type type = Engine.TypeByName(typeName);
		// The first public method with that name and argument count is used. If none matches,
		// First throws InvalidOperationException.
		MethodInfo m = type.GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static)
			.First(x => x.Name == method && x.GetParameters().Length == args.Length);
		// An instance method runs on the first live object of that type that FindObjectOfType
		// returns.
		UnityEngine.Object target = m.IsStatic ? null : UnityEngine.Object.FindObjectOfType(type);
		if (!m.IsStatic && target == null) throw new ArgumentException("no live " + typeName);
		object[] values = m.GetParameters().Select((p, i) => Arg(p.ParameterType, args[i])).ToArray();
		object r = m.Invoke(target, values);
		// A returned class other than string or a Unity object prints as "name=value" pairs when
		// it has public fields. Anything else prints by ToString, and null prints as "null".
		if (m.ReturnType != typeof(void)) Console.WriteLine("= " + (r != null && r.GetType().IsClass && !(r is string) && !(r is UnityEngine.Object) && r.GetType().GetFields().Length > 0
			? string.Join(", ", r.GetType().GetFields().Select(f => f.Name + "=" + f.GetValue(r))) : r ?? "null"));
	}

	static object Arg(Type type, string text)
	{
		if (type == typeof(GameObject)) return Named(text);
		// Component arguments are looked up on the object of that name. GetComponent gives null
		// when the object lacks one.
		if (typeof(Component).IsAssignableFrom(type)) return Named(text).GetComponent(type);
		// Every other parameter type is converted from the text by Engine.Convert.
		return Engine.Convert(type, text);
	}
}
