// Stand-in for the NGUI kit's popup list and localization (UIPopupList, Localization): plain, headless.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A new selection is sent (as functionName with the item) to eventReceiver.
/// </summary>
public class UIPopupList : MonoBehaviour
{
	public List<string> items = new List<string>();
	public GameObject eventReceiver;
	public string functionName = "OnSelectionChange";

	[SerializeField] string mSelectedItem;

	public string selection
	{
		get { return mSelectedItem; }
		set
		{
			if (mSelectedItem == value) return;
			mSelectedItem = value;
			if (eventReceiver != null && !string.IsNullOrEmpty(functionName))
				eventReceiver.SendMessage(functionName, mSelectedItem, SendMessageOptions.DontRequireReceiver);
		}
	}
}

/// <summary>
/// The languages the game ships (one text asset each) and the one in use (the first by default).
/// </summary>
public class Localization : MonoBehaviour
{
	static Localization mInstance;

	public TextAsset[] languages;

	[SerializeField] string mLanguage;

	public static Localization instance { get { return mInstance; } }

	public string currentLanguage
	{
		get
		{
			if (string.IsNullOrEmpty(mLanguage) && languages != null && languages.Length > 0 && languages[0] != null)
				mLanguage = languages[0].name;
			return mLanguage;
		}
		set { mLanguage = value; }
	}

	void Awake()
	{
		mInstance = this;
	}

	void OnDestroy()
	{
		if (mInstance == this) mInstance = null;
	}
}
