// Stand-in for Unity's serializer: which fields are serialized, creating [Serializable] members,
// copying field values on Instantiate, and blank placeholders for missing scene content (DESIGN.md).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	static class Serializer
	{
		const BindingFlags Inst = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		static readonly Dictionary<Type, FieldInfo[]> cache = new Dictionary<Type, FieldInfo[]>();
		/// <summary>Fields a spec set to null on purpose (value <c>null</c>): they get no placeholder.</summary>
		internal static readonly List<KeyValuePair<object, FieldInfo>> Nulls = new List<KeyValuePair<object, FieldInfo>>();

		/// <summary>Serialized fields: public or [SerializeField], not static, const, readonly or [NonSerialized].</summary>
		internal static FieldInfo[] Fields(Type type)
		{
			FieldInfo[] r;
			if (cache.TryGetValue(type, out r)) return r;
			var list = new List<FieldInfo>();
			for (Type b = type; b != null && b != typeof(Object) && b != typeof(object); b = b.BaseType)
				foreach (FieldInfo f in b.GetFields(Inst))
					if ((f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && !f.IsInitOnly && !f.IsNotSerialized && !f.IsDefined(typeof(NonSerializedAttribute), false))
						list.Add(f);
			return cache[type] = list.ToArray();
		}
		internal static FieldInfo Field(Type type, string name) { return Fields(type).FirstOrDefault(f => f.Name == name); }

		static bool PlainClass(Type t)
		{
			return t.IsClass && !t.IsAbstract && t != typeof(string) && !typeof(Object).IsAssignableFrom(t)
				&& t.IsDefined(typeof(SerializableAttribute), false) && !t.IsGenericType && t.GetConstructor(Type.EmptyTypes) != null;
		}
		static Type ListElement(Type t) { return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) ? t.GetGenericArguments()[0] : null; }

		/// <summary>Creates the null [Serializable] members of a new component, and fills null slots of their arrays, as Unity does.</summary>
		internal static void Fill(object target) { Fill(target, 0); }
		static void Fill(object target, int depth)
		{
			if (depth > 7) return;
			foreach (FieldInfo f in Fields(target.GetType()))
			{
				Type t = f.FieldType;
				object v = f.GetValue(target);
				if (PlainClass(t))
				{
					if (v == null) { v = Activator.CreateInstance(t); f.SetValue(target, v); }
					Fill(v, depth + 1);
				}
				else if (t.IsArray && t.GetArrayRank() == 1)
				{
					Type e = t.GetElementType();
					if (v == null) { v = Array.CreateInstance(e, 0); f.SetValue(target, v); }
					if (PlainClass(e))
						for (int i = 0; i < ((Array)v).Length; i++)
						{
							if (((Array)v).GetValue(i) == null) ((Array)v).SetValue(Activator.CreateInstance(e), i);
							Fill(((Array)v).GetValue(i), depth + 1);
						}
				}
				else if (ListElement(t) != null)
				{
					Type e = ListElement(t);
					if (v == null) { v = Activator.CreateInstance(t); f.SetValue(target, v); }
					IList l = (IList)v;
					if (PlainClass(e))
						for (int i = 0; i < l.Count; i++)
						{
							if (l[i] == null) l[i] = Activator.CreateInstance(e);
							Fill(l[i], depth + 1);
						}
				}
			}
		}

		/// <summary>Copies serialized values from the original component to its clone; references inside the cloned hierarchy point at the clones.</summary>
		internal static void Copy(Component from, Component to, Dictionary<object, object> map)
		{
			foreach (FieldInfo f in Fields(from.GetType())) f.SetValue(to, CopyValue(f.GetValue(from), map, 0));
			Fill(to);
		}

		static object CopyValue(object v, Dictionary<object, object> map, int depth)
		{
			if (v == null) return null;
			if (v is Object) { object m; return map.TryGetValue(v, out m) ? m : v; }
			Type t = v.GetType();
			if (t.IsArray)
			{
				Array a = (Array)v, n = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) n.SetValue(CopyValue(a.GetValue(i), map, depth + 1), i);
				return n;
			}
			if (ListElement(t) != null)
			{
				IList l = (IList)Activator.CreateInstance(t);
				foreach (object o in (IList)v) l.Add(CopyValue(o, map, depth + 1));
				return l;
			}
			if (PlainClass(t) && depth < 8)
			{
				object n = Activator.CreateInstance(t);
				foreach (FieldInfo f in Fields(t)) f.SetValue(n, CopyValue(f.GetValue(v), map, depth + 1));
				return n;
			}
			return v;
		}

		/// <summary>
		/// Gives every null serialized field of a scene root or placeholder-prefab component that refers
		/// to a UnityEngine.Object a blank placeholder named after the field (a component type declared
		/// in the same spec gets that declared component).
		/// </summary>
		internal static void Placeholders(Component c, List<Component> declared, int depth)
		{
			if (Object.Alive(c)) Placeholders(c, c.transform, declared, depth);
		}

		/// <summary>Also reaches into [Serializable] members; their placeholders sit under an object named after the member.</summary>
		static void Placeholders(object target, Transform parent, List<Component> declared, int depth)
		{
			if (depth > 3) return;
			foreach (FieldInfo f in Fields(target.GetType()))
			{
				object v = f.GetValue(target);
				if (typeof(Object).IsAssignableFrom(f.FieldType))
				{
					if (v as Object == null && !Nulls.Any(n => ReferenceEquals(n.Key, target) && n.Value == f)) f.SetValue(target, PlaceholderFor(f.FieldType, f.Name, parent, declared, depth));
				}
				else if (v is Array && PlainClass(f.FieldType.GetElementType()))
				{
					// Elements of an array of [Serializable] members (given a length by the spec): under Name0, Name1...
					Array a = (Array)v;
					for (int i = 0; i < a.Length; i++)
						if (a.GetValue(i) != null) Placeholders(a.GetValue(i), (parent.Find(f.Name + i) ?? Engine.Placeholder(f.Name + i, typeof(GameObject), parent).transform), declared, depth + 1);
				}
				else if (v != null && PlainClass(f.FieldType))
				{
					// A member's widgets sit inside its panel (its panel or obj) where the scene gives one.
					Transform holder = Holder(v) ?? parent;
					Transform group = holder.Find(f.Name);
					if (group == null) group = Engine.Placeholder(f.Name, typeof(GameObject), holder).transform;
					Placeholders(v, group, declared, depth + 1);
					// A member with nothing to stand in for leaves no object (it would count as a child).
					if (group.childCount == 0 && group.gameObject.placeholder) Engine.DestroyNow(group.gameObject);
				}
			}
		}

		/// <summary>The object a member's panel or obj field names, if the scene set it (not a placeholder).</summary>
		static Transform Holder(object member)
		{
			foreach (string name in new[] { "panel", "obj" })
			{
				FieldInfo f = Field(member.GetType(), name);
				object v = f == null ? null : f.GetValue(member);
				GameObject g = v is Component && Object.Alive((Component)v) ? ((Component)v).gameObject : v as GameObject;
				if (Object.Alive(g) && !g.placeholder) return g.transform;
			}
			return null;
		}

		internal static Object PlaceholderFor(Type type, string name, Transform parent, List<Component> declared, int depth)
		{
			if (declared != null && typeof(Component).IsAssignableFrom(type))
			{
				// Only an unambiguous one: with several declared (buttons, labels) the field is not known.
				Component[] d = declared.Where(x => Object.Alive(x) && x.GetType() == type).ToArray();
				if (d.Length == 1) return d[0];
			}
			if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
			{
				if (type.IsAbstract || type.IsInterface) return null;
				GameObject g = Engine.Placeholder(name, type, parent);
				// A GameObject field mostly holds a panel or popup that code shows when needed.
				if (type == typeof(GameObject)) { g.activeSelfValue = false; return g; }
				Component made = g.GetComponent(type);
				foreach (Component x in g.components.ToArray()) if (!(x is Transform)) Placeholders(x, declared, depth + 1);
				return made;
			}
			if (type.IsAbstract) return null;
			Object blank = (Object)Activator.CreateInstance(type, true);
			blank.name = name;
			return blank;
		}
	}
}
