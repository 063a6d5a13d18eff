// Stand-in for the NGUI kit's widgets (UIWidget, UISprite, UILabel) and its art (UIAtlas, UIFont): plain, headless.
using System;
using UnityEngine;

/// <summary>
/// A widget is sized by its local scale times its relative size; the pivot is where its origin
/// sits on it.
/// </summary>
public class UIWidget : MonoBehaviour
{
	public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }

	[SerializeField] Color mColor = new Color(1f, 1f, 1f, 1f);
	[SerializeField] Pivot mPivot = Pivot.Center;
	[SerializeField] int mDepth;

	public Color color { get { return mColor; } set { mColor = value; } }
	public Pivot pivot { get { return mPivot; } set { mPivot = value; } }
	public int depth { get { return mDepth; } set { mDepth = value; } }

	public virtual Vector2 relativeSize { get { return new Vector2(1f, 1f); } }

	public virtual void MakePixelPerfect()
	{
		Vector3 pos = transform.localPosition;
		transform.localPosition = new Vector3((float)Math.Round(pos.x), (float)Math.Round(pos.y), pos.z);
	}
}

public class UISprite : UIWidget
{
	public enum Type { Simple, Sliced }

	public UIAtlas atlas;
	public string spriteName;
	public Type type;

	/// <summary>
	/// A simple sprite takes the size of its picture in the atlas; a sliced one keeps its size.
	/// </summary>
	public override void MakePixelPerfect()
	{
		base.MakePixelPerfect();
		UIAtlas.Sprite sp = (atlas != null && type == Type.Simple) ? atlas.GetSprite(spriteName) : null;
		if (sp != null) transform.localScale = new Vector3(sp.outer.width, sp.outer.height, 1f);
	}
}

public class UILabel : UIWidget
{
	public enum Effect { None, Shadow, Outline, Both }

	/// <summary>
	/// The placeholder font: glyphs are half as wide as a line is high.
	/// </summary>
	const float FontSize = 32f;
	const float GlyphWidth = 0.5f;

	public UIFont font;
	public string text = string.Empty;
	public Effect effectStyle;
	public Vector2 effectDistance = new Vector2(1f, 1f);
	public Vector2 effectShadow = new Vector2(1f, 1f);

	/// <summary>
	/// In lines: the longest line's width and the number of lines.
	/// </summary>
	public override Vector2 relativeSize
	{
		get
		{
			string[] lines = (text ?? string.Empty).Split('\n');
			int longest = 0;
			foreach (string line in lines) longest = Math.Max(longest, line.Length);
			return new Vector2(longest * GlyphWidth, lines.Length);
		}
	}

	public override void MakePixelPerfect()
	{
		base.MakePixelPerfect();
		transform.localScale = new Vector3(FontSize, FontSize, 1f);
	}
}

/// <summary>
/// A blank placeholder atlas: every sprite name has a picture of the same size.
/// </summary>
public class UIAtlas : UnityEngine.Object
{
	const float PictureSize = 100f;

	public class Sprite
	{
		public Rect outer;
		public Rect inner;
	}

	public Sprite GetSprite(string name)
	{
		if (string.IsNullOrEmpty(name)) return null;
		Sprite sp = new Sprite();
		sp.outer = new Rect(0f, 0f, PictureSize, PictureSize);
		sp.inner = sp.outer;
		return sp;
	}
}

/// <summary>
/// A blank placeholder font.
/// </summary>
public class UIFont : UnityEngine.Object
{
}
