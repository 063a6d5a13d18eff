/*
 * When a collider on layer 9 enters this trigger, both particle size limits are set to 0.5.
 */
using UnityEngine;

public class Bomb : MonoBehaviour {
    public ParticleEmitter particle;

    void OnTriggerEnter2D(Collider2D hit)
    {
        if (hit.gameObject.layer == 9)
        {
            particle.minSize = 0.5f;
            particle.maxSize = 0.5f;
        }
    }
}
