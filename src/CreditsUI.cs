/*
 * Statistics screen. One instance is created from a prefab under UIRoot and fills a list by
 * cloning a template row for each line built from StatsManager data. Closing runs the caller's
 * callback.
 */
using UnityEngine;
using DarkUI;
using System;
using UnityEngine.UI;

public class CreditsUI : MonoBehaviour
{

	public static CreditsUI instance;

	public UIAtlas atlas1;
	public UIFont font1;

	private DUILayout vLayout;

	private Vector2 size2;
	private Vector2 size3;
	public Action callback;
	public GameObject oneItem;
	public GameObject itemParent;

	void Start ()
	{
		ShowUI ();
	}

	void OnDestroy ()
	{
		instance = null;
	}



	public static CreditsUI CreateUI (Action callback)
	{
		if (instance == null) {
			GameObject childObject = Instantiate (Resources.Load ("Prefabs/UI/Credits")) as GameObject;
			GameObject rootObject = GameObject.Find ("UIRoot");
			childObject.transform.SetParent (rootObject.transform, false);
			childObject.transform.localScale = Vector3.one;
			instance = childObject.GetComponent<CreditsUI> ();
		}
		// The callback is replaced on every call, even when the screen already exists.
		instance.callback = callback;

		return instance;
	}

	public void ShowUI ()
	{

		StatsData data = StatsManager.I.Data;
		string[] statLines = new string[]{
			"Total Ads Watched : "+data.aw,
			"Total Revivals : "+data.rc,
			"Total Retries : "+data.rtc,
			"Total Game Duration : "+data.tdg,
			"Total Coins Collected : "+data.tcc,
			"Highes Coin in single run : "+data.hcs,
			"Total Runs : "+data.tpr
		};
		foreach (var item in statLines) {
			// Each stat line gets its own active copy of the oneItem template, placed under
			// itemParent.
			GameObject obj = (GameObject)Instantiate(oneItem);
			obj.SetActive (true);
			Text txt = obj.GetComponentInChildren<Text> ();
			obj.transform.parent =itemParent.transform;
			txt.text = item;
		}
	}

	public void OnClose ()
	{
		// The callback, when set, runs before the screen is destroyed.
		if (callback != null) {
			callback ();
		}
		Destroy (this.gameObject);
	}


}
