/*
 * Serializable power-up and coin-meter settings; a power-up's levels array is indexed by
 * currentLevel to read the next upgrade cost and to decide whether a higher level exists.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

[Serializable]
public class PowerUpData{
    public string name;
    public PowerUpTypes powerType;
    public PowerUpLevelData[] levels;
    public int startLevel=0;
	public int currentLevel;
	public string description="This is dummy description";
	public float durationLeft=0;
	public bool enabled=true;
	public Sprite powerIcon;

    public int GetCurrentPowerUpgradeCost()
    {
        return levels[currentLevel].levelUpCost;
    }

    public bool IsUpgradeAvailable()
    {
        // With three levels, indexes 0 and 1 still allow an upgrade and index 2 does not.
        return levels.Length - 1 > currentLevel;
    }
}

[Serializable]
public class CoinMeterData
{
    public int multiplier;
    public int coinLimit;
    public Sprite multiplierIcon;
} 
