/*
 * On its first collision, and on any later one, the fire stretches to x scale 10 over 0.2 seconds,
 * swaps its travelling particles for the explosion particles and plays the explosion clip if one
 * is set.
 */
using UnityEngine;

public class FireExplode : MonoBehaviour {

    public ParticleEmitter particle, exploded;
    public AudioClip explosionClip;
	void OnCollisionEnter2D(Collision2D hit)
	{
        DUIAnimation.ScaleTo(gameObject, 0.2f, new Vector3(10.0f, 1.0f, 1.0f), Easing.Exponential.easeOut, UITweener.Style.Once);
        exploded.gameObject.SetActive(true);
        particle.gameObject.SetActive(false);
        if (explosionClip)
            AudioController.PlaySound(GetComponent<AudioSource>(), explosionClip);
    }
}
