// Stand-in for the Unity engine's player loop: the scene, life cycle messages, coroutines, Invoke,
// Destroy, scene loading, and EngineHost, the host's handle on all of it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>A running routine; a routine that yields it waits until it has ended.</summary>
	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator body;
		internal Func<bool> ready;
		internal bool done;
		/// <summary>The routine that yielded this one; it resumes as soon as this one ends.</summary>
		internal Coroutine waiter;
	}

	/// <summary>Waits that many seconds of scaled time.</summary>
	public sealed class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	/// <summary>The host's handle on the engine: frames, input, scenes, lookups.</summary>
	public static class EngineHost
	{
		public static bool QuitRequested;

		/// <summary>Destroys every object, clears timers, input, time and the loaded scene; reloads PlayerPrefs.</summary>
		public static void Reset() { Engine.Reset(); }

		/// <summary>The scene's index is its registration order.</summary>
		public static void RegisterScene(string name, Action build) { Engine.scenes.Add(new KeyValuePair<string, Action>(name, build)); }

		public static void Frame() { Engine.Frame(); }

		/// <summary>The app leaves the screen: every running script hears OnApplicationPause.</summary>
		public static void Pause() { Engine.Each("OnApplicationPause", false); }

		/// <summary>Runs frames until that much unscaled time has passed (or the game quits).</summary>
		public static void Run(float seconds)
		{
			double end = Time.real + seconds - 1e-6;
			while (Time.real < end && !QuitRequested) Engine.Frame();
		}

		public static void Key(KeyCode k) { Input.pending.Add(k); }
		public static void Tap(float hold = 0) { Input.pending.Add(KeyCode.Mouse0); Input.tap = true; Input.hold = hold; }

		/// <summary>A Button: its click if interactable. Otherwise OnClick is sent (the UI kit's way) when something takes it.
		/// As in a frame's input handling, a scene that the click loads comes at the end of the next frame.</summary>
		public static bool Click(GameObject go)
		{
			Engine.inFrame = true;
			try { return Press(go); } finally { Engine.inFrame = false; }
		}

		static bool Press(GameObject go)
		{
			if (!go || !go.activeInHierarchy) return false;
			UI.Button button = go.GetComponent<UI.Button>();
			if (button != null) return button.Press();
			Collider c = go.GetComponent<Collider>();
			if (c != null && !c.enabled) return false;
			bool taken = false;
			foreach (Component m in go.comps) taken |= m is MonoBehaviour && Engine.Message(m.GetType(), "OnClick") != null;
			go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
			return taken;
		}

		/// <summary>An active object by its full path from a scene root, e.g. "UIRoot/MainMenu(Clone)/Play".</summary>
		public static GameObject Find(string path)
		{
			string[] parts = path.Trim('/').Split('/');
			foreach (GameObject root in Engine.roots.ToArray()) {
				GameObject hit = Engine.Walk(root, parts);
				if (hit != null && hit.activeInHierarchy) return hit;
			}
			return null;
		}
	}

	static class Engine
	{
		internal class Invocation { public MonoBehaviour owner; public string method; public double due; }

		internal static readonly List<GameObject> roots = new List<GameObject>();
		internal static readonly List<Object> pendingDestroy = new List<Object>();
		internal static readonly List<KeyValuePair<double, Object>> delayedDestroy = new List<KeyValuePair<double, Object>>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		internal static readonly List<Coroutine> routines = new List<Coroutine>();
		internal static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
		static readonly Dictionary<Type, Dictionary<string, MethodInfo>> messages = new Dictionary<Type, Dictionary<string, MethodInfo>>();
		internal static bool inFrame;
		static int pendingLevel = -1;
		static double fixedLeft;

		internal static object Create(Type t)
		{
			try { return Activator.CreateInstance(t, true); }
			catch (MissingMethodException) { return System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t); }
		}

		// ---- the scene ----

		internal static void AddToScene(GameObject go)
		{
			MarkInScene(go);
			roots.Add(go);
			Refresh(go);
		}

		static void MarkInScene(GameObject go)
		{
			go.inScene = true;
			foreach (Transform c in go.transform.children) MarkInScene(c.gameObject);
		}

		/// <summary>Every scene object, depth first from the roots in order.</summary>
		internal static List<GameObject> AllObjects()
		{
			List<GameObject> all = new List<GameObject>();
			foreach (GameObject r in roots) AddTree(r, all);
			return all;
		}

		static void AddTree(GameObject go, List<GameObject> all)
		{
			all.Add(go);
			foreach (Transform c in go.transform.children) AddTree(c.gameObject, all);
		}

		internal static GameObject Walk(GameObject go, string[] parts)
		{
			if (go.name != parts[0]) return null;
			for (int i = 1; i < parts.Length && go != null; i++) {
				// "name#k" is the k-th child of that name, from 1.
				string name = parts[i];
				int k, hash = name.LastIndexOf('#');
				if (hash > 0 && int.TryParse(name.Substring(hash + 1), out k)) name = name.Substring(0, hash);
				else k = 1;
				GameObject next = null;
				foreach (Transform c in go.transform.children)
					if (c.name == name && --k == 0) { next = c.gameObject; break; }
				go = next;
			}
			return go;
		}

		// ---- life cycle ----

		/// <summary>Tells the scripts of this object and its children that they became active or inactive.</summary>
		internal static void Refresh(GameObject go)
		{
			bool now = go.activeInHierarchy;
			if (now == go.live) return;
			go.live = now;
			foreach (Component c in go.comps.ToArray()) {
				if (!(c is MonoBehaviour) || go.live != now) continue;
				if (now) Activate((MonoBehaviour)c);
				else Deactivate((MonoBehaviour)c, true);
			}
			foreach (Transform child in go.transform.children.ToArray())
				Refresh(child.gameObject);
		}

		internal static void Activate(MonoBehaviour mb)
		{
			if (mb.destroyed) return;
			if (!mb.awoken) { mb.awoken = true; Call(mb, "Awake"); }
			if (mb.en && !mb.enabledCalled && mb.go.live && !mb.destroyed) { mb.enabledCalled = true; Call(mb, "OnEnable"); }
		}

		internal static void Deactivate(MonoBehaviour mb, bool stopRoutines)
		{
			if (mb.enabledCalled) { mb.enabledCalled = false; Call(mb, "OnDisable"); }
			if (stopRoutines) StopRoutines(mb);
		}

		internal static void StopRoutines(MonoBehaviour mb)
		{
			foreach (Coroutine co in routines) if (co.owner == (object)mb) co.done = true;
			routines.RemoveAll(co => co.done);
			invokes.RemoveAll(i => i.owner == (object)mb);
		}

		/// <summary>Destroys now: OnDisable, then OnDestroy (for scripts that woke), children too.</summary>
		internal static void Kill(Object o)
		{
			if (!o) return;
			GameObject go = o as GameObject;
			Component c = o as Component;
			if (c is Transform) { Debug.LogError("Destroying the transform component is not allowed."); return; }
			if (go != null) {
				Disable(go);
				Finish(go);
				go.transform.Detach();
			} else if (c != null) {
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null) {
					Deactivate(mb, true);
					if (mb.awoken) Call(mb, "OnDestroy");
				}
				c.go.comps.Remove(c);
				c.destroyed = true;
			} else o.destroyed = true;
		}

		static void Disable(GameObject go)
		{
			go.live = false;
			foreach (Component c in go.comps.ToArray())
				if (c is MonoBehaviour) Deactivate((MonoBehaviour)c, true);
			foreach (Transform child in go.transform.children.ToArray()) Disable(child.gameObject);
		}

		static void Finish(GameObject go)
		{
			foreach (Component c in go.comps.ToArray()) {
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null && mb.awoken && !mb.destroyed) Call(mb, "OnDestroy");
				if (mb != null) StopRoutines(mb);
				c.destroyed = true;
			}
			go.destroyed = true;
			foreach (Transform child in go.transform.children.ToArray()) Finish(child.gameObject);
		}

		// ---- messages ----

		/// <summary>The most derived method of that name with at most one parameter, any access.</summary>
		internal static MethodInfo Message(Type type, string name)
		{
			Dictionary<string, MethodInfo> byName;
			if (!messages.TryGetValue(type, out byName)) messages[type] = byName = new Dictionary<string, MethodInfo>();
			MethodInfo found;
			if (byName.TryGetValue(name, out found)) return found;
			for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length <= 1 && !m.ContainsGenericParameters) { found = m; break; }
			return byName[name] = found;
		}

		/// <summary>Calls the message if the script has it; errors are logged, as the engine does.</summary>
		internal static void Call(MonoBehaviour mb, string name, object arg = null)
		{
			MethodInfo m = Message(mb.GetType(), name);
			if (m == null) return;
			ParameterInfo[] ps = m.GetParameters();
			object[] args = null;
			if (ps.Length == 1) {
				Type pt = ps[0].ParameterType;
				if (arg == null && pt.IsValueType) arg = Activator.CreateInstance(pt);
				if (arg != null && !pt.IsInstanceOfType(arg)) {
					Debug.LogError("Failed to call function " + name + " of class " + mb.GetType().Name + ": wrong parameter type " + arg.GetType().Name);
					return;
				}
				args = new object[] { arg };
			}
			try {
				IEnumerator routine = m.Invoke(mb, args) as IEnumerator;
				if (routine != null && mb.go.activeInHierarchy) Start(mb, routine);
			} catch (TargetInvocationException e) {
				Debug.LogError(e.InnerException.ToString());
			}
		}

		// ---- coroutines and timers ----

		internal static Coroutine Start(MonoBehaviour owner, IEnumerator body)
		{
			Coroutine co = new Coroutine { owner = owner, body = body };
			routines.Add(co);
			Step(co);
			return co;
		}

		static void Step(Coroutine co)
		{
			bool more;
			try { more = co.body.MoveNext(); }
			catch (Exception e) { Debug.LogError(e.ToString()); more = false; }
			if (!more || co.done) {
				co.done = true;
				routines.Remove(co);
				Coroutine w = co.waiter;
				co.waiter = null;
				if (w != null && !w.done && w.owner && w.owner.gameObject.activeInHierarchy) Step(w);
				return;
			}
			object y = co.body.Current;
			int frame = Time.frameCount;
			if (y is WaitForSeconds) {
				double until = Time.now + ((WaitForSeconds)y).seconds - 1e-5;
				co.ready = () => Time.now >= until;
			} else if (y is Coroutine) {
				Coroutine inner = (Coroutine)y;
				if (!inner.done) inner.waiter = co;
				co.ready = () => inner.done;
			} else if (y is WWW) {
				WWW www = (WWW)y;
				co.ready = () => www.isDone;
			} else co.ready = () => Time.frameCount > frame;
		}

		static void RunTimers()
		{
			foreach (KeyValuePair<double, Object> d in delayedDestroy.ToArray())
				if (Time.now >= d.Key - 1e-5) { delayedDestroy.Remove(d); pendingDestroy.Add(d.Value); }
			List<Invocation> due = invokes.FindAll(i => Time.now >= i.due - 1e-5);
			due.Sort((a, b) => a.due.CompareTo(b.due));
			foreach (Invocation i in due) {
				if (!invokes.Remove(i) || !i.owner || !i.owner.gameObject.activeInHierarchy) continue;
				if (Message(i.owner.GetType(), i.method) == null)
					Debug.LogError("Trying to Invoke method: " + i.owner.GetType().Name + "." + i.method + " couldn't be called.");
				else Call(i.owner, i.method);
			}
			foreach (Coroutine co in routines.ToArray()) {
				if (co.done) continue;
				if (!co.owner || !co.owner.gameObject.activeInHierarchy) { co.done = true; routines.Remove(co); continue; }
				if (co.ready()) Step(co);
			}
		}

		// ---- the frame ----

		/// <summary>Enabled scripts of active objects, in hierarchy order.</summary>
		static List<MonoBehaviour> Running()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject go in AllObjects())
				if (go.live)
					foreach (Component c in go.comps)
						if (c is MonoBehaviour && ((MonoBehaviour)c).en) list.Add((MonoBehaviour)c);
			return list;
		}

		internal static void Each(string message, bool start = true)
		{
			foreach (MonoBehaviour mb in Running()) {
				if (mb.destroyed || !mb.en || !mb.go.live) continue;
				if (!mb.started) {
					if (!start) continue;
					mb.started = true;
					Call(mb, "Start");
				}
				if (message != null && !mb.destroyed && mb.en && mb.go.live) Call(mb, message);
			}
		}

		internal static void Frame()
		{
			inFrame = true;
			try {
				float dt = 1f / (Application.targetFrameRate > 0 ? Application.targetFrameRate : 30);
				Time.Advance(dt);
				Input.Update();
				Each(null);
				fixedLeft += Time.deltaTime;
				float frameDelta = Time.deltaTime;
				while (fixedLeft >= Time.fixedDeltaTime - 1e-6) {
					fixedLeft -= Time.fixedDeltaTime;
					Time.deltaTime = Time.fixedDeltaTime;
					Each("FixedUpdate");
					Physics2D.Simulate(Time.fixedDeltaTime);
				}
				Time.deltaTime = frameDelta;
				RunTimers();
				Each("Update");
				Each("LateUpdate", false);
				Renderer.UpdateVisibility();
				for (int pass = 0; pass < 10 && pendingDestroy.Count > 0; pass++) {
					Object[] dying = pendingDestroy.ToArray();
					pendingDestroy.Clear();
					foreach (Object o in dying) Kill(o);
				}
			} finally {
				inFrame = false;
			}
			if (pendingLevel >= 0) {
				int level = pendingLevel;
				pendingLevel = -1;
				LoadNow(level);
			}
		}

		// ---- scenes ----

		/// <summary>Inside a frame the load waits for the end of the frame; outside one it happens now.</summary>
		internal static void LoadLevel(int index)
		{
			if (index < 0 || index >= scenes.Count) { Debug.LogError("Scene " + index + " is not registered"); return; }
			if (inFrame) pendingLevel = index;
			else LoadNow(index);
		}

		internal static void LoadLevel(string name)
		{
			int index = scenes.FindIndex(s => s.Key == name);
			if (index < 0) Debug.LogError("Scene '" + name + "' is not registered");
			else LoadLevel(index);
		}

		static void LoadNow(int index)
		{
			foreach (GameObject root in roots.ToArray())
				if (!root.keep) Kill(root);
			Application.loadedLevel = index;
			scenes[index].Value();
		}

		internal static void Reset()
		{
			foreach (GameObject root in roots.ToArray()) Kill(root);
			roots.Clear();
			pendingDestroy.Clear();
			delayedDestroy.Clear();
			invokes.Clear();
			routines.Clear();
			pendingLevel = -1;
			fixedLeft = 0;
			inFrame = false;
			Input.Clear();
			Time.Reset();
			Application.targetFrameRate = -1;
			Application.loadedLevel = -1;
			EngineHost.QuitRequested = false;
			PlayerPrefs.Load();
			Resources.Clear();
		}
	}
}
