/*
 * Fires a projectile for the player's attack. attack raises isPlaying and starts a coroutine that,
 * after releaseDelay seconds, clones the arrow object at its own position and rotation and
 * activates the clone; isPlaying falls 0.2 seconds later, which lets PlayerController leave its
 * attack state.
 */
using UnityEngine;
using System.Collections;

public class ArrowAttack : DAttackable {

    bool _isPlaying = false;
    public override void attack()
    {
        _isPlaying = true;
        StartCoroutine(attackFunc());
    }

    public override bool isPlaying
    {
        get
        {
            return _isPlaying;
        }
    }

    public GameObject arrow;
    public float releaseDelay;
    IEnumerator attackFunc()
    {
        yield return new WaitForSeconds(releaseDelay);
        GameObject arr = Instantiate(arrow, arrow.transform.position, arrow.transform.rotation) as GameObject;
        arr.SetActive(true);
        yield return new WaitForSeconds(0.2f);
        _isPlaying = false;
    }
}
