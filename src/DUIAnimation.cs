/*
 * Starts NGUI scale and position tweens on a GameObject through a family of extension methods.
 * Each overload, whether called on a MonoBehaviour or a GameObject, forwards step by step to one
 * of two full methods, ScaleFromTo and PositionFromTo with an explicit delay. Along the way,
 * omitted settings become Style.Once and a delay of 0. The From and To variants read the object's
 * current local scale or position at call time and use it as the missing end of the tween. The
 * full methods keep one tweener component per object and reuse it when present, so a new call
 * replaces the settings of one that is still running.
 */
using UnityEngine;


/// <summary>
/// Holds no state of its own; all tween state lives on the TweenScale and TweenPosition components
/// added to the target objects.
/// </summary>
public static class DUIAnimation
{
	/// <summary>
	/// The current localScale becomes the end value, so the object animates from the given scale
	/// back to where it is now; for example with localScale (1,1,1) and from Vector3.zero, it grows
	/// from nothing to full size.
	/// </summary>
	public static void ScaleFrom(this MonoBehaviour obj, float duration, Vector3 from, UITweener.EasingMethod method)
	{
		ScaleFromTo(obj.gameObject, duration, from, obj.transform.localScale, method);
	}
	
	public static void ScaleFrom(this MonoBehaviour obj, float duration, Vector3 from, UITweener.EasingMethod method, UITweener.Style style)
	{
		ScaleFromTo(obj.gameObject, duration, from, obj.transform.localScale, method, style);
	}
		
	public static void ScaleFrom(this MonoBehaviour obj, float duration, Vector3 from, UITweener.EasingMethod method, UITweener.Style style, float delay)
	{
		ScaleFromTo(obj.gameObject, duration, from, obj.transform.localScale, method, style, delay);
	}
		
	/// <summary>
	/// The current localScale becomes the start value; if an earlier tween on this object is still
	/// running, that is its mid-tween value, not its final one.
	/// </summary>
	public static void ScaleTo(this MonoBehaviour obj, float duration, Vector3 to, UITweener.EasingMethod method)
	{
		ScaleFromTo(obj.gameObject, duration, obj.transform.localScale, to, method);
	}
	
	public static void ScaleTo(this MonoBehaviour obj, float duration, Vector3 to, UITweener.EasingMethod method, UITweener.Style style)
	{
		ScaleFromTo(obj.gameObject, duration, obj.transform.localScale, to, method, style);
	}
		
	public static void ScaleTo(this MonoBehaviour obj, float duration, Vector3 to, UITweener.EasingMethod method, UITweener.Style style, float delay)
	{
		ScaleFromTo(obj.gameObject, duration, obj.transform.localScale, to, method, style, delay);
	}
	
	/// <summary>
	/// The MonoBehaviour overloads only swap in obj.gameObject, so the tween is attached to the
	/// GameObject that hosts the component, not to the component itself.
	/// </summary>
	public static void ScaleFromTo(this MonoBehaviour obj, float duration, Vector3 from, Vector3 to, UITweener.EasingMethod method)
	{
		ScaleFromTo(obj.gameObject, duration, from, to, method, UITweener.Style.Once);
	}
	
	public static void ScaleFromTo(this MonoBehaviour obj, float duration, Vector3 from, Vector3 to, UITweener.EasingMethod method, UITweener.Style style)
	{
		ScaleFromTo(obj.gameObject, duration, from, to, method, style, 0);
	}

	public static void ScaleFromTo(this MonoBehaviour obj, float duration, Vector3 from, Vector3 to, UITweener.EasingMethod method, UITweener.Style style, float delay)
	{
		ScaleFromTo(obj.gameObject, duration, from, to, method, style, delay);
	}

	public static void ScaleFrom(this GameObject obj, float duration, Vector3 from, UITweener.EasingMethod method)
	{
		ScaleFromTo(obj, duration, from, obj.transform.localScale, method);
	}
	
	public static void ScaleFrom(this GameObject obj, float duration, Vector3 from, UITweener.EasingMethod method, UITweener.Style style)
	{
		ScaleFromTo(obj, duration, from, obj.transform.localScale, method, style);
	}
		
	public static void ScaleFrom(this GameObject obj, float duration, Vector3 from, UITweener.EasingMethod method, UITweener.Style style, float delay)
	{
		ScaleFromTo(obj, duration, from, obj.transform.localScale, method, style, delay);
	}
		
	public static void ScaleTo(this GameObject obj, float duration, Vector3 to, UITweener.EasingMethod method)
	{
		ScaleFromTo(obj, duration, obj.transform.localScale, to, method);
	}
	
	public static void ScaleTo(this GameObject obj, float duration, Vector3 to, UITweener.EasingMethod method, UITweener.Style style)
	{
		ScaleFromTo(obj, duration, obj.transform.localScale, to, method, style);
	}
		
	public static void ScaleTo(this GameObject obj, float duration, Vector3 to, UITweener.EasingMethod method, UITweener.Style style, float delay)
	{
		ScaleFromTo(obj, duration, obj.transform.localScale, to, method, style, delay);
	}
	
	public static void ScaleFromTo(this GameObject obj, float duration, Vector3 from, Vector3 to, UITweener.EasingMethod method)
	{
		ScaleFromTo(obj, duration, from, to, method, UITweener.Style.Once);
	}
	
	public static void ScaleFromTo(this GameObject obj, float duration, Vector3 from, Vector3 to, UITweener.EasingMethod method, UITweener.Style style)
	{
		ScaleFromTo(obj, duration, from, to, method, style, 0);
	}

	/// <summary>
	/// Terminal method for all scale overloads; both vectors are applied to transform.localScale,
	/// and duration and delay are passed straight to the UITweener fields.
	/// </summary>
	public static void ScaleFromTo(this GameObject obj, float duration, Vector3 from, Vector3 to, UITweener.EasingMethod method, UITweener.Style style, float delay)
	{
		// At most one TweenScale per object is used: an existing one is reconfigured rather than a
		// second being added, since two tweeners would both write the same localScale every frame.
		TweenScale tweenScale = obj.GetComponent<TweenScale>();
		if(tweenScale == null)
		{
			tweenScale = obj.AddComponent<TweenScale>();
		}

		// All settings are assigned before Reset and Play, so the restart below runs with the new
		// values rather than those left by a previous call.
		tweenScale.style = style;
		tweenScale.ease = method;
		tweenScale.delay = delay;
		tweenScale.from = from;
		tweenScale.to = to;
		tweenScale.duration = duration;
		// Reset rewinds a reused tweener to its start, so a call made during or after an earlier
		// tween begins at from instead of resuming part way; Play(true) then runs it forward
		// toward to.
		tweenScale.Reset();
		tweenScale.Play(true);
	}

	/// <summary>
	/// The position overloads mirror the scale ones exactly but work on transform.localPosition, so
	/// from and to are offsets in the parent's space, not world coordinates.
	/// </summary>
	public static void PositionFrom(this MonoBehaviour obj, float duration, Vector3 from, UITweener.EasingMethod method)
	{
		PositionFromTo(obj.gameObject, duration, from, obj.transform.localPosition, method);
	}
	
	public static void PositionFrom(this MonoBehaviour obj, float duration, Vector3 from, UITweener.EasingMethod method, UITweener.Style style)
	{
		PositionFromTo(obj.gameObject, duration, from, obj.transform.localPosition, method, style);
	}
		
	public static void PositionFrom(this MonoBehaviour obj, float duration, Vector3 from, UITweener.EasingMethod method, UITweener.Style style, float delay)
	{
		PositionFromTo(obj.gameObject, duration, from, obj.transform.localPosition, method, style, delay);
	}
		
	public static void PositionTo(this MonoBehaviour obj, float duration, Vector3 to, UITweener.EasingMethod method)
	{
		PositionFromTo(obj.gameObject, duration, obj.transform.localPosition, to, method);
	}
	
	public static void PositionTo(this MonoBehaviour obj, float duration, Vector3 to, UITweener.EasingMethod method, UITweener.Style style)
	{
		PositionFromTo(obj.gameObject, duration, obj.transform.localPosition, to, method, style);
	}
		
	public static void PositionTo(this MonoBehaviour obj, float duration, Vector3 to, UITweener.EasingMethod method, UITweener.Style style, float delay)
	{
		PositionFromTo(obj.gameObject, duration, obj.transform.localPosition, to, method, style, delay);
	}
	
	public static void PositionFromTo(this MonoBehaviour obj, float duration, Vector3 from, Vector3 to, UITweener.EasingMethod method)
	{
		PositionFromTo(obj.gameObject, duration, from, to, method, UITweener.Style.Once);
	}
	
	public static void PositionFromTo(this MonoBehaviour obj, float duration, Vector3 from, Vector3 to, UITweener.EasingMethod method, UITweener.Style style)
	{
		PositionFromTo(obj.gameObject, duration, from, to, method, style, 0);
	}

	public static void PositionFromTo(this MonoBehaviour obj, float duration, Vector3 from, Vector3 to, UITweener.EasingMethod method, UITweener.Style style, float delay)
	{
		PositionFromTo(obj.gameObject, duration, from, to, method, style, delay);
	}

	/// <summary>
	/// The current localPosition is the destination here, so an object can slide in from an offset
	/// to the place it already occupies.
	/// </summary>
	public static void PositionFrom(this GameObject obj, float duration, Vector3 from, UITweener.EasingMethod method)
	{
		PositionFromTo(obj, duration, from, obj.transform.localPosition, method);
	}
	
	public static void PositionFrom(this GameObject obj, float duration, Vector3 from, UITweener.EasingMethod method, UITweener.Style style)
	{
		PositionFromTo(obj, duration, from, obj.transform.localPosition, method, style);
	}
		
	public static void PositionFrom(this GameObject obj, float duration, Vector3 from, UITweener.EasingMethod method, UITweener.Style style, float delay)
	{
		PositionFromTo(obj, duration, from, obj.transform.localPosition, method, style, delay);
	}
		
	public static void PositionTo(this GameObject obj, float duration, Vector3 to, UITweener.EasingMethod method)
	{
		PositionFromTo(obj, duration, obj.transform.localPosition, to, method);
	}
	
	public static void PositionTo(this GameObject obj, float duration, Vector3 to, UITweener.EasingMethod method, UITweener.Style style)
	{
		PositionFromTo(obj, duration, obj.transform.localPosition, to, method, style);
	}
		
	public static void PositionTo(this GameObject obj, float duration, Vector3 to, UITweener.EasingMethod method, UITweener.Style style, float delay)
	{
		PositionFromTo(obj, duration, obj.transform.localPosition, to, method, style, delay);
	}
	
	public static void PositionFromTo(this GameObject obj, float duration, Vector3 from, Vector3 to, UITweener.EasingMethod method)
	{
		PositionFromTo(obj, duration, from, to, method, UITweener.Style.Once);
	}
	
	public static void PositionFromTo(this GameObject obj, float duration, Vector3 from, Vector3 to, UITweener.EasingMethod method, UITweener.Style style)
	{
		PositionFromTo(obj, duration, from, to, method, style, 0);
	}

	/// <summary>
	/// Terminal method for every position overload; it configures and restarts the object's single
	/// TweenPosition in the same order ScaleFromTo uses for scale.
	/// </summary>
	public static void PositionFromTo(this GameObject obj, float duration, Vector3 from, Vector3 to, UITweener.EasingMethod method, UITweener.Style style, float delay)
	{
		TweenPosition tweenPos = obj.GetComponent<TweenPosition>();
		if(tweenPos == null)
		{
			tweenPos = obj.AddComponent<TweenPosition>();
		}
		
		tweenPos.style = style;
		tweenPos.ease = method;
		tweenPos.delay = delay;
		tweenPos.from = from;
		tweenPos.to = to;
		tweenPos.duration = duration;
		tweenPos.Reset();
		tweenPos.Play(true);
	}
}
