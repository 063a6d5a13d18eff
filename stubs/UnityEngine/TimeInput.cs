// Stand-in for the Unity engine's Time, Input (keys, mouse buttons, touches fed by the host), KeyCode and Screen.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time
	{
		internal static double now, real;
		public static float time { get { return (float)now; } }
		public static float deltaTime { get; internal set; }
		public static float unscaledDeltaTime { get; private set; }
		public static float timeScale { get; set; } = 1;
		/// <summary>
		/// Fixed at 0.02 seconds with no setter in this stub, unlike Unity, where a script can set
		/// it.
		/// </summary>
		public static float fixedDeltaTime { get; } = 0.02f;
		internal static int frameCount { get; private set; }

		internal static void Advance(float dt)
		{
			frameCount++;
			unscaledDeltaTime = dt;
			deltaTime = dt * timeScale;
			now += deltaTime;
			real += dt;
		}

		internal static void Reset()
		{
			now = real = 0;
			deltaTime = unscaledDeltaTime = 0;
			timeScale = 1;
			frameCount = 0;
		}
	}

	public enum TouchPhase { Began, Stationary, Ended }

	public struct Touch
	{
		public int fingerId { get; }
		public TouchPhase phase { get; internal set; }
	}

	/// <summary>Input that the host gives: keys pressed one frame and released the next; a tap's touch
	/// begins, stays down for its hold time of game time, then ends.</summary>
	public static class Input
	{
		internal static readonly List<KeyCode> pending = new List<KeyCode>();
		internal static bool tap;
		internal static float hold;
		static readonly HashSet<KeyCode> down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
		static readonly List<KeyCode> releasing = new List<KeyCode>();
		static Touch[] current = new Touch[0];
		static bool touching;
		static double releaseAt;

		internal static void Update()
		{
			down.Clear();
			up.Clear();
			up.UnionWith(releasing);
			releasing.Clear();
			down.UnionWith(pending);
			releasing.AddRange(pending);
			pending.Clear();
			if (tap) {
				current = new[] { new Touch { phase = TouchPhase.Began } };
				releaseAt = Time.now + hold;
			}
			else if (touching && Time.now < releaseAt) current = new[] { new Touch { phase = TouchPhase.Stationary } };
			else if (touching) current = new[] { new Touch { phase = TouchPhase.Ended } };
			else current = new Touch[0];
			touching = current.Length > 0 && current[0].phase != TouchPhase.Ended;
			tap = false;
		}

		internal static void Clear()
		{
			pending.Clear();
			releasing.Clear();
			down.Clear();
			up.Clear();
			tap = touching = false;
			current = new Touch[0];
		}

		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
		public static bool GetMouseButtonDown(int button) { return GetKeyDown(KeyCode.Mouse0 + button); }
		public static bool GetMouseButtonUp(int button) { return GetKeyUp(KeyCode.Mouse0 + button); }
		public static int touchCount { get { return current.Length; } }
		public static Touch[] touches { get { return (Touch[])current.Clone(); } }
	}

	public enum KeyCode
	{
		None = 0, Return = 13, Escape = 27,
		Mouse0 = 323
	}

	public static class Screen
	{
		/// <summary>
		/// A fixed 1920 by 1080 screen in this stub, unlike Unity, which reports the real window
		/// size.
		/// </summary>
		public static int width { get { return 1920; } }
		public static int height { get { return 1080; } }
	}
}
