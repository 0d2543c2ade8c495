/*
 * Eases the camera with SmoothDamp so the target settles at viewport point (0.2, 0.5), a fifth
 * from the left and vertically centred.
 */
using UnityEngine;


public class SmoothCamera2D : MonoBehaviour {

    public float dampTime = 0.15f;
    private Vector3 velocity = Vector3.zero;
    
    public Transform target;		// The player's transform
    public static SmoothCamera2D instance;
	
	void Start () {
		instance = this;
	}
	
	void Update () {
     		
		if (target)
		{
			Vector3 point = GetComponent<Camera>().WorldToViewportPoint(target.position);
			// Offset between the target and that viewport point's world position at the target's
			// depth.
			Vector3 delta = target.position - GetComponent<Camera>().ViewportToWorldPoint(new Vector3(0.2f, 0.5f, point.z));
			Vector3 destination = transform.position + delta;
			transform.position = Vector3.SmoothDamp(transform.position, destination, ref velocity, dampTime);
		}
	}
	
	public void Reset () {
		transform.position = new Vector3(13.01575f, -1.366024f, -10.0f);
	}
}
