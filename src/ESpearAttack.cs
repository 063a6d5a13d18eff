/*
 * Spear attack: after releaseDelay it shows the plane, stretches its x scale out to 10 over one
 * second and back to 0 over another second, then hides it. isPlaying stays true through both
 * stages and one more frame.
 */
using UnityEngine;
using System.Collections;

public class ESpearAttack : DAttackable
{
    bool _isPlaying;
    public Transform plane;
    public float releaseDelay;
    public override void attack()
    {
        _isPlaying = true;
        StartCoroutine(attackFunc());
    }

    public override bool isPlaying
    {
        get { return _isPlaying; }
    }

    IEnumerator attackFunc()
    {
        yield return new WaitForSeconds(releaseDelay);
        plane.gameObject.SetActive(true);
        // Each stage starts from whatever scale the plane holds then, so the retraction begins
        // where the extension stopped. y and z are set to 1 in both stages.
        yield return StartCoroutine(scaleTo(new Vector3(10.0f, 1.0f, 1.0f), 1.0f));
        yield return StartCoroutine(scaleTo(new Vector3(0.0f, 1.0f, 1.0f), 1.0f));
        plane.gameObject.SetActive(false);
        yield return 0;

        _isPlaying = false;
    }

    /// <summary>
    /// Eases localScale from its starting value toward the target, with the same stop rule as the
    /// other attack scalers.
    /// </summary>
    IEnumerator scaleTo(Vector3 target, float duration)
    {
        bool _running = true;
        Vector3 start = plane.localScale;
        float sTime = Time.time;
        while (_running)
        {
            float ease = 1.0f;
            if (duration > 0)
                ease = Easing.Exponential.easeOut((Time.time - sTime) / duration);
            plane.localScale = Vector3.Lerp(start, target, ease);
            yield return 0;
            if (Time.time - sTime > duration || ease >= 1)
                _running = false;
        }
    }
}
