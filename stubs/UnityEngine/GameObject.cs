// Stand-in for the Unity engine's GameObject, Component, Behaviour and MonoBehaviour (plain, headless).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> comps = new List<Component>();
		readonly Transform tr;
		bool self = true;
		/// <summary>inScene: part of the scene (not a Resources template); live: active state last told to the components.</summary>
		internal bool inScene, live, keep;
		public int layer;
		public string tag = "Untagged";

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, true) { Engine.AddToScene(this); }

		/// <summary>An object outside the scene (a template, or a clone before it is placed).</summary>
		internal GameObject(string name, bool detached)
		{
			this.name = name;
			tr = new Transform();
			tr.go = this;
			comps.Add(tr);
		}

		public Transform transform { get { return tr; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return self; } }
		public bool activeInHierarchy { get { return inScene && !destroyed && ActiveChain; } }
		/// <summary>Active by its own flag and its parents' flags, in or out of the scene.</summary>
		internal bool ActiveChain { get { return self && (tr.parent == null || tr.parent.gameObject.ActiveChain); } }

		internal void SetSelf(bool value) { self = value; }

		public void SetActive(bool value)
		{
			if (self == value) return;
			self = value;
			Engine.Refresh(this);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		internal Component AddComponent(Type type)
		{
			Component c = Add(type);
			if (c is MonoBehaviour && live) Engine.Activate((MonoBehaviour)c);
			return c;
		}

		/// <summary>Adds a component without waking it (required components first).</summary>
		internal Component Add(Type type)
		{
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(r.type) == null) AddComponent(r.type);
			Component c = (Component)Engine.Create(type);
			c.go = this;
			comps.Add(c);
			return c;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in comps)
				if (c is T) return (T)(object)c;
			return default(T);
		}

		internal Component GetComponent(Type type)
		{
			foreach (Component c in comps)
				if (type.IsInstanceOfType(c)) return c;
			return null;
		}

		public T GetComponentInChildren<T>()
		{
			T[] all = GetComponentsInChildren<T>();
			return all.Length > 0 ? all[0] : default(T);
		}

		/// <summary>Depth first, this object first, active objects only.</summary>
		public T[] GetComponentsInChildren<T>()
		{
			List<T> found = new List<T>();
			Collect(this, found);
			return found.ToArray();
		}

		static void Collect<T>(GameObject go, List<T> found)
		{
			if (!go.ActiveChain) return;
			foreach (Component c in go.comps)
				if (c is T) found.Add((T)(object)c);
			foreach (Transform child in go.tr.children)
				Collect(child.gameObject, found);
		}

		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }

		/// <summary>Calls the method on every script of this object that has it (not on inactive objects).</summary>
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			if (activeInHierarchy)
				foreach (Component c in comps.ToArray())
					if (c is MonoBehaviour && !c.destroyed && Engine.Message(c.GetType(), methodName) != null) {
						Engine.Call((MonoBehaviour)c, methodName, value);
					}
		}

		/// <summary>An active object by name, or by path ("A/B").</summary>
		public static GameObject Find(string name)
		{
			string[] parts = name.Split('/');
			foreach (GameObject go in Engine.AllObjects()) {
				GameObject hit = Engine.Walk(go, parts);
				if (hit != null && hit.activeInHierarchy) return hit;
			}
			return null;
		}
	}

	public class Component : Object
	{
		internal GameObject go;
		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go == null ? null : go.transform; } }
		public override string name { get { return go == null ? base.name : go.name; } set { if (go != null) go.name = value; } }
		public string tag { get { return go.tag; } }

		public T GetComponent<T>() { return go.GetComponent<T>(); }

		public void SendMessage(string methodName, SendMessageOptions options) { go.SendMessage(methodName, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { go.SendMessage(methodName, value, options); }
	}

	public class Behaviour : Component
	{
		internal bool en = true;

		/// <summary>A disabled script gets no Update and gets OnDisable; enabling it again gives OnEnable.</summary>
		public bool enabled
		{
			get { return en; }
			set {
				if (en == value) return;
				en = value;
				MonoBehaviour mb = this as MonoBehaviour;
				if (mb == null || !mb.awoken || !go.live) return;
				if (value) Engine.Activate(mb);
				else Engine.Deactivate(mb, false);
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		/// <summary>awoken: Awake ran; started: Start ran; enabledCalled: OnEnable ran without an OnDisable since.</summary>
		internal bool awoken, started, enabledCalled;

		public void Invoke(string methodName, float time) { Engine.invokes.Add(new Engine.Invocation { owner = this, method = methodName, due = Time.now + time }); }
		public void CancelInvoke(string methodName) { Engine.invokes.RemoveAll(i => i.owner == (object)this && i.method == methodName); }

		/// <summary>Runs the routine at once up to its first yield, then frame by frame.</summary>
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (!gameObject.activeInHierarchy) {
				Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
				return null;
			}
			return Engine.Start(this, routine);
		}

		public static void print(object message) { Debug.Log(message); }
	}
}
