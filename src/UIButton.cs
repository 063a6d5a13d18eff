using UnityEngine;

/// <summary>
/// Sample script showing how easy it is to implement a standard button that swaps sprites.
/// </summary>

[AddComponentMenu("NGUI/Interaction/Button")]
public class UIButton : UIButtonColor
{
	public Color disabledColor = Color.grey;

	protected override void OnEnable ()
	{
		// A disabled button gets its disabled tint at once rather than fading into it.
		if (isEnabled)
		{
			base.OnEnable();
		}
		else
		{
			UpdateColor(false, true);
		}
	}

	public override void OnHover (bool isOver)
	{
		if (isEnabled) base.OnHover(isOver);
	}

	public override void OnPress (bool isPressed)
	{
		if (isEnabled) base.OnPress(isPressed);
	}

	/// <summary>
	/// Whether the collider is enabled and the widget can be interacted with.
	/// </summary>

	public bool isEnabled { get { Collider c = GetComponent<Collider>(); return c && c.enabled; } set { Collider c = GetComponent<Collider>(); if (!c) return; if (c.enabled != value) { c.enabled = value; UpdateColor(value, false); } } }

	/// <summary>
	/// Update the button's tint based on whether it's enabled or not.
	/// </summary>

	public void UpdateColor (bool shouldBeEnabled, bool immediate)
	{
		if (tweenTarget)
		{
			// Init runs first so that defaultColor is set before it is used.
			if (!mStarted) { mStarted = true; Init(); }

			Color c = shouldBeEnabled ? defaultColor : disabledColor;
			TweenColor tc = TweenColor.Begin(tweenTarget, 0.15f, c);
			// Jumps straight to the final colour and stops the tween.
			if (immediate) { tc.color = c; tc.enabled = false; }
		}
	}
}
