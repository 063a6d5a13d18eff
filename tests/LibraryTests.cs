/*
 * Checks the UI kit, tween, button, localization and JSON helpers directly, mostly on bare
 * GameObjects built in the test, and steps time with EngineHost.Frame or typed commands. Sprite
 * builds a sized sprite on one shared atlas with a chosen pivot. Near compares x and y to one
 * decimal place, and Frames advances the engine a set number of frames. Only the leaderboard test
 * loads the menu scene first.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class LibraryTests : GameTest
{
	/// <summary>
	/// Static, so every test in the class shares this one atlas.
	/// </summary>
	static readonly UIAtlas atlas = new UIAtlas();

	static GameObject Sprite(GameObject parent, float w, float h, UIWidget.Pivot pivot = UIWidget.Pivot.Center)
	{
		UISprite s = DUIComponent.AddSprite(parent, atlas, "s", 1, new Vector2(w, h));
		s.pivot = pivot;
		return s.gameObject;
	}

	static void Near(float x, float y, Vector3 p)
	{
		// The third argument is a precision in decimal places, so 49.96 passes for 50.
		Assert.Equal(x, p.x, 1);
		Assert.Equal(y, p.y, 1);
	}

	static void Frames(int n)
	{
		for (int i = 0; i < n; i++) EngineHost.Frame();
	}

	[Fact]
	public void LeaderBoardPanelStacksItsBackgroundOverTheCloseRow()
	{
		StartMenu();
		FBLeaderBoardUI ui = FBLeaderBoardUI.CreateUI();
		// Transform.Find walks child names along the path, so these names must match what CreateUI
		// builds.
		Transform bg = ui.transform.Find("Layout.Vertical/Image Button");
		Transform row = ui.transform.Find("Layout.Vertical/Layout.Horizontal");
		Near(0, 50, bg.localPosition);
		Near(0, -325, row.localPosition);
		Assert.Equal("CLOSE", row.gameObject.GetComponentInChildren<UILabel>().text);
	}

	[Theory]
	[InlineData(DUILayout.Layout.Horizontal, UIWidget.Pivot.Center, -110, 0, 110, 0)]
	[InlineData(DUILayout.Layout.Horizontal, UIWidget.Pivot.TopLeft, 50, -50, 270, -50)]
	[InlineData(DUILayout.Layout.Horizontal, UIWidget.Pivot.BottomRight, -270, 50, -50, 50)]
	[InlineData(DUILayout.Layout.Vertical, UIWidget.Pivot.Center, 0, 110, 0, -110)]
	[InlineData(DUILayout.Layout.Vertical, UIWidget.Pivot.Left, 50, 110, 50, -110)]
	[InlineData(DUILayout.Layout.Vertical, UIWidget.Pivot.Bottom, 0, 270, 0, 50)]
	public void LayoutPlacesItsBlockAroundThePivot(DUILayout.Layout dir, UIWidget.Pivot pivot, float x0, float y0, float x2, float y2)
	{
		// Three 100-wide sprites with spacing 10 make a 320-wide block. Centred, their centres are
		// -110, 0 and 110. With a TopLeft pivot the block starts at x 0, so the centres are 50,
		// 160 and 270, and y is -50, half a sprite down.
		DUILayout layout = DUIComponent.CreateLayout(new GameObject("Root"), dir, 10);
		layout.pivot = pivot;
		GameObject[] c = { Sprite(layout.gameObject, 100, 100), Sprite(layout.gameObject, 100, 100), Sprite(layout.gameObject, 100, 100) };
		foreach (GameObject g in c) layout.AddChild(g);
		layout.UpdateChildrenPosition();
		Near(x0, y0, c[0].transform.localPosition);
		// The middle child is expected halfway between the outer two, so each data row lists only
		// the ends.
		Near((x0 + x2) / 2, (y0 + y2) / 2, c[1].transform.localPosition);
		Near(x2, y2, c[2].transform.localPosition);
	}

	[Theory]
	[InlineData(DUIPosition.Position.TopLeft, 0, 0, -150, 50)]
	[InlineData(DUIPosition.Position.Top, 0.1f, 0, 0, 30)]
	[InlineData(DUIPosition.Position.Left, 0.1f, 0, -150, -20)]
	[InlineData(DUIPosition.Position.BottomRight, 0, 0.1f, 110, -50)]
	[InlineData(DUIPosition.Position.FromCenter, 0.5f, 0.3333f, 133, -100)]
	[InlineData(DUIPosition.Position.Center, 0.5f, 0.5f, -50, 50, UIWidget.Pivot.TopLeft)]
	[InlineData(DUIPosition.Position.TopRight, 0, 0, 910, 490, UIWidget.Pivot.Center, false)]
	public void RelativePositionPlacesByFractionsOfTheParent(DUIPosition.Position at, float y, float x, float ex, float ey, UIWidget.Pivot pivot = UIWidget.Pivot.Center, bool inParent = true)
	{
		// The parent is 400 by 200 and centred, so its edges are x ±200 and y ±100. TopLeft puts
		// the 100-square child at (-200+50, 100-50) = (-150, 50). Top with y 0.1 moves it down 0.1
		// × 200 = 20, to y 30. BottomRight with x 0.1 moves it left 0.1 × 400 = 40, to x 110.
		GameObject root = new GameObject("Root");
		GameObject parent = Sprite(root, 400, 200);
		GameObject obj = Sprite(parent, 100, 100, pivot);
		// The fractions go in y first, then x. FromCenter offsets from the centre, 0.3333 × 400 ≈
		// 133 right and 0.5 × 200 = 100 down. With no parent, TopRight expects 910, 490: 50 in
		// from the corner of a 1920 by 1080 area centred on the origin.
		obj.GetComponent<UISprite>().RelativePosition(inParent ? parent.GetComponent<UISprite>() : null, at, y, x);
		Near(ex, ey, obj.transform.localPosition);
	}

	[Fact]
	public void ScrollToItemSpringsTheItemToTheViewCentre()
	{
		// Five 100-tall items sit in a 200-tall view with no spacing. The first centre is 100 - 50
		// = 50, and the fourth is 50 - 3 × 100 = -250.
		DUIScrollLayout view = (DUIScrollLayout)DUIComponent.CreateScrollableLayout(new GameObject("Root"), DUILayout.Layout.Vertical, new Vector2(100, 200));
		List<GameObject> c = new List<GameObject>();
		for (int i = 0; i < 5; i++) { c.Add(Sprite(view.gameObject, 100, 100)); view.AddChild(c[i]); }
		view.UpdateChildrenPosition();
		Near(0, 50, c[0].transform.localPosition);
		Near(0, -250, c[3].transform.localPosition);
		Assert.Equal(new Vector3(200, 1000, 1), view.GetComponent<BoxCollider>().size);
		// Index 5 is past the last of the five items, and no SpringPanel appears for it.
		view.ScrollToItem(5);
		Assert.Null(view.GetComponent<SpringPanel>());
		// Scrolling to the fourth item brings its world position to 0, with the clip centre at its
		// local -250, once the spring settles within two seconds.
		view.ScrollToItem(3);
		Do("wait 2");
		Near(0, 0, c[3].transform.position);
		Assert.Equal(-250f, view.GetComponent<UIPanel>().clipRange.y, 1);
	}

	[Theory]
	[InlineData(1, 1, 2, 2, UILabel.Effect.Both)]
	[InlineData(0, 0, 0, 2, UILabel.Effect.Shadow)]
	[InlineData(1, 0, 0, 0, UILabel.Effect.Outline)]
	[InlineData(-1, -1, 0, 0, UILabel.Effect.None)]
	public void LabelTakesItsEffectFromTheTextStyle(float ox, float oy, float sx, float sy, UILabel.Effect effect)
	{
		// The expectations show the first offset as outline and the second as shadow. Both
		// non-zero give Both, a zero outline gives Shadow, and a zero shadow gives Outline. A
		// negative outline with no shadow gives None.
		TextStyle style = new TextStyle("t", 36, Color.grey, new Vector2(ox, oy), new Vector2(sx, sy));
		UILabel label = DUIComponent.AddLabel(new GameObject("Root"), new UIFont(), "CLOSE", style, 11);
		Assert.Equal(effect, label.effectStyle);
		Assert.Equal(Color.grey, label.color);
		Assert.Equal(11, label.depth);
	}

	[Theory]
	[InlineData(UITweener.Style.Once, 1)]
	[InlineData(UITweener.Style.Loop, 0.25f)]
	[InlineData(UITweener.Style.PingPong, 0.75f)]
	public void ScaleTweenWaitsItsDelayThenPlaysInItsStyle(UITweener.Style style, float end)
	{
		GameObject go = new GameObject("T");
		// Duration 2, delay 0.5, linear curve. The numbers fit frames of 1/30 second: 14 frames
		// (0.47 s) are still inside the delay, and 90 frames are 3 s, i.e. 2.5 s of play. Once has
		// ended at 1, Loop has wrapped to 0.5 / 2 = 0.25, and PingPong is on its way back at 1 -
		// 0.25 = 0.75.
		go.ScaleFromTo(2, Vector3.zero, Vector3.one, t => t, style, 0.5f);
		Frames(14);
		Assert.Equal(0f, go.transform.localScale.x);
		Frames(76);
		Assert.Equal(end, go.transform.localScale.x, 1);
	}

	[Fact]
	public void PositionTweensRunFromOrToTheCurrentPlaceAndReplaceEachOther()
	{
		GameObject go = new GameObject("T");
		go.transform.localPosition = Vector3.right;
		// PositionFrom jumps to 0 at once and heads back to the current x of 1, reaching 0.5 after
		// 15 frames. PositionTo then starts from 0.5 toward -1, so 15 frames later x is 0.5 - 1.5
		// × 0.5 = -0.25. After 20 more it has ended at -1.
		go.PositionFrom(1, Vector3.zero, t => t);
		Assert.Equal(0f, go.transform.localPosition.x);
		Frames(15);
		Assert.Equal(0.5f, go.transform.localPosition.x, 1);
		go.PositionTo(1, Vector3.right * -1, t => t);
		Frames(15);
		Assert.Equal(-0.25f, go.transform.localPosition.x, 1);
		Frames(20);
		Assert.Equal(-1f, go.transform.localPosition.x, 3);
		// Only one TweenPosition remains, so the second tween took over the first rather than
		// adding another.
		Assert.Single(go.GetComponentsInChildren<TweenPosition>());
	}

	[Fact]
	public void DisabledButtonIsTintedAtOnceAndIgnoresPresses()
	{
		GameObject go = new GameObject("B");
		// The button is added while the object is inactive and its collider is off. Activation
		// then tints the sprite to red 0.5 before any frame runs.
		go.SetActive(false);
		UISprite sprite = go.AddComponent<UISprite>();
		go.AddComponent<BoxCollider>().enabled = false;
		UIButton b = go.AddComponent<UIButton>();
		b.tweenTarget = go;
		go.SetActive(true);
		Assert.Equal(0.5f, sprite.color.r);
		b.OnPress(true);
		Frames(10);
		Assert.Equal(0.5f, sprite.color.r);
		b.isEnabled = true;
		Frames(10);
		Assert.Equal(1f, sprite.color.r, 3);
		b.OnPress(true);
		Frames(10);
		// b.pressed is the button's pressed colour, which ten frames of fading reach.
		Assert.Equal(b.pressed.r, sprite.color.r, 3);
	}

	[Fact]
	public void KeyPressPressesAndClicksTheButton()
	{
		GameObject target = new GameObject("Glow");
		target.SetActive(false);
		GameObject b = DUIComponent.AddButton(new GameObject("Root"), atlas, "up", "down", null, "", 1);
		b.AddComponent<UIButtonKeyBinding>().keyCode = KeyCode.Return;
		b.AddComponent<UIButtonActivate>().target = target;
		// The key press becomes a click only on the second frame, so the target is still off after
		// the first.
		EngineHost.Key(KeyCode.Return);
		EngineHost.Frame();
		Assert.False(target.activeSelf);
		EngineHost.Frame();
		Assert.True(target.activeSelf);
		// A second press leaves the target on, so the activation sets it rather than toggling it.
		Do("key Return");
		Assert.True(target.activeSelf);
	}

	[Fact]
	public void LanguageListShowsTheShippedLanguagesAndSelectionSwitches()
	{
		Localization loc = new GameObject("Loc").AddComponent<Localization>();
		loc.languages = new[] { new TextAsset { name = "English" }, new TextAsset { name = "Italian" } };
		GameObject go = new GameObject("Lang");
		go.AddComponent<LanguageSelection>();
		UIPopupList list = go.GetComponent<UIPopupList>();
		// This stray item is gone after the first frame, because the list is rebuilt from the
		// localization's languages.
		list.items.Add("Editor");
		EngineHost.Frame();
		Assert.Equal(new List<string> { "English", "Italian" }, list.items);
		Assert.Equal("English", list.selection);
		list.selection = "Italian";
		Assert.Equal("Italian", loc.currentLanguage);
	}

	[Fact]
	public void JsonHelpersRoundTripAndRefuseTheWrongKind()
	{
		// Whole numbers come back as long (3L), not int.
		Dictionary<string, object> back = new Dictionary<string, object> { { "id", "7" }, { "n", 3 } }.toJson().DictionaryFromJson();
		Assert.Equal("7", back["id"]);
		Assert.Equal(3L, back["n"]);
		List<object> ids = new List<object> { "a", "b" };
		Assert.Equal(ids, ids.toJson().arrayListFromJson());
		// Each helper gives null for JSON of the other kind.
		Assert.Null("[1]".DictionaryFromJson());
		Assert.Null("{}".arrayListFromJson());
	}

}
