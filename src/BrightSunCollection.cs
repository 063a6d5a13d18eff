/*
 * Collecting lowers the HUD effect, plays this object's audio, destroys the whole root and sends
 * Finish.
 */
using UnityEngine;

public class BrightSunCollection : MonoBehaviour {

    public void Collect()
    {
        HudUI.BlackEffectMinus();
        AudioController.PlaySound(GetComponent<AudioSource>(), null);
        // Destroy takes effect at the end of the frame, so the Finish message below still reaches
        // this object.
        Destroy(transform.root.gameObject);
        gameObject.SendMessage("Finish", SendMessageOptions.DontRequireReceiver);
    }
}
