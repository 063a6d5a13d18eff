// Stand-in for the NGUI kit's button scripts (UIImageButton, UIButtonMessage, UIButtonColor): plain, headless.
using UnityEngine;

/// <summary>
/// Swaps its target sprite's picture as the button is pressed.
/// </summary>
public class UIImageButton : MonoBehaviour
{
	public UISprite target;
	public string normalSprite;
	public string hoverSprite;
	public string pressedSprite;
	public string disabledSprite;

	void OnPress(bool pressed)
	{
		if (target != null) target.spriteName = pressed ? pressedSprite : normalSprite;
	}
}

/// <summary>
/// A click sends functionName, with this button's object, to target (or to this object when
/// target is not set).
/// </summary>
public class UIButtonMessage : MonoBehaviour
{
	public GameObject target;
	public string functionName;
	public object userData;

	void OnClick()
	{
		if (string.IsNullOrEmpty(functionName)) return;
		GameObject receiver = target != null ? target : gameObject;
		receiver.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
	}
}

/// <summary>
/// Tints tweenTarget's widget as the button is hovered or pressed, returning to the colour it had
/// at the start.
/// </summary>
public class UIButtonColor : MonoBehaviour
{
	public GameObject tweenTarget;
	public Color hover = new Color(0.88f, 0.88f, 0.88f, 1f);
	public Color pressed = new Color(0.72f, 0.72f, 0.72f, 1f);
	public float duration = 0.2f;

	protected Color mColor = new Color(1f, 1f, 1f, 1f);
	protected bool mStarted;

	public Color defaultColor
	{
		get { return mColor; }
	}

	void Start()
	{
		if (!mStarted) { mStarted = true; Init(); }
	}

	protected virtual void OnEnable()
	{
		if (mStarted) OnHover(false);
	}

	protected void Init()
	{
		if (tweenTarget == null) tweenTarget = gameObject;
		UIWidget widget = tweenTarget.GetComponent<UIWidget>();
		if (widget != null) mColor = widget.color;
	}

	public virtual void OnHover(bool isOver)
	{
		if (!mStarted) { mStarted = true; Init(); }
		TweenColor.Begin(tweenTarget, duration, isOver ? hover : mColor);
	}

	public virtual void OnPress(bool isPressed)
	{
		if (!mStarted) { mStarted = true; Init(); }
		TweenColor.Begin(tweenTarget, duration, isPressed ? pressed : mColor);
	}
}
