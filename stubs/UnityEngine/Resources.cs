// Stand-in for the Unity engine's Resources: prefabs from Resources/<path>.xml (the project's prefab format)
// and text assets from Resources/<path>.json or .txt.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml;
using System.Xml.Linq;

namespace UnityEngine
{
	public static class Resources
	{
		static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

		internal static string Folder { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

		public static Object Load(string path) { return Load(path, typeof(Object)); }

		/// <summary>The same template for the same path: a prefab (not in the scene) or a text asset; null if missing.</summary>
		public static Object Load(string path, Type systemTypeInstance)
		{
			string key = systemTypeInstance.FullName + ":" + path;
			Object found;
			if (cache.TryGetValue(key, out found)) return found;
			// Unlike Unity, which loads assets built into the player, this stub reads files from a
			// Resources folder beside the program. A GameObject comes from <path>.xml, built by
			// Prefab. A TextAsset comes only from <path>.json, then <path>.txt, whereas Unity also
			// takes other text extensions such as .bytes, .csv or .xml.
			string file = Path.Combine(Folder, path);
			if (systemTypeInstance.IsAssignableFrom(typeof(GameObject)) && File.Exists(file + ".xml"))
				found = Prefab.Build(file + ".xml");
			else if (systemTypeInstance.IsAssignableFrom(typeof(TextAsset)))
				foreach (string ext in new[] { ".json", ".txt" })
					if (found == null && File.Exists(file + ext))
						found = new TextAsset { name = Path.GetFileName(path), content = File.ReadAllText(file + ext) };
			if (found != null) cache[key] = found;
			return found;
		}

		internal static void Clear() { cache.Clear(); }
	}

	/// <summary>Builds a template GameObject tree from a prefab XML file.</summary>
	static class Prefab
	{
		static readonly Dictionary<string, List<Type>> types = new Dictionary<string, List<Type>>();
		static int indexed;
		static readonly Dictionary<string, Object> art = new Dictionary<string, Object>();
		const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		internal static GameObject Build(string file)
		{
			List<KeyValuePair<Component, XElement>> parts = new List<KeyValuePair<Component, XElement>>();
			try {
				GameObject root = MakeObject(XDocument.Load(file, LoadOptions.SetLineInfo).Root, null, parts);
				foreach (KeyValuePair<Component, XElement> p in parts)
					Fill(p.Key, p.Value, root);
				return root;
			} catch (Exception e) {
				throw new PrefabException(file + ": " + e.Message);
			}
		}

		class PrefabException : Exception { public PrefabException(string m) : base(m) { } }

		static Exception Bad(string what, XObject where)
		{
			IXmlLineInfo line = where;
			return new PrefabException("line " + line.LineNumber + ": " + what);
		}

		static GameObject MakeObject(XElement el, Transform parent, List<KeyValuePair<Component, XElement>> parts)
		{
			if (el.Name.LocalName != "GameObject") throw Bad("expected a GameObject element, found " + el.Name, el);
			GameObject go = new GameObject("GameObject", true);
			if (parent != null) go.transform.Attach(parent);
			foreach (XAttribute a in el.Attributes()) {
				string v = a.Value;
				switch (a.Name.LocalName) {
				case "name": go.name = v; break;
				case "active": go.SetSelf(!v.Equals("false", StringComparison.OrdinalIgnoreCase)); break;
				case "layer": go.layer = int.Parse(v, CultureInfo.InvariantCulture); break;
				case "tag": go.tag = v; break;
				case "position": go.transform.localPosition = (Vector3)Parse(v, typeof(Vector3), null, a); break;
				default: throw Bad("unknown GameObject attribute " + a.Name, a);
				}
			}
			foreach (XElement child in el.Elements()) {
				if (child.Name.LocalName == "GameObject") { MakeObject(child, go.transform, parts); continue; }
				Type t = FindType(child.Name.LocalName, typeof(Component));
				if (t == null) throw Bad("no component class " + child.Name, child);
				Component c = go.Add(t);
				parts.Add(new KeyValuePair<Component, XElement>(c, child));
			}
			return go;
		}

		/// <summary>Sets the members named by the element's attributes, and list fields from its child elements.</summary>
		static void Fill(object target, XElement el, GameObject root)
		{
			Type type = target.GetType();
			foreach (XAttribute a in el.Attributes()) {
				if (target is UI.Button && a.Name.LocalName == "onClick") { ((UI.Button)target).clickMessage = a.Value; continue; }
				MemberInfo m = Member(type, a.Name.LocalName);
				if (m == null) throw Bad(type.Name + " has no field " + a.Name, a);
				Set(target, m, Parse(a.Value, TypeOf(m), root, a));
			}
			foreach (XElement list in el.Elements()) {
				MemberInfo m = Member(type, list.Name.LocalName);
				if (m == null) throw Bad(type.Name + " has no field " + list.Name, list);
				Type ft = TypeOf(m), item = ItemType(ft);
				if (item == null) throw Bad(list.Name + " is not a list or array", list);
				List<object> items = new List<object>();
				foreach (XElement e in list.Elements()) {
					Type t = FindType(e.Name.LocalName, item);
					if (t == null) throw Bad("no class " + e.Name + " fitting " + item.Name, e);
					object o = Engine.Create(t);
					Fill(o, e, root);
					items.Add(o);
				}
				Set(target, m, Collection(ft, item, items));
			}
		}

		static MemberInfo Member(Type type, string name)
		{
			for (Type t = type; t != null && t != typeof(Object); t = t.BaseType) {
				FieldInfo f = t.GetField(name, Members);
				if (f != null && !f.IsStatic && (f.IsPublic || f.IsDefined(typeof(SerializeField), false))) return f;
			}
			return null;
		}

		static Type TypeOf(MemberInfo m) { return ((FieldInfo)m).FieldType; }

		static void Set(object target, MemberInfo m, object value)
		{
			((FieldInfo)m).SetValue(target, value);
		}

		static Type ItemType(Type t)
		{
			if (t.IsArray) return t.GetElementType();
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return t.GetGenericArguments()[0];
			return null;
		}

		static object Collection(Type t, Type item, List<object> items)
		{
			if (t.IsArray) {
				Array a = Array.CreateInstance(item, items.Count);
				for (int i = 0; i < items.Count; i++) a.SetValue(items[i], i);
				return a;
			}
			IList l = (IList)Activator.CreateInstance(t);
			foreach (object o in items) l.Add(o);
			return l;
		}

		static object Parse(string v, Type t, GameObject root, XObject where)
		{
			CultureInfo c = CultureInfo.InvariantCulture;
			Type item = ItemType(t);
			if (item != null)
				return Collection(t, item, v.Length == 0 ? new List<object>() : v.Split(';').Select(s => Parse(s.Trim(), item, root, where)).ToList());
			if (t == typeof(string)) return v;
			if (t == typeof(bool)) return bool.Parse(v);
			if (t.IsEnum) return Enum.Parse(t, v, true);
			if (t.IsPrimitive) return Convert.ChangeType(v, t, c);
			if (t == typeof(Vector2) || t == typeof(Vector3) || t == typeof(Color)) {
				float[] f = v.Split(',').Select(s => float.Parse(s.Trim(), c)).ToArray();
				float F(int i, float d) { return i < f.Length ? f[i] : d; }
				if (t == typeof(Vector2)) return new Vector2(F(0, 0), F(1, 0));
				if (t == typeof(Vector3)) return new Vector3(F(0, 0), F(1, 0), F(2, 0));
				return new Color(F(0, 0), F(1, 0), F(2, 0), F(3, 1));
			}
			if (t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t)) {
				GameObject go = root;
				if (v.Length > 0)
					foreach (string part in v.Split('/')) {
						Transform next = null;
						foreach (Transform ch in go.transform.children) if (ch.name == part) { next = ch; break; }
						if (next == null) throw Bad("no object at path '" + v + "'", where);
						go = next.gameObject;
					}
				if (t == typeof(GameObject)) return go;
				Component comp = go.GetComponent(t);
				if (comp == null) throw Bad("no " + t.Name + " on '" + v + "'", where);
				return comp;
			}
			// Any other asset reference, such as a material or texture, becomes a blank object
			// made in this stub and named by the attribute's text. It is kept once per type and
			// name, so equal names share one object, where Unity would link the real asset.
			if (typeof(Object).IsAssignableFrom(t)) {
				Object placeholder;
				string key = t.FullName + ":" + v;
				if (!art.TryGetValue(key, out placeholder)) {
					art[key] = placeholder = (Object)Engine.Create(t);
					placeholder.name = v;
				}
				return placeholder;
			}
			// A small engine struct that wraps one number (LayerMask): the number.
			FieldInfo inner = t.IsValueType ? t.GetField("value") : null;
			if (inner != null && inner.FieldType.IsPrimitive) {
				object box = Activator.CreateInstance(t);
				inner.SetValue(box, Parse(v, inner.FieldType, root, where));
				return box;
			}
			throw Bad("can't read a " + t.Name + " from '" + v + "'", where);
		}

		/// <summary>A class by simple name over every loaded assembly (and those they reference).</summary>
		static Type FindType(string name, Type baseType)
		{
			for (int pass = 0; pass < 2; pass++) {
				Assembly[] loaded = AppDomain.CurrentDomain.GetAssemblies();
				if (loaded.Length != indexed) {
					indexed = loaded.Length;
					types.Clear();
					foreach (Assembly a in loaded) {
						Type[] all;
						try { all = a.GetTypes(); } catch (ReflectionTypeLoadException e) { all = e.Types.Where(x => x != null).ToArray(); }
						foreach (Type x in all) {
							List<Type> same;
							if (!types.TryGetValue(x.Name, out same)) types[x.Name] = same = new List<Type>();
							same.Add(x);
						}
					}
				}
				List<Type> named;
				if (types.TryGetValue(name, out named)) {
					Type t = named.Where(x => baseType.IsAssignableFrom(x) && !x.IsAbstract).OrderBy(x => x.IsNested).FirstOrDefault();
					if (t != null) return t;
				}
				if (pass == 0)
					foreach (Assembly a in loaded)
						foreach (AssemblyName r in a.GetReferencedAssemblies())
							try { Assembly.Load(r); } catch (Exception) { }
			}
			return null;
		}
	}
}
