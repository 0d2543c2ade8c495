/*
 * When the player enters this trigger, ends the run: stops camera following, the moving layer's
 * animation and the life display, spawns a splash, hides and disables the character, resets
 * PlatformerCharacter2D and sets gameOver.
 */
using UnityEngine;

public class Remover : MonoBehaviour {

	public GameObject splash;
	public GameObject character;
	
	void OnTriggerEnter2D (Collider2D col){
		// Get hit by obstacle
		if (col.gameObject.tag == "Player") {
			GameObject.FindGameObjectWithTag("MainCamera").GetComponent<SmoothCamera2D>().enabled = false;
			
			GameObject.Find("Moving LayerObj").GetComponent<Animator>().enabled = false;

			Instantiate (splash, col.transform.position, transform.rotation);
			GameObject.Find ("UI_life Display").GetComponent<FollowPlayer> ().enabled = false;
			character.GetComponent<SpriteRenderer> ().enabled =false;
			
			character.GetComponent<PlatformerCharacter2D> ().enabled = false;
			character.GetComponent<Platformer2DUserControl> ().enabled = false;
			
			PlatformerCharacter2D.instance.Reset ();
			
			GameAttribute.instance.gameOver = true;
		}
	}
}
