/*
 * Shows a countdown bar for an active power-up. setData stores the icon and duration, Update
 * drains the timer and sets the fill to the remaining fraction, and the object destroys itself at
 * zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class PowerUpBarUI : MonoBehaviour {
    public Image powerUpIcon;
    public Image bar;
    private float timer;
    private float totalDuration;
    public PowerUpTypes powerType;

	void Start () {
	}

    public void setData(Sprite powerIcon, float duration, PowerUpTypes type) {
        timer = duration;
        totalDuration = duration;
        powerType = type;
        powerUpIcon.sprite = powerIcon;
    }

	// Update is called once per frame
	void Update () {
        // timer starts at 0, so setData must run before the first Update or the bar is destroyed
        // at once.
        if (timer <= 0)
        {
            Destroy(gameObject);
        }
        else
        {
            timer -= Time.deltaTime;
            if(bar) { 
                // With a 10 s duration and 4 s left the fill is 0.4.
                bar.fillAmount =  timer / totalDuration;
            }
        }
	}
}
