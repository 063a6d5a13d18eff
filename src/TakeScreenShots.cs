/*
 * Saves numbered PNG screenshots while startTake is set, one every 1/fps seconds, until the
 * counter leaves the range 0 to maxshots minus 1. It counts up from 0, or down from maxshots minus
 * 1 when reverse is set. At 14 fps, 12 shots take about 0.86 seconds.
 */
using UnityEngine;

public class TakeScreenShots : MonoBehaviour {

    public float fps = 14f;
    public int maxshots =12;
    public string name = "ScreenShots/shots_";
    public bool startTake;
    public bool reverse;

    private float timer = 0.0f;
    int counter;

	void Start () {
        if (reverse == true)
            counter = maxshots - 1;
	}
	
	void LateUpdate () {
        // The timer runs even while startTake is off, so the first shot comes right away once it
        // is turned on.
        timer += Time.deltaTime;
        if (timer >= 1f / fps && counter < maxshots && counter >= 0 && startTake == true)
        {
            Application.CaptureScreenshot(name + counter + ".png");
            timer = 0.0f;
            if (reverse == true)
            {
                counter--;
            }
            else
            {
                counter++;
            }

            // The logged number is the next index, because the counter has already changed.
            Debug.Log("ShotTaken: " + counter);
        }
      
	}

    /// <summary>
    /// Renders this camera into a screen-sized render texture, reads it into a texture and writes a
    /// PNG with the current counter, without changing the counter.
    /// </summary>
    void takeShot()
    {
        var rTex = new RenderTexture(Screen.width, Screen.height, 24);
        GetComponent<Camera>().targetTexture = rTex;
        var sTex = new Texture2D(Screen.width, Screen.height, TextureFormat.ARGB32, false);
        GetComponent<Camera>().Render();
        RenderTexture.active = rTex;
        sTex.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
        GetComponent<Camera>().targetTexture = null;
        RenderTexture.active = null;
        Destroy(rTex);
        var bytes = sTex.EncodeToPNG();
        System.IO.File.WriteAllBytes(name + counter + ".png",bytes);

    }
}
