/*
 * Gives PlayerController.instance two seconds of immortality; isPlaying stays true for those two
 * seconds, keeping the player in its attack state until the immortality ends.
 */
using UnityEngine;
using System.Collections;

public class FireAttack : DAttackable {
    public override void attack()
    {
        _isPlaying = true;
        StartCoroutine(attackFunc());
    }

    bool _isPlaying = false;
    public override bool isPlaying
    {
        get
        {
            return _isPlaying;
        }
    }

    IEnumerator attackFunc()
    {
        PlayerController.instance.immortality = true;
        yield return new WaitForSeconds(2);
        PlayerController.instance.immortality = false;
        _isPlaying = false;
    }
}
