/*
 * Runs the main menu screen. If the splash is still alive, Start tells it to finish and removes
 * this menu. Otherwise it creates the border, stops early when a daily bonus is due, sets the Menu
 * state, shows a banner and the news feed after 0.5 s, and reflects the chosen character and music
 * setting. Menu buttons open other screens and destroy the menu. Screens given a callback rebuild
 * the menu through CreateUI when they close, which works because OnDestroy clears instance.
 */
using UnityEngine;
using UnityEngine.UI;
using Facebook.Unity;

public class MainMenu : MonoBehaviour
{

    public static MainMenu instance;

    public Image icon;
    public Sprite[] sprites;
    public GameObject musicOn, musicOff;
    void Start()
    {
        AudioController.BackgroundMusic();
        AudioController.BackgroundMusicVolume(0.3f);
        // The splash later re-creates the menu itself once its bar is full.
        if(InstructionsUI.instance != null)
        {
            InstructionsUI.instance.EnableTap();
            Destroy(gameObject);
            return; 
        }
        BorderUI.CreateUI(); 
        // When IsBonus returns true, Start ends here and the menu is removed unbuilt.
        if(DailyBonusUI.IsBonus())
        {
            Destroy(gameObject);
            return;
        }
        GameState.state = GameState.States.Menu;
        
        
        MineTo.DAdController.ShowBanner ();
        // Invoke looks up the method by name, so renaming DelayedCall silently stops the feed.
        Invoke ("DelayedCall", 0.5f);
        // sprites needs an entry for every character index.
        icon.sprite = sprites[Global.currentCharacterIndex];

        musicOn.SetActive (AudioController.IsMusic);
        musicOff.SetActive (!AudioController.IsMusic);
    }

    void DelayedCall() {
        GameNewsFeed.ShowFeed ();
    }

    void OnDestroy()
    {
        instance = null;
    }

    public static MainMenu CreateUI(){  
        if(instance == null)
        {
            GameObject go = UIObjectInstantiator.CreateObjectUI("Prefabs/UI/MainMenu");
            instance = go.GetComponent<MainMenu>();
        }
        return instance;
    }


    public void OnButtonPressed(GameObject sender)
    {
        AudioController.ButtonSound();
        // Cases match the button GameObject names exactly; an unmatched name does nothing.
        switch (sender.name)
        {
            case "Play":
                // Play always starts from level 1, whatever the saved progress.
                LevelController.currentLevel = 1;
                BorderUI.instance.DestroyBorder();

                Application.LoadLevel("Scene3");
                Destroy(gameObject);
                break;
            case "Character":
                // The menu is destroyed right after, so the callback builds a fresh one when the
                // store closes.
                PowerUpStoreUI.CreateUI(()=> {
                    CreateUI();
                });
                Destroy(gameObject);
                break;

            case "Store":
                InAppPurchaseUI.CreateUI(()=>
                {   
                    CreateUI();
                });
                Destroy(gameObject);
                break;

            case "FreeLights":
                // These screens get no callback, so returning to the menu is left to them.
                FreeLightUI.CreateUI();
                Destroy(gameObject);
                break;
            case "CharacterSelection":
                CharacterSelectionUI.CreateUI();
                Destroy(gameObject);
                break;
            case "LevelSelection":
                LevelSelectionUI.CreateUI();
                Destroy(gameObject);
                break;
            case "Credits":
                CreditsUI.CreateUI(()=>
                {   
                    CreateUI();
                });
                Destroy(gameObject);
                break; 
        }
    }

    public void OnSocialMenuButtonPressed(GameObject sender) 
    {
        AudioController.ButtonSound ();
        switch (sender.name) 
        {
            case "Rate":
            Application.OpenURL (GameConstants.PlayStoreUrl);
            break;

            case "LeaderBoard":
            Global.ShowLeaderBoard (1);
            break;

            case "Sound":
            // One toggle sets both music and sound to the inverse of the current music flag,
            // keeping the two in step.
            AudioController.IsMusic = AudioController.IsSound = !AudioController.IsMusic;
            musicOn.SetActive (AudioController.IsMusic);
            musicOff.SetActive (!AudioController.IsMusic);
            AppPrefs.SetInt ("IsMusic", AudioController.IsMusic ? 1 : 0);
            break;

            case "FBLike":

            // The Facebook page ID is opened when the Facebook app is installed, and the web URL
            // otherwise.
            if (GameNewsFeed.IsPackageInstalled ("com.facebook.katana")) {
                Application.OpenURL (GameConstants.FBPageId);
            } else {
                Application.OpenURL (GameConstants.FBUrl);
            }
            break;
        }
    }

}
