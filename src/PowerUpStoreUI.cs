/*
 * Runs the power-up store screen. CreateUI builds it once under UIRoot and always stores the given
 * callback. Start adds one PowerUpUpgradeUI row per enabled power-up, passing its AllPowerUps
 * index, then one "coming soon" row last. The cross button runs the callback, such as the menu's
 * CreateUI, and then destroys the store.
 */
using UnityEngine;
using System;

public class PowerUpStoreUI : MonoBehaviour {

    public static PowerUpStoreUI instance;
    public Action callback;
    public GameObject powerBarRef;
    public Transform scrollParent;
  

    public static PowerUpStoreUI CreateUI(Action callback)
    {
        if (instance == null)
        {
            GameObject go = Instantiate(Resources.Load("Prefabs/UI/PowerUpStore")) as GameObject;
            GameObject uiRoot = GameObject.Find("UIRoot");
            go.transform.SetParent(uiRoot.transform, false);
            go.transform.localScale = Vector3.one;
            instance = go.GetComponent<PowerUpStoreUI>();
        }
        // Replaced even when an existing store is reused, so only the latest caller is called
        // back.
        instance.callback = callback  ;
        return instance;
    }

    // Use this for initialization
    void Start () {
        showPowerUpgradeItems();
    }

    private void showPowerUpgradeItems() {
        for (int i = 0; i < PowerUpController.Instance.AllPowerUps.Length; i++) {
            // Disabled power-ups get no row, but each row still keeps its real AllPowerUps index.
            if (!PowerUpController.Instance.AllPowerUps[i].enabled) {
                continue;
            }
            GameObject powerObj = Instantiate(powerBarRef);
            powerObj.SetActive(true);
            // Assigning parent keeps the world transform, unlike the SetParent with false used in
            // CreateUI.
            powerObj.transform.parent = scrollParent;
            powerObj.GetComponent<PowerUpUpgradeUI>().setData(i);
        }

        GameObject powerCommingSoonObj = Instantiate(powerBarRef);
        powerCommingSoonObj.SetActive(true);
        powerCommingSoonObj.transform.parent = scrollParent;
        powerCommingSoonObj.GetComponent<PowerUpUpgradeUI>().showComingSoon();

    }

    public void onCrossBtnClick() {
        if (callback != null) {
            callback();
        }
        Destroy(gameObject);
    }
}
