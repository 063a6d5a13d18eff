using UnityEngine;

public class GUITexturePorting : MonoBehaviour {

	// Use this for initialization
	void Start ()
    {
        // Stretches the texture to cover the whole screen, in pixels.
        GetComponent<GUITexture>().pixelInset = new Rect(0, 0, Screen.width, Screen.height);
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}
}
