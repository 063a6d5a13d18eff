/*
 * In-run HUD. It turns touches and mouse clicks into PlayerController jump and attack flags, runs
 * the attack cooldown ring, animates the score towards LevelController's value, and manages
 * mission and power-up bars. Update writes the input flags each frame and LateUpdate runs after
 * it, so turning input off with ToggleUserInput clears whatever Update set. The attack button
 * hides when pressed and reappears once the ring drains over attackTime seconds.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class HudUI : MonoBehaviour{

	public static HudUI instance;

	public Image blackEffect;
	Color blackEffectColor;

	public GameObject refMission;

	[HideInInspector]
    public Text[] panels;
	public Text message;
	public GameObject attackButton;
	public GameObject pauseButton;

	public Image circle;

	public Transform powerUpBarContainer;
	public GameObject powerUpBarRef;

	public bool enable = true;
	private bool inputEnabled = true;
	float attackTime = 3;

	public Text score;

    public void ToggleUserInput(bool enable)
    {
        inputEnabled = enable;
    }

    void Start(){
		circle.fillAmount = 0;
		blackEffectColor = blackEffect.color;

		BorderUI.instance.multiplierPanel.SetActive (true);
		// Start also turns on the border multiplier panel and resets Global.coinLimit for the new
		// run.
		Global.coinLimit = 0;
	}

	public static HudUI CreateUI ()
	{
		if (instance == null) {
			GameObject childObject = Instantiate(Resources.Load("Prefabs/UI/Hud")) as GameObject;
			GameObject rootObject = GameObject.Find("UIRoot");
			childObject.transform.SetParent(rootObject.transform, false);
			childObject.transform.localScale = Vector3.one;
			instance = childObject.GetComponent<HudUI> ();
		}

		return instance;
	}

	public void CreatePanels(string[] names)
	{
		// One refMission clone per name; the clone's second Text shows the value.
		panels = new Text[names.Length];
		for (int i = 0; i < names.Length; i++) {
			GameObject panel = Instantiate (refMission);
			panel.transform.SetParent (refMission.transform.parent, false);
			panel.SetActive (true);
			Text[] texts = panel.GetComponentsInChildren<Text> ();
			texts [0].text = names [i];
			panels [i] = texts [1];
		}
	}

	public void ShowMessage(string msg){
		// Shows msg, then destroys the message Text component after 5 seconds.
		message.text = msg;
		Destroy (message, 5);
	}


	void OnDestroy ()
	{
		instance = null;
	}

	public void OnButtonPressed (GameObject sender)	{
		AudioController.ButtonSound ();
		PlayerController.instance.attackKey = true;
		attackButton.gameObject.SetActive (false);

		// A full ring drains by Time.deltaTime/attackTime each frame: with attackTime 3 the button
		// returns after about 3 seconds.
		circle.fillAmount = 1;
	}

	public void OnPauseButton(GameObject sender)	{
		AudioController.ButtonSound ();
		ButtonVisibility (false);
		PauseUI.CreateUI ();
	}

	public void ButtonVisibility(bool isShow){
		enable = isShow;
		pauseButton.gameObject.SetActive (isShow);
	}

	public static void BlackEffectMinus(){
		if (instance) {
			// Each call fades the overlay by 0.3 alpha from the colour it started with.
			instance.blackEffectColor.a -= 0.3f;
			instance.blackEffect.color = instance.blackEffectColor;
		}
	}

	public void SetAttackTime(float attackTime){
		this.attackTime = attackTime;
	}

	void Update(){
		if (circle.fillAmount > 0) {
			circle.fillAmount -= Time.deltaTime/attackTime;
			// The attack button comes back once the cooldown ring has drained.
			if (circle.fillAmount <= 0)
				attackButton.SetActive (true);
		}

		if (Input.touchCount > 0) // If there is a touch
		{
			// Only the first touch counts. A touch that begins over a UI element does not jump,
			// and any touch end clears both flags.
			Touch myTouch = Input.touches [0]; // Get touch
			
			if (myTouch.phase == TouchPhase.Began)
			{
				if (!EventSystem.current.IsPointerOverGameObject (myTouch.fingerId)) {
					PlayerController.instance.jumpKey = true;
				}

			}
			else if (myTouch.phase == TouchPhase.Ended)
			{
				PlayerController.instance.jumpKey = false;
				PlayerController.instance.attackKey = false;
			}
		}
		else
		{
			// Without touches, the left mouse button drives the same flags.
			if (Input.GetMouseButtonDown (0)) {
				if (!EventSystem.current.IsPointerOverGameObject ()) {
					PlayerController.instance.jumpKey = true;
				}
			} else if (Input.GetMouseButtonUp (0)) {
				PlayerController.instance.jumpKey = false;
				PlayerController.instance.attackKey = false;
			}
		}
	}

	int currentScore = 0;
	bool isRunning = false;

	void LateUpdate(){
		// A new count starts only when the score changed, the game is not paused and no count is
		// running. Changes made during a count wait for it to end, then count on from
		// currentScore.
		if (score && Time.timeScale > 0 && LevelController.instance.Score!=currentScore && !isRunning) {
			StartCoroutine(CountAnimation(score,currentScore,LevelController.instance.Score));
			currentScore = LevelController.instance.Score;
		}

		if (!inputEnabled) {
			PlayerController.instance.jumpKey = false;
			PlayerController.instance.attackKey = false;
		}
	}

	IEnumerator CountAnimation(Text label, float start, float final){
		isRunning = true;

		// Duration is a tenth of the difference in seconds, held between 0.1 and 2: a gain of 5
		// takes 0.5 s, while a gain of 50 is capped at 2 s.
		float duration = Mathf.Clamp(Mathf.Abs((final-start)/10),0.1f,2);
		float value = start;
		float dir = (final-start)>0?1:-1;

		// dir lets one test stop both rising and falling counts; the line after the loop writes
		// the exact final value over any overshoot.
		while ((final-value)*dir > 0){
			value += (final-start)*Time.deltaTime/duration;
			label.text = "" + (int)value;
			yield return 0;
		}
		label.text = "" + (int)final;

		isRunning = false;
	}

    public void addPowerUpBar(Sprite powerIcon, float duration, PowerUpTypes type) {


		PowerUpBarUI barUI = null;
		foreach (var items in powerUpBarContainer) {
			barUI = ((Transform)items).gameObject.GetComponent<PowerUpBarUI>();
			if (barUI.powerType == type) {
				break;			
			}
			// Reset after each mismatch, so barUI is null when no existing bar has this type.
			barUI = null;
		}

		// A bar of the same power type is reused and given new data instead of adding a second
		// bar.
		GameObject instanceObj = barUI == null ? Instantiate (powerUpBarRef) : barUI.gameObject ;

		instanceObj.transform.parent = powerUpBarContainer;
		instanceObj.transform.localScale = Vector3.one;

		instanceObj.GetComponent<PowerUpBarUI>().setData(powerIcon, duration, type);
    }
}
