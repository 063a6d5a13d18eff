using UnityEngine;

/// <summary>
/// Simple button activation mechanism that can be triggered by other scripts.
/// Useful for disjointed button activation (such as activating a button highlight sprite.
/// The UIButtonEvents script is more for directly integrating button interaction into your code.
/// </summary>

[AddComponentMenu("NGUI/Interaction/Button Activate")]
public class UIButtonActivate : MonoBehaviour
{
	public GameObject target;
	public bool state = true;

	/// <summary>
	/// Each click sets the target to the same state; it never toggles.
	/// </summary>
	private void OnClick ()
	{
		if (target != null) NGUITools.SetActive(target, state);
	}
}
