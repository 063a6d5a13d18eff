/*
 * Builds the level selection screen. CreateUI instantiates the prefab under UIRoot once. Start
 * then calls ShowUI, which clones refElement for every level into pages of 15 and styles each tile
 * from the saved "Level" value. It then opens the page holding the current level. The arrow
 * buttons page through levelsPage. A pressed tile loads the gameplay scene at its level, and a
 * button named "0" returns to the main menu.
 */
using UnityEngine;
using UnityEngine.UI;
using MineTo;

public class LevelSelectionUI : MonoBehaviour 
{
    public static LevelSelectionUI instance;

    public GameObject refElement;

    public Button leftNavigation;
    public Button rightNAvigation;

    public Transform[] levelsPage;
    public ScrollRectExtension scroll;

    private int currentActivePage;

    void Start() {
        ShowUI();
    }

    void OnDestroy()
    {
        instance = null;
    }

    public static LevelSelectionUI CreateUI()
    {
        if (instance == null)
        {
            GameObject go = Instantiate(Resources.Load("Prefabs/UI/LevelSelection")) as GameObject;
            GameObject uiRoot = GameObject.Find("UIRoot");
            go.transform.SetParent(uiRoot.transform, false);
            go.transform.localScale = Vector3.one;
            instance = go.GetComponent<LevelSelectionUI>();
        }
        return instance;
    }

    public void ShowUI() {
        // With no saved value the player starts at level 1.
        LevelController.currentLevel = AppPrefs.GetInt("Level", 1);
        int pageIndex = 0;
        int count = 0;
        for (int i = 0; i < LevelController.MaxLevels; i++) {
            GameObject anElement = Instantiate(refElement) as GameObject;
            anElement.SetActive(true);
            anElement.transform.SetParent(levelsPage[pageIndex], false);

            LevelSelectionElementUI levelSelectionElementScript = anElement.GetComponent<LevelSelectionElementUI>();
            // The one-based level number becomes the object name, which OnButtonPressed parses
            // back.
            anElement.name = string.Empty + (i + 1);
            levelSelectionElementScript.setLockedLevelData(i); 

            // With currentLevel 3, tiles 1 and 2 become played, tile 3 becomes current, and the
            // rest stay locked.
            if (i + 1 < LevelController.currentLevel) {
                levelSelectionElementScript.setPlayedLevelData();
            } else if (i + 1 == LevelController.currentLevel) {
                levelSelectionElementScript.setCurrentLevelData();
            }

            count++;

            // Each page holds 15 tiles, so levelsPage needs at least MaxLevels / 15 entries,
            // rounded up.
            if(count == 15) {
                pageIndex++;
                count = 0;
            }
        }



        // Opens on the page holding currentLevel; for example level 16 gives 15 / 15 = page 1.
        updateNavigationButtons((LevelController.currentLevel - 1) / 15);
    }

    public void OnButtonPressed(GameObject sender)
    {
        // int.Parse throws on a non-numeric name, so every button wired here must be named with a
        // number.
        int level = int.Parse(sender.name);
        AudioController.ButtonSound();
        if (level == 0)
        {
            MainMenu.CreateUI();
            Destroy(gameObject);
        }
        else
        {
            LevelController.currentLevel = level;
            // The border is removed before the scene change.
            BorderUI.instance.DestroyBorder();
            Application.LoadLevel("Scene3");
            Destroy(gameObject);
        }
    }

    private void updateNavigationButtons(int page) {
        currentActivePage = page;
        for (int i = 0; i<levelsPage.Length; i++) {
            levelsPage [i].gameObject.SetActive (false);
        }
        levelsPage [currentActivePage].gameObject.SetActive (true);
        // Each arrow is enabled exactly when there is a page on its side.
        leftNavigation.interactable = currentActivePage > 0;
        // With three pages, page 0 disables only the left arrow and page 2 disables only the right
        // arrow.
        rightNAvigation.interactable = currentActivePage < levelsPage.Length - 1;
    }

    public void onLeftArrowClicked() {
        // No bounds check is done here; the arrows are kept non-interactable at either end by
        // updateNavigationButtons.
        int prevPage = currentActivePage - 1;
        updateNavigationButtons (prevPage);
    }

    public void onRightArrowClicked() {
        int nextPage = currentActivePage + 1;
        updateNavigationButtons (nextPage);
    }
}
