/*
 * Builds an endless chain of segments. Each new copy is placed a random distance along the
 * previous endpoint's right direction and takes that endpoint's rotation. The maker then moves its
 * own transform to the new endpoint. When relativeTransform comes within 5 units on x of the
 * newest segment's trigger, the next segment is made. Every object in the list needs an
 * ObjectSegment.
 */
using UnityEngine;

public class ObjectMaker : MonoBehaviour
{
    public Transform relativeTransform;
    public GameObject[] objects;
    public float minSeperation, maxSeperation;
    public bool clampHeight;
    public float minHeight, maxHeight;
    public Transform parent;
    private GameObject lastObject;
    private Transform trigger, endpoint;
    private int[] randIndex;

	// Use this for initialization
	void Start () {
        // The first segment is placed from the maker's own transform.
        endpoint = transform;
        randIndex = new int[objects.Length];
        for (int i = 0; i < randIndex.Length; i++)
            randIndex[i] = i;
        MakeNewObject();
	}
	
	// Update is called once per frame
	void Update () {
        // If the newest segment was destroyed, the chain restarts from the last endpoint, or from
        // the maker itself if that endpoint is gone too.
        if (trigger == null)
        {
            if (endpoint == null)
                endpoint = transform;
            MakeNewObject();
        }

        if (Mathf.Abs(trigger.position.x - relativeTransform.position.x) < 5.0f)
            MakeNewObject();
	}

    void MakeNewObject()
    {
        lastObject = (GameObject)GameObject.Instantiate(GetObjectToInstantiate());
        lastObject.transform.parent = parent;
        lastObject.transform.position = endpoint.position + endpoint.right * Random.Range(minSeperation, maxSeperation);
        lastObject.transform.rotation = endpoint.rotation;
        lastObject.SetActive(true);
        trigger = lastObject.GetComponent<ObjectSegment>().trigger;
        endpoint = lastObject.GetComponent<ObjectSegment>().endpoint;
        transform.position = endpoint.position;
    }

    GameObject GetObjectToInstantiate()
    {
        // With clampHeight on, prefabs are tried in shuffled order. The first one whose end height
        // lies strictly between minHeight and maxHeight is taken, and objects[0] is used when none
        // fits.
        if (clampHeight)
        {
            randmizeIndexArray();
            for (int i = 0; i < randIndex.Length; i++)
            {
                // The end height is the current endpoint y plus the prefab's endpoint local y:
                // with the endpoint at 2 and a local y of 1.5, this gives 3.5, which is accepted
                // when maxHeight is 4.
                var yC = endpoint.position.y + objects[randIndex[i]].GetComponent<ObjectSegment>().endpoint.localPosition.y;
                if (yC < maxHeight && yC > minHeight)
                    return objects[randIndex[i]];
            }
            return objects[0];
        }
        else
        {
            return objects[Random.Range(0, objects.Length)];
        }
    }

    /// <summary>
    /// Partial shuffle: each index in the first half is swapped with a random index, which may be
    /// itself.
    /// </summary>
    void randmizeIndexArray()
    {
        for (int i = 0; i < randIndex.Length/2; i++)
        {
            int val = randIndex[i];
            int secindex = Random.Range(0, randIndex.Length);
            randIndex[i] = randIndex[secindex];
            randIndex[secindex] = val;
        }
    }
}
