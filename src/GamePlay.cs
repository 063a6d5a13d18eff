/*
 * Sets up a play session when the scene starts. It spawns the selected character prefab and points
 * the follow camera at it, resets the run's coin count, and switches the state to Play. It also
 * lowers the music, caches an interstitial and hides the banner. KillEffect briefly slows game
 * time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;


public class GamePlay : MonoBehaviour {

	public static GamePlay instance;
	public SmoothFollow2D cameraSF2D;

	void Start () {
		instance = this;
		InitPlayer();
		Global.currentRunCoinCount = 0;
		GameState.state = GameState.States.Play;
		AudioController.BackgroundMusicVolume(0.2f);
		MineTo.DAdController.CacheInterstitial();
		MineTo.DAdController.HideBanner();
	}

	void InitPlayer()
	{
		// The prefab path is built from Global.currentCharacter, which has to name a prefab under
		// Resources/Prefabs/Characters.
		GameObject player = Instantiate (Resources.Load ("Prefabs/Characters/" + Global.currentCharacter)) as GameObject;
		cameraSF2D.target = player.transform;
    }

	public void KillEffect(){
		StartCoroutine(SlowMotion());
	}

	IEnumerator SlowMotion(){
		// WaitForSeconds counts scaled time. At half speed, 0.5 scaled seconds last about 1 real
		// second.
		Time.timeScale = 0.5f;
		yield return new WaitForSeconds(0.5f);
		Time.timeScale = 1;
	}

}
