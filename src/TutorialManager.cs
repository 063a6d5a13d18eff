/*
 * Runs the first-play tutorial once. When AllObjectMaker exists it shows an intro box, then a jump
 * box and a double-jump box as the player nears the first child of particular makerData parents,
 * and counts an enemy step without a box. Each box freezes the player until continueGame, which
 * PlayerController calls on a jump or attack press. Once the steps reach 2, that call stores
 * FTUE_COMPLETE in PlayerPrefs and destroys this object; on later runs Start destroys it at once.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorialManager : MonoBehaviour
{
	public Text msgText;
	public GameObject msgBox;
	/// <summary>
	/// 0 before the jump box, 1 after it, 2 after the double-jump box, 3 after the enemy step.
	/// </summary>
	private int FTUE_STEPS = 0;
    private static TutorialManager instance;
    private bool introShown = false;

    /// <summary>
    /// Null before Awake and after destroy, so callers check it first.
    /// </summary>
    public static TutorialManager Instance
    {
        get
        {
            return instance;
        }
    }

    private void Awake()
    {
        instance = this;
    }

    void Start()
    {

		if(PlayerPrefs.GetInt("FTUE_COMPLETE") == 1)
		{
			Destroy(gameObject);
			enabled = false;
		}

    }

    private void OnDestroy()
    {
        instance = null;
    }

    void Update()
    {
		if(AllObjectMaker.Instance!=null)
		{
            if (!introShown)
            {
                showIntroMessage();
                introShown = true;
            }

			// diff is how far ahead of the player that child lies. Example: child at x 12.0 and
			// player at 9.6 give 2.4, within 2.5, so the jump box opens; the counter rises at
			// once, so it opens only once.
			if(FTUE_STEPS==0 && AllObjectMaker.Instance.makerData[10].parent.childCount>0)
			{
				float diff = AllObjectMaker.Instance.makerData[10].parent.GetChild(0).position.x - PlayerController.instance.transform.position.x;

				if(diff <= 2.5f)
				{
					showSingleJumpMessage();
				}


			}else if(FTUE_STEPS==1 && AllObjectMaker.Instance.makerData[8].parent.childCount>0)
			{
				float diff = AllObjectMaker.Instance.makerData[8].parent.GetChild(0).position.x - PlayerController.instance.transform.position.x;
				
				if(diff <= 1f)
				{
					showDoubleJumpMessage();
				}
				
				
			}else if(FTUE_STEPS==2 && AllObjectMaker.Instance.makerData[7].parent.childCount>0)
			{
				Debug.LogError(".......powerup 1 position...:" + AllObjectMaker.Instance.makerData[7].parent.GetChild(0).position);
				Debug.LogError(".......Player position...." + PlayerController.instance.transform.position);
				float diff = AllObjectMaker.Instance.makerData[7].parent.GetChild(0).position.x - PlayerController.instance.transform.position.x;
				
				if(diff <= 3f)
				{
					showEnemyKillMessage();
				}	

			}
		}


    }


	private void showMsgBox(string msg)
	{
        // Each box replaces the reference in msgBox, which continueGame destroys.
        msgBox = Instantiate(Resources.Load("Prefabs/UI/TutorialBox")) as GameObject;

        GameObject root = GameObject.Find("UIRoot");
        msgBox.transform.SetParent(root.transform, false);
		msgBox.transform.localScale = Vector3.one;

		msgBox.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = msg;

		PlayerController.instance.ToggleFreezePlayer(true);
		HudUI.instance.ToggleUserInput(true);

	}

	public void continueGame()
	{
		Destroy(msgBox);
		PlayerController.instance.ToggleFreezePlayer(false);
		HudUI.instance.ToggleUserInput(false);

		// The double-jump box brings the steps to 2, and the enemy step may raise them to 3 while
		// that box is open; the continueGame call that closes it ends the tutorial either way.
		if(FTUE_STEPS>=2)
		{	
			// Below 2, closing the intro or jump box only resumes play.
			completeFTUE();
		}

	}
	
	private void showIntroMessage()
	{
		showMsgBox("Orcs have stolen all the gold. Alpha have to collect all the gold and bring back home.");
	}
	private void showSingleJumpMessage()
	{
		showMsgBox("Tap on screen to jump");
		FTUE_STEPS++;
	}
	
	private void showDoubleJumpMessage()
	{
		showMsgBox("Long touch on screen to double jump");
		FTUE_STEPS++;
	}
	
	private void showEnemyKillMessage()
	{
		// No box for this step; it only advances the counter.
		FTUE_STEPS++;
	}
	
	private void completeFTUE()
	{
		HudUI.instance.ToggleUserInput(true);
		PlayerPrefs.SetInt("FTUE_COMPLETE",1);
		Destroy(gameObject);	//destroy the tutorial manager gameobject
	}

	
	
}
