using UnityEngine;

public class DPanelRef : MonoBehaviour {
	public static DPanelRef instance;
	public static float scaleFactorD=1;

	// Use this for initialization
	void Awake () {
	
		// Each Awake overwrites this, so the last instance to wake is the shared one.
		instance = this;
	}
}
