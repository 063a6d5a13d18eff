using UnityEngine;

public class DestroyOnFall : MonoBehaviour {

    private bool isOnGround=false;
    private float timer=0;
	void Start () {
	    
	}
	
	// Update is called once per frame
	void Update () {
        // Destroyed after falling below y -10, or after more than 1 second counted while
        // isOnGround is true.
        if (timer > 1 || transform.position.y < -10)
        {
            Destroy(gameObject);
        }
        else if (isOnGround)
        {
            timer += Time.deltaTime;
        }
	}

    void OnCollisionStay2D(Collision2D hit)
    {
        // Any ongoing contact marks the object as landed and restarts the count, so it goes 1 second
        // after it has left the ground.
        isOnGround = true;
        timer = 0;        
    }
}
