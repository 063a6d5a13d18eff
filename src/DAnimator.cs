using UnityEngine;

/// <summary>
/// Plain animation state for a character: idle, run and jump loop, attack and die play once for
/// their length in seconds.
/// </summary>
public class DAnimator : MonoBehaviour {

	enum State {
		Idle,
		Run,
		Jump,
		Attack,
		Die
	}

	public float attackLength = 0.5f;
	public float dieLength = 1f;

	State state = State.Idle;
	float startTime;

	void Play (State newState) {
		state = newState;
		startTime = Time.time;
	}

	public void idle () {
		Play (State.Idle);
	}

	public void run () {
		Play (State.Run);
	}

	public void jump () {
		Play (State.Jump);
	}

	public void attack () {
		Play (State.Attack);
	}

	public void die () {
		Play (State.Die);
	}

	public bool isRun {
		get {
			return state == State.Run;
		}
	}

	/// <summary>
	/// True while a one-shot state (attack or die) has not yet run its length.
	/// </summary>
	public bool isPlaying {
		get {
			float length = state == State.Attack ? attackLength : state == State.Die ? dieLength : 0;
			return Time.time - startTime < length;
		}
	}
}
