/*
 * Scale attack: after releaseDelay it shows the plane and eases its local scale from its current
 * value to targetScale over scaleTime seconds. isPlaying stays true until one frame after the
 * growth ends.
 */
using UnityEngine;
using System.Collections;

public class EScaleAttack : DAttackable
{
    bool _isPlaying;
    public Transform plane;
    public float releaseDelay;
    public Vector3 targetScale;
    public float scaleTime;
    public override void attack()
    {
        _isPlaying = true;
        StartCoroutine(attackFunc());
    }

    public override bool isPlaying
    {
        get { return _isPlaying; }
    }

    /// <summary>
    /// Shows the plane and grows it to targetScale, and only then reports that it is finished.
    /// </summary>
    IEnumerator attackFunc()
    {
        yield return new WaitForSeconds(releaseDelay);
        plane.gameObject.SetActive(true);

        yield return StartCoroutine(scaleTo(targetScale, scaleTime));
        yield return 0;

        _isPlaying = false;
    }

    /// <summary>
    /// Lerps from the scale held at the start toward the target, using the eased fraction of
    /// elapsed time over duration.
    /// </summary>
    IEnumerator scaleTo(Vector3 target, float duration)
    {
        bool _running = true;
        Vector3 start = plane.localScale;
        float sTime = Time.time;
        while (_running)
        {
            float ease = 1.0f;
            // When duration is zero or less, ease stays 1, so the target is set on the first frame
            // and the loop ends after it.
            if (duration > 0)
                ease = Easing.Exponential.easeOut((Time.time - sTime) / duration);
            plane.localScale = Vector3.Lerp(start, target, ease);
            yield return 0;
            // The check runs after the frame's yield. The loop stops on the first frame whose
            // elapsed time is past duration or whose ease reached 1.
            if (Time.time - sTime > duration || ease >= 1)
                _running = false;
        }
    }
}
