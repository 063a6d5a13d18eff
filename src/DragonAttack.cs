/*
 * Fire attack: after releaseDelay it clones the fire template, activates the copy and pushes it
 * right. It then reports playing for one more second, and EnemyController waits for that before it
 * leaves its attack state.
 */
using UnityEngine;
using System.Collections;

public class DragonAttack : DAttackable
{

    bool _isPlaying;
    public GameObject fire;
    public float releaseDelay;
    public override void attack()
    {
        _isPlaying = true;
        StartCoroutine(attackFunc());
    }

    public override bool isPlaying
    {
        get { return _isPlaying;}
    }

    IEnumerator attackFunc()
    {
        yield return new WaitForSeconds(releaseDelay);
        // The clone takes the template's own world pose, so the template marks the spot the fire
        // starts from.
        var f = (GameObject)Instantiate(fire, fire.transform.position, fire.transform.rotation);
        f.SetActive(true);
        f.GetComponent<Rigidbody2D>().AddForce(Vector2.right * 100.0f);
        yield return new WaitForSeconds(1);
        _isPlaying = false;
    }
}
