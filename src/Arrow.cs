using UnityEngine;

public class Arrow : MonoBehaviour {
    public float speed = 5.0f;
    public float angle= 45;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // Moves along the local right axis, so the rotation given at spawn sets the flight
        // direction.
        transform.position += transform.right * speed * Time.deltaTime;
	}
}
