/*
 * Trigger that destroys whatever falls in with a splash; for the player it also hides the health
 * bar, freezes the moving layer's animation and sets gameOver.
 */
using UnityEngine;

public class Falling : MonoBehaviour {

	public GameObject splash;
	private Transform mainCam;

	void OnTriggerEnter2D (Collider2D col){

		if (col.gameObject.tag == "Player") {

			if (GameObject.FindGameObjectWithTag ("HealthBar")) {
				GameObject.FindGameObjectWithTag ("HealthBar").SetActive (false);
			}
		
			GameObject.Find ("Moving LayerObj").GetComponent<Animator> ().enabled = false;

			Instantiate (splash, col.transform.position, transform.rotation);
			Destroy (col.gameObject);
			GameAttribute.instance.gameOver = true;
		} else if(col.gameObject.tag != "magnet") {
			
			// Objects tagged magnet are left alone; anything else is splashed and destroyed.
			Instantiate (splash, col.transform.position, transform.rotation);
			Destroy (col.gameObject);
		}
	}

}
