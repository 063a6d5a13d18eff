using UnityEngine;

/// <summary>
/// An attack that a player or an enemy starts; isPlaying stays true until the attack is over.
/// </summary>
public abstract class DAttackable : MonoBehaviour {

	public abstract void attack ();

	public abstract bool isPlaying { get; }
}
