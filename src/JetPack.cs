/*
 * While enabled, zeroes the player's jump force and restores the saved value on disable; each
 * physics step while the jump key is held pushes the player's body upward.
 */
using UnityEngine;

public class JetPack : MonoBehaviour {

	Rigidbody2D body;
	float originalJumpForce;
	public float jetpackForce = 75f;

	void Start () {
		body = PlayerController.instance.GetComponent<Rigidbody2D> ();
	}

	void OnEnable(){
		originalJumpForce=PlayerController.instance.jumpForce;
		PlayerController.instance.jumpForce = 0;
	}

	void OnDisable(){
		PlayerController.instance.jumpForce = originalJumpForce;
	}

	void FixedUpdate(){
			if (PlayerController.instance.jumpKey) {
				body.AddForce (Vector2.up * jetpackForce);
			}
	}
}
