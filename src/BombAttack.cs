/*
 * Throws a bomb for the player's attack. After releaseDelay seconds the bomb object is cloned at
 * its own pose, activated and pushed right with a force of 200 on its Rigidbody2D, which the clone
 * must have; isPlaying stays true until 0.2 seconds after the throw.
 */
using UnityEngine;
using System.Collections;

public class BombAttack : DAttackable {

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

    public GameObject bomb;
    public float releaseDelay;
    IEnumerator attackFunc()
    {
        yield return new WaitForSeconds(releaseDelay);
        GameObject arr = Instantiate(bomb, bomb.transform.position, bomb.transform.rotation) as GameObject;
        arr.SetActive(true);
        arr.GetComponent<Rigidbody2D>().AddForce(Vector2.right * 200);
        yield return new WaitForSeconds(0.2f);
        _isPlaying = false;
    }
}
