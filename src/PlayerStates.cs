/// <summary>
/// The five states a player can be in, including a combined jump-and-attack.
/// </summary>
public enum PlayerStates {
	Running,
	Jumping,
	Attacking,
	JumpAndAttack,
	Die
}
