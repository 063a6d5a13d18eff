/*
 * Keeps several procedural object streams going, one ObjectMakerData entry per stream, all
 * measured against relativeTransform's position. Start runs each entry's Init and then asks every
 * enabled entry for one object. Update then asks every enabled entry on every frame, and each
 * entry decides for itself whether a new object is due.
 */
using UnityEngine;


public class AllObjectMaker : MonoBehaviour
{
    public Transform relativeTransform;    
    public ObjectMakerData[] makerData;
    private ObjectSegment last;
    private int count = 5;

    private static AllObjectMaker instance;

    public static AllObjectMaker Instance { get { return instance; } }

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        // Init has to run before an entry's first MakeNewObject, because it sets the placement
        // offset and fills the entry's queue from its parent's children.
        for (int i = 0; i < makerData.Length; i++)
        {
            makerData[i].Init();
            if (makerData[i].enabled)
                MakeNewObject(makerData[i]);
        }
    }

    private void MakeNewObject(ObjectMakerData makerData)
    {
        last = makerData.MakeNewObject(relativeTransform.position);
    }

    void Update()
    {
        for (int i = 0; i < makerData.Length; i++)
        {
            if (makerData[i].enabled)
                MakeNewObject(makerData[i]);
        }
    }

}
