/*
 * Leaderboard popup built in code with the DarkUI helpers. CreateUI instantiates the prefab,
 * pushes it back along z and calls ShowUI straight away. ShowUI stacks a black panel holding an
 * empty scrollable vertical layout above a row of buttons, then adds a shine and a loader
 * animation and starts scale tweens. Each button's userData carries its index, which
 * OnButtonPressed switches on; index 0 (CLOSE) destroys the popup.
 */
using DarkUI;
using UnityEngine;

public class FBLeaderBoardUI : MonoBehaviour {
	
	public static FBLeaderBoardUI instance;
	
	public UIAtlas atlas1;
	public UIFont font1;
	
	private DUILayout vLayout;
	
	private Vector2 size2;
	private Vector2 size3;
	
	void Start () {
	}
	
	void OnDestroy () {
		instance = null;
	}
	
	public static FBLeaderBoardUI CreateUI () {
		if (instance == null) {
			GameObject obj = UIObjectInstantiator.CreateObjectUI("Prefabs/UI/FBLeaderBoard");
			obj.transform.localPosition-=Vector3.forward*10;
			instance = obj.GetComponent<FBLeaderBoardUI>();
			instance.ShowUI();
		}
		return instance;
	}
	
	public void ShowUI () {
		
		GameObject shine = DUIComponent.AddButton(gameObject, atlas1, "shine", "shine", null, string.Empty, 9);
		shine.GetComponent<BoxCollider>().center+= Vector3.forward*2;
		DUIAnimation.ScaleFromTo(shine,1,new Vector3(Screen.height*0.9f,Screen.height*0.9f,1),new Vector3(UIRoot.width,UIRoot.width,1),Easing.Exponential.easeOut, UITweener.Style.Once, 0.1f);
		
		// This sprite is hidden and only read for its scale, which sizes the panel: size1 is 3
		// widths by 6.5 heights.
		UISprite white = DUIComponent.AddSprite(gameObject, atlas1, "white bg", 10);
		white.gameObject.SetActive(false);
		Vector2 size1 = new Vector2(white.transform.localScale.x*3, white.transform.localScale.y*6.5f);
		size2 = new Vector2(white.transform.localScale.x*2.8f, white.transform.localScale.y);
		size3 = new Vector2(white.transform.localScale.x*2.6f, white.transform.localScale.y);
		
		GameObject bg = DUIComponent.AddButton(gameObject, atlas1, "white bg", "white bg", null, string.Empty, 10, size1);
		bg.GetComponent<UIImageButton>().target.color = Color.black;
		// (impedisce di ricliccare tasti del background prima del tempo)
		bg.GetComponent<Collider>().enabled = false;
		
		// The list takes the panel's full width and 95% of its height, and is pinned to the
		// panel's top with a 0.025 offset.
		vLayout = DUIComponent.CreateScrollableLayout(gameObject, DUILayout.Layout.Vertical, new Vector2(size1.x, size1.y*0.95f), 0);
		vLayout.UpdateChildrenPosition();
		vLayout.transform.parent = bg.transform;
		DUIPosition.RelativePosition(vLayout.gameObject, bg, DUIPosition.Position.Top, 0.025f, 0);
		
		#region OTHER BUTTONS
		string[] otherButtons = new string[] {
			"CLOSE"
		};
		DUILayout bLayout = DUIComponent.CreateLayout(gameObject, DUILayout.Layout.Horizontal, 0);
		for (int i = 0; i<otherButtons.Length; i++) {
			GameObject otherButton = DUIComponent.AddButton(gameObject, atlas1, "button brown", "button grey", gameObject, "OnButtonPressed", 10);
			UIButtonMessage button = otherButton.GetComponent<UIButtonMessage>();
			// userData is the button's position in otherButtons, so adding a label there needs a
			// matching case in OnButtonPressed.
			button.userData = i;
			UILabel bLabel = DUIComponent.AddLabel(gameObject, font1, otherButtons[i], GameTextStyles.MAIN_BUTTON, 11);
			bLabel.transform.parent = otherButton.transform;
			DUIPosition.RelativePosition(bLabel, button, DUIPosition.Position.FromCenter, 0, 0);
			bLayout.AddChild(otherButton);
			
			DUIAnimation.ScaleFromTo(otherButton, 1, Vector3.zero, Vector3.one, Easing.Bounce.easeOut, UITweener.Style.Once, 0.1f);
			// Scale is zeroed after the tween is set up; the tween also starts from zero and grows
			// the button to full size.
			otherButton.transform.localScale = Vector3.zero;
			
		}
		bLayout.UpdateChildrenPosition();
		#endregion
		
		// The panel and the button row are stacked vertically as one block.
		DUILayout bgLayout = DUIComponent.CreateLayout(gameObject, DUILayout.Layout.Vertical, 0);
		bgLayout.AddChild(bg);
		bgLayout.AddChild(bLayout);
		bgLayout.UpdateChildrenPosition();
		
		DUIAnimation.ScaleFromTo(bg, 0.5f, new Vector3(0.7f,0.7f,1), Vector3.one, Easing.Bounce.easeOut, UITweener.Style.Once, 0.1f);
		LoaderAnimation.Show(gameObject, 10, bg);
		
		bg.transform.localScale = Vector3.zero;
	}
	
	void OnButtonPressed (GameObject sender) {
		// The cast expects the int index that ShowUI stored in userData.
		int code = (int)sender.GetComponent<UIButtonMessage>().userData;
		switch (code) {
		case 0:
			Destroy(gameObject);
			break;
		}
	}
	
	
}
