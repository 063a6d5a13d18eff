/*
 * Loads a prefab from Resources by name and instantiates it under the GameObject named UIRoot,
 * keeping its local transform but setting scale to one; Start does this for objectName.
 */
using UnityEngine;

public class UIObjectInstantiator : MonoBehaviour
{
	public string objectName;

	void Start ()
	{
        CreateObjectUI (objectName);
	}

    public static GameObject CreateObjectUI(string name, bool forPopup) {
        GameObject go = GameObject.Instantiate (Resources.Load(name)) as GameObject;
        Transform root = GameObject.Find ("UIRoot").transform;
        go.transform.SetParent (root, false);
		go.transform.localScale = Vector3.one;
        return go;
    }

	public static GameObject CreateObjectUI(string name) {
		return CreateObjectUI(name, false);
	}
}
