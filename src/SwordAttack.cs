/*
 * After releaseDelay the player becomes immortal, the arrow object is shown, the camera zooms in
 * and the HUD receives attackTime; after attackTime seconds all of that is undone.
 */
using UnityEngine;
using System.Collections;

public class SwordAttack : DAttackable {
    bool _isPlaying = false;
    public GameObject arrow;
    public float releaseDelay;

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

    public float maxSpeed;
    public float boostSpeed;
    public float attackTime = 3;
    IEnumerator attackFunc()
    {
        yield return new WaitForSeconds(releaseDelay);
        PlayerController.instance.immortality = true;
        arrow.SetActive(true);
        SmoothFollow2D.instance.ZoomIn();
        HudUI.instance.SetAttackTime(attackTime);
        yield return new WaitForSeconds(attackTime);
        SmoothFollow2D.instance.ZoomOut();
        arrow.SetActive(false);
        PlayerController.instance.immortality = false;
        // isPlaying falls before the extra second, so the player leaves its attack state first;
        // the HUD buttons return a second later, and only if HudUI still exists and is enabled.
        _isPlaying = false;
        yield return new WaitForSeconds(1f);
        if(HudUI.instance!=null && HudUI.instance.enable)
        HudUI.instance.ButtonVisibility(true);

    }
}
