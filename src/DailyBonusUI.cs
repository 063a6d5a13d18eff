/*
 * Daily reward flow. IsBonus decides, once per run, whether server time allows a bonus and opens
 * the screen if it does. The start button sets a flag; Update then launches SpinTheWheel, which
 * eases the wheel to a precomputed angle. selectRewardToBeGiven maps the final angle back to a
 * prize index, which closeDailyBonus pays out and persists.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DailyBonusUI : MonoBehaviour {

	public static DailyBonusUI instance = null;
	/// <summary>
	/// Set on the first IsBonus call that finds server time, so later calls in the same run return
	/// false.
	/// </summary>
	static bool bonusDelivered;

	public  List<int> prize;
	public AnimationCurve animationCurves;
	public Transform wheel;
	public GameObject startWheelSpinBtn;
	public GameObject closeWheelBtn;
	private bool wheelOfFortuneStart, spinning;
	private float anglePerItem, time;
	private int randomTime, itemNumber;
	float[] sectorAngles;

	// Use this for initialization
	void Start () {
		ShowUI();
	}

	void OnDestroy(){
		instance = null;
	}

	public static bool IsBonus(){
		if (bonusDelivered || !ServerTime.hasTime)
			return false;
		bonusDelivered = true;

		string dailyBonusDate = AppPrefs.GetString("LDD", "");

		// A first-time player gets the bonus at once and the current server date is stamped.
		if (PlayerPrefs.GetString("FTP", "NewUser") == "NewUser") {
			AppPrefs.SetString ("LDD", ServerTime.serverTime.ToString ());
			CreateUI ();
			return true;
		}

		DateTime savedDate;
		// If parsing fails, savedDate stays DateTime.MinValue, so the difference is large and the
		// bonus is given.
		DateTime.TryParse(dailyBonusDate, out savedDate);
		TimeSpan timeDifference = ServerTime.serverTime.Subtract(savedDate);
		Debug.Log ("Days: " + timeDifference.Days);
		// Less than one whole day since the stamp means no bonus; otherwise the stamp moves to the
		// current server time.
		if (timeDifference.Days < 1) {
			return false;
		} else {
			AppPrefs.SetString ("LDD", ServerTime.serverTime.ToString ());
		}
		CreateUI ();
		return true;

	}

	public static DailyBonusUI CreateUI () {
		if (instance == null) {
			GameObject childObject = Instantiate (Resources.Load ("Prefabs/UI/DailyBonus")) as GameObject;
			GameObject rootObject = GameObject.Find ("UIRoot");
			childObject.transform.SetParent (rootObject.transform, false);
			childObject.transform.localScale = Vector3.one;
			instance = childObject.GetComponent<DailyBonusUI> ();
		}
		return instance;
	}

	public void ShowUI ()
	{
		sectorAngles = new float[] { 60, 120, 180, 240, 300, 360 };
		spinning =  false;
		wheelOfFortuneStart = false;
		anglePerItem = 360/prize.Count;
	}

	public void OnButtonPressed (GameObject sender)
	{
		AudioController.ButtonSound ();
		int btnIndex = int.Parse (sender.name);
		if (btnIndex == 0) {
			Destroy (this.gameObject);
			MainMenu.CreateUI ();
		} else {
			// The button's name is both its index and its reward: a button named 50 adds 50 lights
			// and is then disabled.
			Global.lightCount += btnIndex;
			Global.SaveLights ();
			sender.GetComponent <Button> ().interactable = false;
			Text btnText = sender.GetComponentInChildren<Text> ();
			btnText.text = "Collected";
		}
	}


	public void startWheelOfFortune()
	{
		AudioController.ButtonSound ();
		wheelOfFortuneStart = true;
		startWheelSpinBtn.SetActive (false);
	}

	public void closeDailyBonus()
	{
		AudioController.ButtonSound ();
		Global.lightCount += prize[itemNumber];
		Global.SaveLights ();
		closeWheelBtn.GetComponent <Button> ().interactable = false;
		PlayerPrefs.SetString ("FTP", "OldUser");
		AppPrefs.Flush ();
		MainMenu.CreateUI ();
		Destroy (this.gameObject);
	}

	// Update is called once per frame
	void Update () {
		if (wheelOfFortuneStart && !spinning){
			// Int Range excludes the upper bound, giving 3 to 5 full turns. For example, 4 turns
			// on item 2 gives -(1440+180) = -1620 degrees over 8 seconds.
			randomTime = UnityEngine.Random.Range(3,6);	
			itemNumber = UnityEngine.Random.Range (0, prize.Count);
			float angle = (-(360*randomTime + sectorAngles[itemNumber]));
			StartCoroutine(SpinTheWheel(2 * randomTime,angle));
		}

	}

	IEnumerator SpinTheWheel(float time,float maxAngle){
		spinning =  true;
		wheelOfFortuneStart = false;

		float timer = 0.0f;
		float startAngle = wheel.eulerAngles.z;
		while (timer < time) {
			float t = timer / time;
			// Smootherstep easing (6t^5-15t^4+10t^3), so the spin starts and stops gently.
			t = t * t * t * (t * (6f * t - 15f) + 10f);
			float angle = Mathf.Lerp (startAngle, maxAngle, t);
			wheel.eulerAngles = new Vector3(0,0,angle);
			timer += Time.deltaTime;
			yield return 0;
		}

		if (timer >= time) {
			// After the loop the wheel is set exactly to maxAngle; the remainder is negative, e.g.
			// -1620 % 360 = -180.
			startAngle = maxAngle%360;
			float t = 1;
			t = t * t * t * (t * (6f * t - 15f) + 10f);
			float angle = Mathf.Lerp (startAngle, maxAngle, t);
			wheel.eulerAngles = new Vector3(0,0,angle);
		}

		selectRewardToBeGiven (startAngle + 360);
	}

	void selectRewardToBeGiven(float startAngle)
	{
		// Find out which portion of the arc the arrow is pointing to... That will be the PRIZE!
		itemNumber = 5;
		for (int i = 0; i < prize.Count; i++) {
			// A target sector of 60 ends at -60+360 = 300, index 4; 180 ends at 180, index 2; 360
			// ends at 0+360 = 360, index 5. With no match the index stays 5.
			if (startAngle == sectorAngles [i]) {
				itemNumber = i;
				break;
			}
		}
		closeWheelBtn.SetActive (true);
		Text btnText = closeWheelBtn.GetComponentInChildren<Text> ();
		if (itemNumber == prize.Count - 1)
			btnText.text = "Okay";
		else
			btnText.text = "Collect";
	}

}
