/*
 * Finish disables the collider and starts a coroutine that fades the particle material's
 * _TintColor alpha from its current value toward zero over 0.2 seconds, updating once per frame.
 */
using UnityEngine;
using System.Collections;

public class ParticleFinisher : MonoBehaviour {

	public ParticleEmitter particle;

	void Finish(){
		GetComponent<Collider2D>().enabled=false;
		StartCoroutine (changeAlpha ());
	}

	IEnumerator changeAlpha(){
		Material mat= particle.GetComponent<ParticleRenderer>().material;
		float start = mat.GetColor("_TintColor").a;
		Color col = mat.GetColor("_TintColor");

		bool _running = true;
		float duration = 0.2f;
		float startTime = Time.time;

		while(_running){
			// Mathf.Lerp clamps ease at 1, so after 0.2 s the alpha stays at zero.
			float ease = (Time.time - startTime) / duration;
			col.a=Mathf.Lerp(start,0,ease);
			mat.SetColor("_TintColor",col);
			yield return 0;
		}
	}

}
