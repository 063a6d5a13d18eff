/*
 * A collectable light that adds the power-up coin multiplier times the global multiplier to the
 * global, run, coin-limit and level tallies, then refreshes the coin meter and runs the base
 * collection.
 */
using UnityEngine;
using Facebook.Unity;

public class LightCollection : Collectable {

	bool moveToPlayer = false;
	float moveSpeed = 1;

	public bool MoveToPlayer {
		get {
			return moveToPlayer;
		}
		set {
			moveToPlayer = value;
		}
	}

	public void Collect()
	{
		// For example, multipliers of 2 and 3 add 6 to each tally.
		int lightCount=PowerUpController.Instance.GetCoinMultiplier()*Global.GetCurrentMultiplier();
		Global.lightCount += lightCount;
       
        Global.coinLimit += lightCount;                          
		Global.currentRunCoinCount += lightCount;
		LevelController.instance.LightsCollected += lightCount;

        BorderUI.instance.updateCoinMeter();

        base.Collect ();
	}

	void FixedUpdate()
	{
		if (moveToPlayer) {
			// The lerp factor grows with player speed: at speed 4 and a 0.02 s step, the light
			// covers 10% of the remaining gap each step.
			transform.position = Vector3.Lerp (transform.position, PlayerController.instance.transform.position, Time.fixedDeltaTime * (PlayerController.instance.speed + 1));
		}
	}

	void OnEnable()
	{
		moveToPlayer = false;
	}

	void OnDisable()
	{
		moveToPlayer = false;
	}
}
