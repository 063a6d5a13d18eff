using UnityEngine;

/// <summary>
/// A power-up pickup: starts its power-up on the player for the seconds of the power-up's current
/// level and shows the HUD bar for that time.
/// </summary>
public class PowerUpCollection : Collectable {

	public PowerUpTypes powerType;

	public override void Collect()
	{
		foreach (PowerUpData power in PowerUpController.Instance.AllPowerUps) {
			if (power.powerType != powerType)
				continue;
			float duration = power.levels [power.currentLevel].value;
			switch (powerType) {
			case PowerUpTypes.Magnet:
				PlayerController.instance.EnableMagnetForTime (duration);
				break;
			case PowerUpTypes.JetPack:
				PlayerController.instance.EnableJetPackForTime (duration);
				break;
			case PowerUpTypes.Warp:
				PlayerController.instance.EnableWarpForTime (duration);
				break;
			case PowerUpTypes.Invisibility:
				PlayerController.instance.MakeInvisibleForTime (duration);
				break;
			}
			HudUI.instance.addPowerUpBar (power.powerIcon, duration, powerType);
		}
		base.Collect ();
	}
}
