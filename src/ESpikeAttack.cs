/*
 * Spike attack: after releaseDelay it raises every spike in planes, one after another, then lowers
 * them in the same order and hides them all.
 */
using UnityEngine;
using System.Collections;

public class ESpikeAttack : DAttackable
{
    bool _isPlaying;
    public Transform[] planes;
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
        for (int i = 0; i < planes.Length; i++)
        {
            planes[i].gameObject.SetActive(true);
            // Each spike rises to local y 0.2 over 0.2 seconds. The move is not awaited, so the
            // next spike starts 0.05 seconds later. With 4 spikes the rises start at 0, 0.05, 0.10
            // and 0.15 seconds, and the loop takes 0.2 seconds in all.
            StartCoroutine(moveTo(planes[i], new Vector3(planes[i].localPosition.x, 0.2f, planes[i].localPosition.z), 0.2f));
            yield return new WaitForSeconds(0.05f);
        }
        yield return new WaitForSeconds(0.1f);
        for (int i = 0; i < planes.Length; i++)
        {
            // The spikes sink to local y -0.5 in the same staggered way, keeping the x and z they
            // have when the move begins.
            StartCoroutine(moveTo(planes[i], new Vector3(planes[i].localPosition.x, -0.5f, planes[i].localPosition.z), 0.2f));
            yield return new WaitForSeconds(0.05f);
        }
        yield return new WaitForSeconds(0.05f);
        for (int i = 0; i < planes.Length; i++)        
            planes[i].gameObject.SetActive(false);
       
        _isPlaying = false;
    }

    /// <summary>
    /// Eases one transform's localPosition from where it is now toward target, stopping once the
    /// elapsed time passes duration or ease reaches 1.
    /// </summary>
    IEnumerator moveTo(Transform plane, Vector3 target, float duration)
    {
        bool _running = true;
        Vector3 start = plane.localPosition;
        float sTime = Time.time;
        while (_running)
        {
            float ease = 1.0f;
            if (duration > 0)
                ease = Easing.Exponential.easeOut((Time.time - sTime) / duration);
            plane.localPosition = Vector3.Lerp(start, target, ease);
            yield return 0;
            if (Time.time - sTime > duration || ease >= 1)
                _running = false;
        }
    }
}
