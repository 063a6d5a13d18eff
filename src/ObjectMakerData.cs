/*
 * Settings and state for one object stream driven by AllObjectMaker. Init gathers existing
 * children of parent into a queue. MakeNewObject first removes or hides queued segments the camera
 * has passed, then adds a new segment only when the last one is not far enough ahead of the
 * camera. Placement follows makeDirection: only the axes it marks carry over from the previous
 * endpoint, and the other axes come from firstPosition.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class ObjectMakerData
{
    public String displayName;
    public bool enabled = true;
    public GameObject[] objects;
    public Vector3 minSeperation;
    public Vector3 maxSeperation;
    public Transform parent;
    public bool destroyable = true;

    public Vector3 preMakeOffsetDistanceFromCamera;
    public Vector3 makeDirection;
    public Vector3 generationLimit = Vector3.zero;
    private ObjectSegment lastObject;
    public bool createContinuous;
    public Vector3 firstPosition;
    private Vector3 antiFirstPosition;
    public Vector3 destroyOffset;
    Queue<ObjectSegment> presentObjects = new Queue<ObjectSegment>();
    public bool pooling = false;

    public void Init()
    {
        // Toggle gives 1 on the axes makeDirection leaves out. With makeDirection (1,0,0) and
        // firstPosition (0,-2,0), the result here is (0,-2,0).
        antiFirstPosition = firstPosition;
        antiFirstPosition.Scale(MyUtils.Toggle(makeDirection));
        // A stream with a single prefab always pools.
        if (objects.Length == 1)
            pooling = true;

        foreach (Transform child in parent)
        {
            // Each child of parent must carry an ObjectSegment, because every queued entry is used
            // as one later.
            presentObjects.Enqueue(child.gameObject.GetComponent<ObjectSegment>());
        }
    }

    private GameObject GetObjectToInstantiate()
    {
        if (objects.Length <= 0)
            return null;
        return objects[UnityEngine.Random.Range(0, objects.Length)].gameObject;
    }

    private ObjectSegment getFromPool()
    {
        var go = GetObjectToInstantiate();
        if (go == null)
            return null;
        ObjectSegment obj = null;
        // Only the oldest queued segment is reused, and only while it is inactive. It goes back to
        // the tail, so the queue turns over in order. A reused segment is whatever was queued, not
        // the prefab just picked.
        if (pooling && presentObjects.Count > 0 && !presentObjects.Peek().gameObject.activeInHierarchy)
        {
            obj = presentObjects.Dequeue();
            presentObjects.Enqueue(obj);
        }
        if (obj == null)
        {
            obj = ((GameObject)GameObject.Instantiate(go)).GetComponent<ObjectSegment>();
            presentObjects.Enqueue(obj);
        }
        obj.gameObject.SetActive(true);
        return obj;
    }

    private void addToPool(ObjectSegment obj)
    {
    }

    public ObjectSegment MakeNewObject(Vector3 camPosition)
    {
        if (destroyable)
            DeleteOldObjects(camPosition);
        if (lastObject != null)
        {
            // generationLimit.x stops the stream once the last endpoint passes it. A value of 0 or
            // less means no limit.
            if (generationLimit.x > 0 && lastObject.endpoint.position.x > generationLimit.x)
                return null;
            var diff = lastObject.transform.position - camPosition;
            // No object is made while the last one is at least the premake offset ahead of the
            // camera on every axis makeDirection marks.
            if (MyUtils.IsGreaterOrEqual(diff, preMakeOffsetDistanceFromCamera, makeDirection))
                return null;            
        }
        var newObj = getFromPool();
        if (newObj == null)
        {
            // Reached only when objects is empty.
            Debug.LogError("not object found in pool " + this);
            return null;
        }
        newObj.transform.parent = parent;
        
        if (lastObject != null)
        {
            // Example: with makeDirection (1,0,0), an endpoint at (12,5,0) keeps only x, giving
            // (12,0,0). Adding (0,-2,0) gives (12,-2,0), and then the random separation is added.
            Vector3 oldPosition = lastObject.endpoint.position;
            oldPosition.Scale(makeDirection);
            oldPosition += antiFirstPosition;
            newObj.transform.position = oldPosition+ MyUtils.RandomV(minSeperation, maxSeperation);
            newObj.transform.rotation = lastObject.endpoint.rotation;
        }
        else
        {
            newObj.transform.position = firstPosition;
        }
        
        newObj.gameObject.SetActive(true);
        lastObject = newObj;

        return newObj;
    }

    void DeleteOldObjects(Vector3 camPos)
    {
        while (presentObjects.Count > 0)
        {
            // With pooling, the queue ends at the first inactive head. Since the hidden head stays
            // in the queue, each call hides at most one segment.
            if (pooling && !presentObjects.Peek().gameObject.activeInHierarchy)
                break;
            var diff = camPos - presentObjects.Peek().endpoint.position;
            // A segment goes once the camera is past its endpoint by destroyOffset on each axis
            // makeDirection marks. Without pooling, it is destroyed and the loop checks the next
            // one.
            if (MyUtils.IsGreaterOrEqual(diff, destroyOffset, makeDirection))
                if (pooling)
                    presentObjects.Peek().gameObject.SetActive(false);
                else
                    GameObject.DestroyImmediate(presentObjects.Dequeue().gameObject);
            else
                break;
        }
    }
}
