/*
 * Keeps this object at the player's position plus offset each frame, and stops moving it once the
 * player object is destroyed.
 */
using UnityEngine;

public class FollowPlayer : MonoBehaviour {

	public Vector3 offset;	//head track offset
	private Transform player;
	
	void Awake() {
		player = GameObject.FindGameObjectWithTag ("Player").transform;
		player = GameObject.Find ("2D Character").transform;
	}
	
	void Update () {
		if (player != null) {
			transform.position = player.position + offset;	//head track offset
		}
	}
}
