/*
 * Runs the opening splash: an intro image is held for preSplashDuration seconds, faded from white
 * to black over transitionDuration, then a loading bar fills. Awake picks the iPad or iPhone
 * layout and takes that layout's bar. The bar fills toward 0.7 until EnableTap raises the target
 * to 1. After that it fills faster and, once full with internet available, opens the main menu and
 * destroys itself. MainMenu.Start calls EnableTap while this instance is alive.
 */
using UnityEngine;
using UnityEngine.UI;

public class InstructionsUI : MonoBehaviour {

    public static InstructionsUI instance;

    public GameObject iPadRef;
    public GameObject iPhoneRef;

    public Image bar_iPad;
    public Image bar_iPhone;

    private Image bar;

    private Color32 whiteColor = new Color32(255, 255, 255, 255);
    private Color32 blackColor = new Color32(0, 0, 0, 255);

    /// <summary>
    /// finalProgress is both the fill target and the mode flag that Update tests: 0.7 means slow
    /// filling and 1 means the final phase.
    /// </summary>
    private float finalProgress = 0.7f, preSplashDuration = 2f;
    private float transitionDuration = 1.5f, transitionTimer;

    public Image makeInIndia;

    private bool makeIndiaDone = false;
    private bool splashReadyToMove = false;

    void Awake()
    {
        if (Global.isTargetDeviceIpad())
        {
            iPadRef.SetActive (true);
            bar = bar_iPad;
        } 
        else {
            iPhoneRef.SetActive (true);
            bar = bar_iPhone;
        }

        makeInIndia.gameObject.SetActive (true);
    }

    /// <summary>
    /// Current fill value, raised by a fixed step each frame rather than per second.
    /// </summary>
    private float initialProgress = 0f;

    void Start()
    {
        instance = this;
    }

    public void EnableTap()
    {
        splashReadyToMove = true;
        finalProgress = 1f;
    }

    void Update()
    {
        preSplashDuration -= Time.deltaTime;

        {
            if(!makeIndiaDone)
            {
                if(preSplashDuration<=0)
                {
                    // The fade's timer runs only once preSplashDuration has run out.
                    transitionTimer += Time.deltaTime;
                    // Color32.Lerp clamps its fraction, so with a 1.5 s fade, 0.75 s in gives mid
                    // grey and anything past 1.5 s stays black.
                    Color32 setColor = Color32.Lerp(whiteColor, blackColor, transitionTimer /  transitionDuration);
                    makeInIndia.color = setColor;
                    
                    if(transitionTimer>= transitionDuration)
                    {
                        makeInIndia.gameObject.SetActive(false);
                        makeIndiaDone = true;
                    }
                }
            }
            else if (finalProgress == 0.7f) {
                if (initialProgress <= finalProgress) {
                    bar.fillAmount = initialProgress;
                    // At 0.006 per frame the bar passes 0.7 after about 117 frames and then stops
                    // until EnableTap.
                    initialProgress += 0.006f;
                }
            } else {
                if (initialProgress <= finalProgress) {
                    bar.fillAmount = initialProgress;
                    initialProgress += 0.01f;
                }

                if (initialProgress >= 1f && finalProgress == 1f && Global.internetAvailable) {
                    // Cleared before creating the menu so the new MainMenu's Start sees no splash
                    // and does not call EnableTap and destroy itself.
                    instance = null;
                    MainMenu.CreateUI();
                    Destroy (gameObject);
                }
            }
        }
    }

    /// <summary>
    /// Skips the remaining fill and takes the same exit as the finished bar, including clearing
    /// instance first.
    /// </summary>
    public void OnButtonPressed(GameObject sender)
    {
        AudioController.ButtonSound();
        instance = null;
        MainMenu.CreateUI();
        Destroy(gameObject);
    }
}
