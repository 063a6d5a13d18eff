// Stand-in for the NGUI kit's panels, scrolling, slider, root and camera (UIPanel, UIDrawCall, UIDraggablePanel, UIDragPanelContents, SpringPanel, UISlider, UIRoot, UICamera).
using System;
using UnityEngine;

public static class UIDrawCall
{
	public enum Clipping { SoftClip }
}

/// <summary>
/// Clips its widgets to clipRange (centre x, y and size z, w, in the panel's space).
/// </summary>
public class UIPanel : MonoBehaviour
{
	public UIDrawCall.Clipping clipping;
	public Vector2 clipSoftness;
	public Vector4 clipRange;

	public Transform cachedTransform { get { return transform; } }
}

/// <summary>
/// Lets its panel's content be dragged along the axes that scale allows.
/// </summary>
public class UIDraggablePanel : MonoBehaviour
{
	public Vector3 scale = new Vector3(1f, 0f, 0f);
	public bool disableDragIfFits;
	public float momentumAmount = 35f;
	public Vector3 currentMomentum = Vector3.zero;

	public UIPanel panel { get { return GetComponent<UIPanel>(); } }
}

/// <summary>
/// Marks an object whose drags scroll the draggable panel above it.
/// </summary>
public class UIDragPanelContents : MonoBehaviour
{
}

/// <summary>
/// Springs a panel to a target position over the next frames, moving its clip range the other
/// way so the window stays put while the content scrolls.
/// </summary>
public class SpringPanel : MonoBehaviour
{
	public Vector3 target;
	public float strength = 10f;

	void Update()
	{
		float step = 1f - (float)Math.Exp(-strength * Time.unscaledDeltaTime);
		Vector3 before = transform.localPosition;
		Vector3 after = before + (target - before) * step;
		Vector3 left = target - after;
		if (left.x * left.x + left.y * left.y + left.z * left.z < 1e-6f) {
			after = target;
			enabled = false;
		}
		transform.localPosition = after;
		UIPanel panel = GetComponent<UIPanel>();
		if (panel != null) {
			Vector4 cr = panel.clipRange;
			panel.clipRange = new Vector4(cr.x - (after.x - before.x), cr.y - (after.y - before.y), cr.z, cr.w);
		}
	}

	public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
	{
		SpringPanel sp = go.GetComponent<SpringPanel>();
		if (sp == null) sp = go.AddComponent<SpringPanel>();
		sp.target = pos;
		sp.strength = strength;
		sp.enabled = true;
		return sp;
	}
}

/// <summary>
/// Shows sliderValue (0..1) by stretching its foreground from the left and moving the thumb to
/// its end; mSize is the foreground's full size, taken when first set.
/// </summary>
public class UISlider : MonoBehaviour
{
	public Transform foreground;
	public Transform thumb;
	public Vector2 mSize = Vector2.zero;

	[SerializeField] float rawValue = 1f;

	public float sliderValue
	{
		set
		{
			rawValue = Math.Min(Math.Max(value, 0f), 1f);
			if (foreground == null) return;
			if (mSize == Vector2.zero) mSize = new Vector2(foreground.localScale.x, foreground.localScale.y);
			foreground.localScale = new Vector3(mSize.x * rawValue, mSize.y, foreground.localScale.z);
			if (thumb != null)
				thumb.localPosition = foreground.localPosition + new Vector3(mSize.x * rawValue, 0f, 0f);
		}
	}
}

/// <summary>
/// The UI's root; its size is the screen's, in pixels.
/// </summary>
public class UIRoot : MonoBehaviour
{
	public static int width { get { return Screen.width; } }
	public static int height { get { return Screen.height; } }
}

/// <summary>
/// The UI's input camera; there are no text fields here, so input never has the focus.
/// </summary>
public class UICamera : MonoBehaviour
{
	public static bool inputHasFocus { get { return false; } }
}
