/*
 * Builds NGUI widgets in code: labels, atlas sprites, image buttons, sliders and plain or
 * scrollable layout containers under a given parent. Each static method creates its objects
 * through NGUITools so they join the parent's UI hierarchy, configures them, and returns the new
 * widget or root object. Sizes taken from atlas data or passed in are applied as the transform's
 * local scale.
 */
using UnityEngine;
using System;

public class DUIComponent : MonoBehaviour {

	public static UILabel AddLabel( GameObject parent, UIFont font, string text, Color color, int depth )
	{
		UILabel label = NGUITools.AddWidget<UILabel>(parent);
		label.font = font;
		label.text = text;
		label.color = color;
		label.MakePixelPerfect();
		label.depth = depth;

		
		return label;
	}

	
	/// <summary>
	/// The effect is chosen by which offsets have a positive x or y: outline (1,1) with shadow
	/// (0,0) gives Outline, and both positive gives Both; zero or negative offsets count as absent.
	/// </summary>
	public static UILabel AddLabel( GameObject parent, UIFont font, string text, TextStyle textStyle, int depth )
	{
		UILabel label = AddLabel( parent, font, text, textStyle.color, depth);
		label.effectDistance = textStyle.outline;
		label.effectShadow = textStyle.shadow;
		
		bool outlined = (textStyle.outline.x > 0 || textStyle.outline.y > 0);
		bool shadowed = (textStyle.shadow.x > 0 || textStyle.shadow.y > 0);
		if( outlined && shadowed )
		{
			label.effectStyle = UILabel.Effect.Both;
		}
		else if( shadowed )
		{
			label.effectStyle = UILabel.Effect.Shadow;
		}
		else if( outlined )
		{
			label.effectStyle = UILabel.Effect.Outline;
		}
		else
		{
			label.effectStyle = UILabel.Effect.None;
		}
		
		return label;
	}
	
		
	public static UISprite AddSprite( GameObject parent, UIAtlas atlas, string name, int depth )
	{
		return DUIComponent.AddSprite( parent, atlas, name, depth, Vector2.zero);
	}

	/// <summary>
	/// A zero size means the sprite's outer rectangle from the atlas is used; if the atlas is null
	/// or lacks the sprite, type and scale stay as NGUITools created them.
	/// </summary>
	public static UISprite AddSprite( GameObject parent, UIAtlas atlas, string name, int depth, Vector2 size )
	{
		UISprite sprite = NGUITools.AddWidget<UISprite>(parent);
		sprite.depth = depth;
		sprite.name = name;
		sprite.spriteName = name;
		sprite.atlas = atlas;
		
		if( sprite.atlas != null )
		{
			string spriteName = name;
			UIAtlas.Sprite spriteData = sprite.atlas.GetSprite(spriteName);
			if (spriteData != null)
			{
				// Differing inner and outer rectangles mean the sprite has a border, so it is
				// drawn sliced and stretches without distorting its edges.
				if (spriteData.inner != spriteData.outer)
				{
					sprite.type = UISprite.Type.Sliced;
				}
				if(size == Vector2.zero)
				{
					sprite.transform.localScale = new Vector3(spriteData.outer.width, spriteData.outer.height, 1);
				}
				else
				{
					sprite.transform.localScale = new Vector3(size.x, size.y, 1);
				}
			}
		}
		
		return sprite;
	}
	
	
	public static GameObject AddButton( GameObject parent, UIAtlas atlas, 
		string normal, string active, 
		GameObject eventReceiver, string functionName, int depth )
	{
		return DUIComponent.AddButton( parent, atlas,normal,active,eventReceiver,functionName,depth, Vector2.zero);
	}


	/// <summary>
	/// The normal sprite must exist in the atlas, because its data is used directly; a size of
	/// (0,0) means the sprite's outer size, while a size with only one zero axis is applied as
	/// given.
	/// </summary>
	public static GameObject AddButton( GameObject parent, UIAtlas atlas, 
	    string normal, string active,
	    GameObject eventReceiver, string functionName, int depth ,Vector2 size)
	{
		GameObject child = parent;
		child = NGUITools.AddChild(child);
		child.name = "Image Button";
		UIAtlas.Sprite sprData = atlas.GetSprite(normal);
		
		UISprite bg = NGUITools.AddWidget<UISprite>(child);
		bg.type = (sprData.inner != sprData.outer) ? 
			UISprite.Type.Sliced : UISprite.Type.Simple;
		bg.name = "Background";
		bg.depth = depth;
		bg.spriteName = normal;
		bg.atlas = atlas;
		bg.MakePixelPerfect();

		if(size.x == 0 && size.y==0){
			bg.transform.localScale = new Vector3(sprData.outer.width, sprData.outer.height,  1);
			
		}
		else
		{
			bg.transform.localScale = new Vector3(size.x, size.y,  1);
			
 		}

		// The collider is added after scaling, so its bounds match the final background size.
		NGUITools.AddWidgetCollider(child);

		UIImageButton btn = child.AddComponent<UIImageButton>();
		btn.target = bg;
		btn.normalSprite = normal;
		// Hover shows the normal sprite and disabled reuses the pressed one, so only two sprite
		// names are needed.
		btn.hoverSprite = normal;
		btn.pressedSprite = active ;
		btn.disabledSprite = active;

		UIButtonMessage msg = child.AddComponent<UIButtonMessage>();
		msg.target = eventReceiver;
		msg.functionName = functionName;

		return child;
	}


	/// <summary>
	/// The foreground is required, while background and thumb may be null; without a thumb the
	/// result is a progress bar with no collider to drag.
	/// </summary>
	public static GameObject AddSlider( GameObject parent, UISprite background, UISprite foreground, UISprite thumb )
	{
		GameObject root = NGUITools.AddChild(parent);
		root.name = ( thumb != null ) ? "Slider" : "Progress Bar";

		
		if( background != null )
		{
			background.name = "Background";
			background.pivot = UIWidget.Pivot.Left;
			background.transform.parent = root.transform;
			background.transform.localPosition = Vector3.zero;
		}
		
		foreground.name = "Foreground";
		// A left pivot keeps the fill anchored at the left edge as its size changes.
		foreground.pivot = UIWidget.Pivot.Left;
		foreground.transform.parent = root.transform;
		foreground.transform.localPosition = Vector3.zero;


		if( thumb != null )
		{
			NGUITools.AddWidgetCollider(root);
		}
		
		UISlider slider = root.AddComponent<UISlider>();
		slider.foreground = foreground.transform;


		if( thumb != null )
		{
			thumb.name = "Thumb";
			thumb.transform.parent = root.transform;
			NGUITools.AddWidgetCollider(thumb.gameObject);
			slider.thumb = thumb.transform;
		}
		
		slider.sliderValue = 1.0f;
		return root;
	}

	

	public static DUILayout CreateLayout( GameObject parent, DUILayout.Layout layout, float spacing=0 ) 
	{
		GameObject child = NGUITools.AddChild(parent);
		child.name = "Layout." + layout.ToString();
		DUILayout view = child.AddComponent<DUILayout>();
		view.layout = layout;
		view.spacing = spacing;
		return view;
	}
	
	/// <summary>
	/// The panel clips to a size.x by size.y area centred on the object, with 10-unit soft edges,
	/// and dragging is locked to the layout axis: Horizontal gives drag scale (1,0,0) and Vertical
	/// gives (0,1,0).
	/// </summary>
	public static DUILayout CreateScrollableLayout( GameObject parent, DUILayout.Layout layout, Vector2 size, float spacing=0 )
	{
		GameObject child = NGUITools.AddChild(parent);
		child.name = "ScrollLayout." + layout.ToString();
		UIPanel panel = child.AddComponent<UIPanel>();
		panel.clipping = UIDrawCall.Clipping.SoftClip;
		panel.clipSoftness = new Vector2(10, 10);
		panel.clipRange = new Vector4(0, 0, size.x, size.y );
		DUIScrollLayout scrollView = child.AddComponent<DUIScrollLayout>();
		scrollView.layout = layout;
		scrollView.spacing = spacing;
		scrollView.scrollViewSize = size;
		UIDraggablePanel draggablePanel = child.AddComponent<UIDraggablePanel>();
		draggablePanel.scale = new Vector3( (layout==DUILayout.Layout.Horizontal) ? 1 : 0,
			(layout==DUILayout.Layout.Vertical)  ? 1 : 0, 0 );
		draggablePanel.disableDragIfFits = true;
		// This trigger collider lets drags on the panel's empty area reach UIDragPanelContents,
		// which moves the draggable panel.
		BoxCollider collider = child.AddComponent<BoxCollider>();
		collider.center += Vector3.forward * 1;
		collider.isTrigger = true;
		child.AddComponent<UIDragPanelContents>();
		return scrollView;
	}

}
