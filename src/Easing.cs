/*
 * Ease-out curves for tween progress; Bounce reaches 1 at t = 1/2.75, then dips and comes back to
 * 1 in three shrinking arcs.
 */
using UnityEngine;

/// <summary>
/// Easing curves for tweens: t from 0 to 1 gives 0 to 1.
/// </summary>
public static class Easing {

	public static class Exponential {
		public static float easeOut (float t) {
			// Without this check, t = 1 would give 1 - 2^-10, about 0.999, instead of exactly 1.
			return t >= 1f ? 1f : 1f - Mathf.Pow (2f, -10f * t);
		}
	}

	public static class Bounce {
		public static float easeOut (float t) {
			if (t < 1f / 2.75f)
				return 7.5625f * t * t;
			if (t < 2f / 2.75f) {
				t -= 1.5f / 2.75f;
				return 7.5625f * t * t + 0.75f;
			}
			if (t < 2.5f / 2.75f) {
				t -= 2.25f / 2.75f;
				return 7.5625f * t * t + 0.9375f;
			}
			t -= 2.625f / 2.75f;
			return 7.5625f * t * t + 0.984375f;
		}
	}
}
