/*
 * Camera follow: each late frame it eases toward the target's x and y, with y clamped to minY to
 * maxY, and eases the field of view toward 17, or toward 14 after ZoomIn.
 */
using UnityEngine;

public class SmoothFollow2D:MonoBehaviour
{
    public static SmoothFollow2D instance;
    public Transform target;
    public float minY, maxY;
    private Vector3 pos;
    public float damping;
    public Vector3 offset;
    private float fov = 17f;
	    
	void Start () {
        instance = this;
        // z is taken from the start position and never changes.
        pos = transform.position;
	}
	

	void LateUpdate () {
        if (!target)
            return;
        pos.x = target.position.x;
        pos.y = target.position.y;
        pos.y = Mathf.Clamp(pos.y, minY, maxY);
        // Each frame covers a damping times deltaTime share of the gap: damping 5 at 60 fps is
        // about 8 percent.
        transform.position = Vector3.Lerp(transform.position, pos, damping * Time.deltaTime);
        Camera cam = GetComponent<Camera>();
        cam.fieldOfView = Mathf.Lerp(cam.fieldOfView, fov, damping * Time.deltaTime);
	}

    public void ZoomIn()
    {
        fov = 14f;
    }

    public void ZoomOut()
    {
        fov = 17f;
    }
}
