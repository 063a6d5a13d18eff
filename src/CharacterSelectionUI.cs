/*
 * Character picker screen. A single instance is built from a prefab under UIRoot and opens on the
 * saved character. The arrows step through Global.characters. MoveInDirection holds the browsing
 * index (currentCharacter) and refreshes the title, sprite, cost and button label. OnButtonPressed
 * then buys the shown character with lights, selects an owned one, or goes back; each selection is
 * written to AppPrefs and flushed before the main menu returns.
 */
using UnityEngine;
using UnityEngine.UI;

public class CharacterSelectionUI : MonoBehaviour
{

	public static CharacterSelectionUI instance;

	public GameObject leftarrow;
	public GameObject rightarrow;

	public Text title;
	public Image character;
	public Button selectButton;
	public Text selectButtonLabel;

	int currentCharacter;
	public GameObject costPanel;
	public Text cost;

	public Sprite[] sprites;

	/// <summary>
	/// Prices in lights, indexed like Global.characters; for example, index 2 costs 10000.
	/// </summary>
	int[] costs = new int[]{0, 1000, 10000, 20000, 50000};

	void Start ()
	{
		ShowUI ();
	}

	public static CharacterSelectionUI CreateUI ()
	{
		// Only one screen exists at a time; OnDestroy clears instance so the next call builds a
		// fresh one.
		if (instance == null) {
			GameObject childObject = Instantiate(Resources.Load("Prefabs/UI/CharacterSelection")) as GameObject;
			GameObject rootObject = GameObject.Find("UIRoot");
			childObject.transform.SetParent(rootObject.transform, false);
			childObject.transform.localScale = Vector3.one;
			instance = childObject.GetComponent<CharacterSelectionUI>() ;
		}

		return instance;
	}


	void OnDestroy ()
	{
		instance = null;
	}

	public void ShowUI ()
	{      
		// currentCharacter starts at 0, so passing the saved index as a step lands directly on
		// that character.
		MoveInDirection(Global.currentCharacterIndex);
	}

	public void OnButtonPressed (GameObject sender)
	{
		AudioController.ButtonSound ();
		int btnIndex = int.Parse (sender.name);
		switch (btnIndex) {
		case 0:
			MainMenu.CreateUI ();
			Destroy (this.gameObject);
			break;
		case 1:
			if (Global.purchasedCharacters [currentCharacter] == 0) {
				// Buying index 2 with 12000 lights leaves 2000; the new count is saved and the
				// character becomes the selected one.
				if (Global.lightCount >= costs [currentCharacter]) {
					Global.lightCount -= costs [currentCharacter];
					Global.SetLights (Global.lightCount);
					Global.currentCharacter = Global.characters [currentCharacter];
					Global.currentCharacterIndex = currentCharacter;

					AppPrefs.SetInt ("CI", Global.currentCharacterIndex);

					Global.purchasedCharacters [currentCharacter] = 1;
					AppPrefs.SetInt ("CP" + currentCharacter, 1);
					MainMenu.CreateUI ();
				} else {
					PopupUI.CreateUI ("Not enough lights.", null, false);
					// Returning here skips the flush and the Destroy, so the screen stays open.
					return;
				}
			}
			else{
				Global.currentCharacter = Global.characters [currentCharacter];
				Global.currentCharacterIndex = currentCharacter;
				AppPrefs.SetInt ("CI", Global.currentCharacterIndex);
				MainMenu.CreateUI ();
			}

			AppPrefs.Flush ();
			Destroy (this.gameObject);
			break;
		}
	}

	public void OnArrowPressed(int dir){
		AudioController.ButtonSound ();
		MoveInDirection (dir);

	}

	void MoveInDirection(int dir){
		currentCharacter += dir;
		// Steps are clamped to 0..Length-1 and the arrow at a reached end is hidden; the other
		// arrow is shown again only in the middle branch.
		if (currentCharacter < 1) {
			currentCharacter = 0;
			leftarrow.SetActive (false);
		} else if (currentCharacter >= Global.characters.Length-1) {
			currentCharacter = Global.characters.Length-1;
			rightarrow.SetActive (false);
		}
		else{
			leftarrow.SetActive (true);
			rightarrow.SetActive (true);
		}

		title.text = Global.characterTitles [currentCharacter];
		character.sprite = sprites [currentCharacter];
		character.GetComponent<TweenScale> ().Reset ();
		character.GetComponent<TweenScale> ().Play (true);

		if (Global.purchasedCharacters [currentCharacter] == 1) {
			costPanel.SetActive (false);
		} else {
			costPanel.SetActive (true);
			
		}
		cost.text = string.Format("{0:#,#}",costs [currentCharacter]);
		// Label rule: an unowned character shows Buy, the owned selected one shows a disabled
		// Selected, and any other owned one shows Select.
		if (Global.purchasedCharacters [currentCharacter] == 0) {
			selectButtonLabel.text = "Buy";
			selectButton.interactable = true;
		} else if (currentCharacter == Global.currentCharacterIndex) {
			selectButtonLabel.text = "Selected";
			selectButton.interactable = false;
		} else {
			selectButtonLabel.text = "Select";
			selectButton.interactable = true;
		}
	}
}
