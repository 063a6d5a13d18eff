using UnityEngine;

/// <summary>
/// Language selection.
/// </summary>

[RequireComponent(typeof(UIPopupList))]
[AddComponentMenu("NGUI/Interaction/Language Selection")]
public class LanguageSelection : MonoBehaviour
{
	UIPopupList mList;

	/// <summary>
	/// Find all needed components.
	/// </summary>

	void Start ()
	{
		mList = GetComponent<UIPopupList>();
		UpdateList();
		mList.eventReceiver = gameObject;
		mList.functionName = "OnLanguageSelection";
	}

	/// <summary>
	/// Update the contents of the popup list.
	/// </summary>

	void UpdateList ()
	{
		if (Localization.instance != null && Localization.instance.languages != null && Localization.instance.languages.Length > 0)
		{
			// The list is rebuilt only if languages exist; otherwise the items set in the editor
			// are kept.
			mList.items.Clear();

			for (int i = 0, imax = Localization.instance.languages.Length; i < imax; ++i)
			{
				TextAsset asset = Localization.instance.languages[i];

				if (asset != null)
				{
					mList.items.Add(asset.name);
				}
			}

			// Selects the current language, which may send OnLanguageSelection if the receiver is
			// already set.
			mList.selection = Localization.instance.currentLanguage;
		}
	}

	/// <summary>
	/// Notification of selection being changed.
	/// </summary>

	void OnLanguageSelection (string language)
	{
		// Does nothing when no localization instance is present.
		if (Localization.instance != null) Localization.instance.currentLanguage = language;
	}
}
