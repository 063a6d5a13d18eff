/*
 * Collecting tells any Finish receiver on the object, then hides the object rather than destroying
 * it.
 */
using UnityEngine;

public class Collectable : MonoBehaviour {

    public virtual void Collect()
    {
        gameObject.SendMessage("Finish", SendMessageOptions.DontRequireReceiver);
        gameObject.SetActive(false);
    }

}
