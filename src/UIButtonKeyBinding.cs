using UnityEngine;

/// <summary>
/// Simple example script of how a button can be bound to a key.
/// </summary>

[AddComponentMenu("Game/UI/Button Key Binding")]
public class UIButtonKeyBinding : MonoBehaviour
{
	public KeyCode keyCode;

	void Update ()
	{
		// Keys are ignored while an input field has focus, so typing does not press buttons.
		if (!UICamera.inputHasFocus)
		{
			if (keyCode == KeyCode.None) return;
			if (Input.GetKeyDown(keyCode)) SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
			if (Input.GetKeyUp(keyCode)) SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
			// Release sends OnPress false and then OnClick, the same order as a mouse click.
			if (Input.GetKeyUp(keyCode)) SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
		}
	}
}
