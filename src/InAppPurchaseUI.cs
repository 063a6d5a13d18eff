/*
 * Coin shop popup. It fills three title and price labels from the Purchaser price list, forwards
 * the buy buttons to Purchaser.BuyProduct, and runs the caller's callback on close.
 */
using System;
using UnityEngine;
using DarkUI;
using UnityEngine.UI;

public class InAppPurchaseUI : MonoBehaviour
{
	public static InAppPurchaseUI instance;
	
	public Text[] titles;
	public Text[] prices;

	public Action callback;



	void Start ()
	{
		ShowUI ();
	}

	void OnDestroy ()
	{
		instance = null;
	}

	public static InAppPurchaseUI CreateUI (Action callback)
	{
		if (instance == null) {
			GameObject childObject = Instantiate(Resources.Load("Prefabs/UI/InAppPurchase")) as GameObject;
			GameObject rootObject = GameObject.Find("UIRoot");
			childObject.transform.SetParent(rootObject.transform, false);
			childObject.transform.localScale = Vector3.one;
			instance = childObject.GetComponent<InAppPurchaseUI> ();
		}
		instance.callback = callback;

		return instance;
	}


	public void ShowUI ()
	{      
		// These locals shadow the fields of the same names; this. selects the Text arrays.
		string[] prices = MineTo.Purchaser.kPrices;
		string[] titles = new string[]{"1,000","10,000","50,000"};

		for (int i = 0; i < 3; i++) {

			this.titles[i].text = titles[i] + " coins";
			this.prices[i].text = "price: " + prices[i];

		}

	}

	public void OnButtonPressed (GameObject sender)
	{
		AudioController.ButtonSound ();
		int btnIndex = int.Parse (sender.name);
		switch (btnIndex) {
		case 0:
			if (callback != null) {
				callback ();
			}
			Destroy (this.gameObject);
			break;
		// Buttons 1 to 3 buy products 0 to 2.
		case 1:
			MineTo.Purchaser.BuyProduct (0);
			break;
		case 2:
			MineTo.Purchaser.BuyProduct (1);
			break;
		case 3:
			MineTo.Purchaser.BuyProduct (2);
			break;

		}
		// Every press, close included, ends by passing the current light count to
		// Global.SetLights.
		Global.SetLights (Global.lightCount);
	}
}
