// Stand-in for the NGUI kit's tweens (UITweener, TweenScale, TweenPosition, TweenColor): they really animate, on unscaled time.
using System;
using UnityEngine;

/// <summary>
/// Runs from 0 to 1 over duration seconds after delay, eased; Once stops at the end, Loop starts
/// again, PingPong turns back. Time is unscaled, so a tween plays while the game is paused.
/// </summary>
public abstract class UITweener : MonoBehaviour
{
	public enum Style { Once, Loop, PingPong }

	public delegate float EasingMethod(float t);

	public Style style = Style.Once;
	public EasingMethod ease;
	public float delay;
	public float duration = 1f;

	bool mStarted;
	float mDelayLeft;
	float mFactor;
	float mDirection = 1f;

	void Update()
	{
		float dt = Time.unscaledDeltaTime;
		if (!mStarted) { mStarted = true; mDelayLeft = delay; }
		if (mDelayLeft > 0f) {
			mDelayLeft -= dt;
			if (mDelayLeft > 0f) return;
			dt = -mDelayLeft;
		}
		mFactor += mDirection * dt / Math.Max(duration, 0.0001f);

		if (style == Style.Loop) {
			mFactor -= (float)Math.Floor(mFactor);
		}
		else if (style == Style.PingPong && (mFactor > 1f || mFactor < 0f)) {
			mFactor = mFactor > 1f ? 2f - mFactor : -mFactor;
			mDirection = -mDirection;
		}
		else if (mFactor > 1f || mFactor < 0f) {
			mFactor = Math.Min(Math.Max(mFactor, 0f), 1f);
			Sample(mFactor);
			enabled = false;
			return;
		}
		Sample(mFactor);
	}

	protected void Sample(float factor)
	{
		OnUpdate(ease != null ? ease(factor) : factor);
	}

	protected abstract void OnUpdate(float factor);

	/// <summary>
	/// Back to the start of the current direction, delay included.
	/// </summary>
	public void Reset()
	{
		mStarted = false;
		mFactor = mDirection < 0f ? 1f : 0f;
		Sample(mFactor);
	}

	public void Play(bool forward)
	{
		mDirection = 1f;
		enabled = true;
	}

	protected static T Begin<T>(GameObject go, float duration) where T : UITweener
	{
		T comp = go.GetComponent<T>();
		if (comp == null) comp = go.AddComponent<T>();
		comp.mStarted = false;
		comp.mFactor = 0f;
		comp.mDirection = 1f;
		comp.duration = duration;
		comp.style = Style.Once;
		comp.enabled = true;
		return comp;
	}
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	protected override void OnUpdate(float factor)
	{
		transform.localScale = from + (to - from) * factor;
	}
}

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void OnUpdate(float factor)
	{
		transform.localPosition = from + (to - from) * factor;
	}
}

/// <summary>
/// Tints the widget on its object.
/// </summary>
public class TweenColor : UITweener
{
	public Color from = new Color(1f, 1f, 1f, 1f);
	public Color to = new Color(1f, 1f, 1f, 1f);

	public Color color
	{
		get { UIWidget w = GetComponent<UIWidget>(); return w != null ? w.color : to; }
		set { UIWidget w = GetComponent<UIWidget>(); if (w != null) w.color = value; }
	}

	protected override void OnUpdate(float f)
	{
		color = new Color(from.r + (to.r - from.r) * f, from.g + (to.g - from.g) * f,
			from.b + (to.b - from.b) * f, from.a + (to.a - from.a) * f);
	}

	public static TweenColor Begin(GameObject go, float duration, Color color)
	{
		TweenColor comp = Begin<TweenColor>(go, duration);
		comp.from = comp.color;
		comp.to = color;
		return comp;
	}
}
