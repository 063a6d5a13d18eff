// Stand-in for the Unity engine's Object base class (naming, cloning, destroying, finding), plus the
// small attribute, enum and art placeholder types that scripts name.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string objName = "";
		internal bool destroyed;

		public virtual string name { get { return objName; } set { objName = value; } }

		static bool Alive(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
		public static bool operator ==(Object a, Object b)
		{
			if (ReferenceEquals(a, null) || ReferenceEquals(b, null))
				return !Alive(a) && !Alive(b);
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return Alive(o); }
		public override bool Equals(object o) { return this == o as Object; }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		public static Object Instantiate(Object original) { return Cloner.Clone(original, null); }
		public static T Instantiate<T>(T original) where T : Object { return (T)Cloner.Clone(original, null); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Cloner.Clone(original, root => { root.localPosition = position; root.localRotation = rotation; });
		}

		/// <summary>Destroys at the end of the frame.</summary>
		public static void Destroy(Object obj) { if (obj) Engine.pendingDestroy.Add(obj); }
		/// <summary>Destroys after t seconds of scaled time.</summary>
		public static void Destroy(Object obj, float t) { if (obj) Engine.delayedDestroy.Add(new KeyValuePair<double, Object>(Time.now + t, obj)); }
		public static void DestroyImmediate(Object obj) { Engine.Kill(obj); }

		/// <summary>Keeps the object's root across scene loads.</summary>
		public static void DontDestroyOnLoad(Object obj)
		{
			GameObject go = obj as GameObject;
			if (go != null) go.transform.root.gameObject.keep = true;
		}

		/// <summary>Components of that type on active objects of the scene, in hierarchy order.</summary>
		public static T[] FindObjectsOfType<T>() where T : Object
		{
			List<T> found = new List<T>();
			foreach (GameObject go in Engine.AllObjects())
				if (go.activeInHierarchy)
					foreach (Component c in go.comps)
						if (c is T) found.Add((T)(Object)c);
			return found.ToArray();
		}
	}

	/// <summary>Copies a hierarchy the way the engine's Instantiate does.</summary>
	static class Cloner
	{
		static readonly Assembly engine = typeof(Object).Assembly;

		/// <summary>place sets the copy's root transform before it wakes.</summary>
		internal static Object Clone(Object original, Action<Transform> place)
		{
			if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject src = (GameObject)original;
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			GameObject copy = CopyTree(src, map);
			foreach (KeyValuePair<object, object> pair in map)
				if (pair.Key is Component && !(pair.Key is Transform)) {
					CopyFields(pair.Key, pair.Value, map, 0);
					if (pair.Key is Behaviour) ((Behaviour)pair.Value).en = ((Behaviour)pair.Key).en;
				}
			copy.name = src.name + "(Clone)";
			if (place != null) place(copy.transform);
			Engine.AddToScene(copy);
			return copy;
		}

		static GameObject CopyTree(GameObject src, Dictionary<object, object> map)
		{
			GameObject dst = new GameObject(src.name, false);
			dst.layer = src.layer;
			dst.tag = src.tag;
			dst.SetSelf(src.activeSelf);
			map[src] = dst;
			map[src.transform] = dst.transform;
			dst.transform.CopyLocal(src.transform);
			foreach (Component c in src.comps) {
				if (c is Transform) continue;
				Component n = (Component)Engine.Create(c.GetType());
				n.go = dst;
				dst.comps.Add(n);
				map[c] = n;
			}
			foreach (Transform child in src.transform)
				CopyTree(child.gameObject, map).transform.Attach(dst.transform);
			return dst;
		}

		/// <summary>Engine-side classes copy all their fields; scripts copy public and [SerializeField] ones.</summary>
		internal static void CopyFields(object src, object dst, Dictionary<object, object> map, int depth)
		{
			for (Type t = src.GetType(); t != null && t != typeof(object) && t != typeof(Object); t = t.BaseType) {
				if (t == typeof(MonoBehaviour) || t == typeof(Component)) break;
				bool all = t.Assembly == engine;
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (f.IsInitOnly) continue;
					if (!all && (!(f.IsPublic || f.IsDefined(typeof(SerializeField), false)) || !Serialized(f.FieldType))) continue;
					f.SetValue(dst, CloneValue(f.GetValue(src), map, depth));
				}
			}
		}

		internal static bool Serialized(Type t)
		{
			if (t.IsArray) return Serialized(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serialized(t.GetGenericArguments()[0]);
			return t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || Data(t)
				|| t.IsValueType && t.Assembly == engine;
		}

		/// <summary>A plain data class whose objects are copied with the component.</summary>
		static bool Data(Type t)
		{
			return !typeof(Object).IsAssignableFrom(t) && !typeof(Delegate).IsAssignableFrom(t) && !t.IsGenericType
				&& (t.IsDefined(typeof(SerializableAttribute), false) && t.Assembly != typeof(object).Assembly || t.Assembly == engine && t.IsClass);
		}

		static object CloneValue(object v, Dictionary<object, object> map, int depth)
		{
			if (v == null) return null;
			object mapped;
			if (v is Object) return map.TryGetValue(v, out mapped) ? mapped : v;
			Type t = v.GetType();
			if (t.IsValueType || v is string || depth > 8) return v;
			if (v is Array) {
				Array a = (Array)v, n = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) n.SetValue(CloneValue(a.GetValue(i), map, depth + 1), i);
				return n;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) {
				IList l = (IList)Activator.CreateInstance(t);
				foreach (object x in (IList)v) l.Add(CloneValue(x, map, depth + 1));
				return l;
			}
			if (!Data(t)) return v;
			object copy = Engine.Create(t);
			CopyFields(v, copy, map, depth + 1);
			return copy;
		}
	}

	public enum SendMessageOptions { DontRequireReceiver }

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute { }

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }

	/// <summary>AddComponent adds the named components first when they are missing.</summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		internal readonly Type type;
		public RequireComponent(Type type) { this.type = type; }
	}

	/// <summary>Art placeholder: a sprite with only its name.</summary>
	public class Sprite : Object { }

	/// <summary>Art placeholder: a sound with only its name; it holds no samples, so its length is 0.</summary>
	public class AudioClip : Object
	{
		public float length { get { return 0; } }
	}

	/// <summary>A text file from Resources.</summary>
	public class TextAsset : Object
	{
		internal string content = "";
		public string text { get { return content; } }
	}

	/// <summary>A curve asset; the scripts only hold it.</summary>
	public class AnimationCurve { }
}
