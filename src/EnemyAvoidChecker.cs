/*
 * Adds one to the level's avoided-enemy count once this enemy falls more than one unit behind the
 * player on x, unless it is dying; each enemy is checked only once.
 */
using UnityEngine;

public class EnemyAvoidChecker : MonoBehaviour {
    bool hasChecked;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	    if(hasChecked || PlayerController.instance == null)
	        return;

	    // An enemy at x 3 with the player at x 4.5 gives -1.5, which passes.
	    if (transform.position.x - PlayerController.instance.transform.position.x < -1f)
	    {
	        hasChecked = true;
	        if (transform.GetComponent<EnemyController>().state != EnemyController.EnemyStates.Die)
	        {
	            LevelController.instance.EnemyAvoided++;
	        }

	    }
	}
}
