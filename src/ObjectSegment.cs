/*
 * Marks where the next segment attaches and the trigger point that prompts spawning.
 */
using UnityEngine;

public class ObjectSegment : MonoBehaviour
{
    public Transform endpoint;
    public Transform trigger;
}
