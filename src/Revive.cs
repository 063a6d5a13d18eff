/*
 * Revive effect. On spawn it moves to the player's x at y = 1 and grows from zero to scale (10,
 * 10, 1) over one second. It then lifts the player 5 units above that point, sends the player
 * Revive and its own object Finish, and destroys itself a second later.
 */
using UnityEngine;
using System.Collections;

public class Revive : MonoBehaviour {

	// Use this for initialization
	void Start () {
		AudioController.PlaySound(GetComponent<AudioSource>(), null);
        // Requires PlayerController.instance to exist when this object starts.
        player = PlayerController.instance.gameObject;
        StartCoroutine(revive());
	}
	
    GameObject player;
    IEnumerator revive()
    {
        Vector3 pos = player.transform.position;
        pos.y = 1;
        transform.position = pos;
        bool _running = true;
        Vector3 startScale = Vector3.zero;
        Vector3 endScale = new Vector3(10,10,1);
        float startTime = Time.time;
        float duration = 1;
        while (_running)
        {
            float ease = (Time.time - startTime) / duration;
            transform.localScale = Vector3.Lerp(startScale, endScale, ease);
            yield return 0;
            // The check comes after the yield, so the frame that reaches ease 1 has already drawn
            // the full scale, which Vector3.Lerp clamps at the end value.
            if(ease >= 1)
            {
                _running = false;
            }
        }
        player.transform.position = pos + Vector3.up*5;
        player.SendMessage("Revive", SendMessageOptions.DontRequireReceiver);
        gameObject.SendMessage("Finish", SendMessageOptions.DontRequireReceiver);
        yield return new WaitForSeconds(1);
        Destroy(gameObject);
    }

    IEnumerator changeAlpha()
    {
        Material mat = GetComponent<Renderer>().material;
        float start = mat.GetColor("_TintColor").a;
        Color col = mat.GetColor("_TintColor");
        bool _running=true;
        float duration = 0.5f;
        float startTime = Time.time;
        while (_running)
        {
            float ease = (Time.time - startTime) / duration;
            col.a = Mathf.Lerp(start, 0, ease);
            mat.SetColor("_TintColor",col);
            yield return 0;
        }
    }
}
