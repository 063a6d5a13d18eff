/*
 * Plays footsteps while the player is running, using an interval of the clip length plus 0.1 s
 * that Start sets in place of the inspector value. The sound restarts each time the timer reaches
 * it, and any other state stops the sound and primes the timer so the first step sounds on the
 * first running frame.
 */
using UnityEngine;

public class FootStepSoundMaker : MonoBehaviour {
    public float speed = 0.3f;
    private float timer;
    AudioSource source;
    // Use this for initialization
	void Start () {
        source = GetComponent<AudioSource>();
        speed = source.clip.length + 0.1f;
        source.volume = 0.7f;
        timer = speed;
	}
	
	// Update is called once per frame
	void Update () {
        if (PlayerController.instance && PlayerController.instance.playerState == PlayerStates.Running)
        {
            if (timer < speed)
            {
                timer += Time.deltaTime;
            }
            else
            {
                source.Stop();
                AudioController.PlaySound(source);
                timer = 0;
            }
        }
        else
        {
            source.Stop();
            timer = speed;
        }
	}
}
