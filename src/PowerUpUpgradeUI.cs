/*
 * Draws one row of the power-up store. setData reads the power-up at its index and shows its name,
 * description, level, progress bar, and either an upgrade button with its cost or a max-level
 * button. onUpgradeBtnClick spends lights to raise the level and redraws the row, or opens the
 * purchase screen when lights are short. showComingSoon turns the row into a disabled placeholder.
 */
using UnityEngine;
using UnityEngine.UI;

public class PowerUpUpgradeUI : MonoBehaviour {

	public Image bg;
	public Image powerIcon;
	public Text powerName;
	public Text powerDesc;
	public Text currentPowerLevel;
	public Text maxPowerLevel;
	public Text cost;
	public Image bar;

	public GameObject upgradeBtn;
	public GameObject maxLevelBtn;

    private int powerIndex;

    public GameObject available;
    public GameObject comingSoon;
    public Color disabledColor;

    // Use this for initialization
    void Start () {
        
	}

    public void showComingSoon(){
        available.SetActive(false);
        comingSoon.SetActive(true);
        bg.color = disabledColor;

    }

    public 	void setData(int index) {
		powerIndex = index;
		PowerUpData powerData = PowerUpController.Instance.AllPowerUps [powerIndex];

		powerIcon.sprite = powerData.powerIcon;
		powerName.text = powerData.name;
		powerDesc.text = powerData.description;
		// currentLevel is zero-based, so it is shown plus one.
		currentPowerLevel.text = (powerData.currentLevel + 1) + string.Empty;
		maxPowerLevel.text = powerData.levels.Length  + string.Empty;
		// At currentLevel 1 of 4 levels the fill is 2 / 4 = 0.5, and the last level fills the bar.
		bar.fillAmount = (powerData.currentLevel + 1f) / powerData.levels.Length;
        bool upgradeAvailable = powerData.IsUpgradeAvailable();
        if (upgradeAvailable) {
            cost.text = powerData.GetCurrentPowerUpgradeCost() + string.Empty;
        }

		upgradeBtn.SetActive(upgradeAvailable);
		maxLevelBtn.SetActive(!upgradeAvailable);
		
	}
		
	public void onUpgradeBtnClick() {
		PowerUpData powerData = PowerUpController.Instance.AllPowerUps [powerIndex];
        Debug.Log(this + " onUpgradeBtnClick") ;
        // The cost is read before currentLevel changes, so the player pays the price of the level
        // being bought.
        if (Global.lightCount >= powerData.GetCurrentPowerUpgradeCost()) {
			Global.lightCount -= powerData.GetCurrentPowerUpgradeCost ();
			Global.SetLights (Global.lightCount);
			powerData.currentLevel++;
			// Redrawing shows the new level and either the next cost or the max-level button.
			setData (powerIndex);
		} else {
			// The callback is empty, so closing the purchase screen leaves this store as it was.
			InAppPurchaseUI.CreateUI(()=>{});
		}
	}
}
