/*
 * Destroys the object once it has been out of every camera's view for 10 seconds.
 */
using UnityEngine;

public class DestroyOnInvisible : MonoBehaviour
{

    void OnBecameInvisible()
    {
        Invoke("DestroyNow", 10);
    }

    void OnBecameVisible()
    {
        // Becoming visible again cancels a pending destruction.
        CancelInvoke("DestroyNow");
    }

    void DestroyNow()
    {
        Destroy(transform.gameObject);
    }
}
