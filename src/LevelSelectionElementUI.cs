/*
 * Gives one level tile its locked, current or played look by swapping the background sprite and
 * toggling the title and play button. LevelSelectionUI always calls setLockedLevelData first,
 * which writes the title text, and may then upgrade the tile.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelSelectionElementUI : MonoBehaviour {
    public Text title;
    public Text description; 
    public Text reward;
    public Button playButton;

    public Image levelBg;
    /// <summary>
    /// Read by index: 0 locked, 1 current, 2 played, so at least three sprites are needed.
    /// </summary>
    public Sprite[] levelBgImages;
    
    public void setPlayedLevelData() 
    {
        title.gameObject.SetActive(true);
        playButton.interactable = true;
        levelBg.sprite = levelBgImages[2];
    }

    public void setCurrentLevelData() 
    {
        title.gameObject.SetActive(true);
        playButton.interactable = true;
        levelBg.sprite = levelBgImages[1];
    }

    public void setLockedLevelData(int level)
    {
        // level is zero-based, so level 0 shows "1".
        title.text = (level + 1) + string.Empty;
        title.gameObject.SetActive(false);
        playButton.interactable = false;
        levelBg.sprite = levelBgImages[0];
    }
}
