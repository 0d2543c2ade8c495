/*
 * Update turns any Jump or Vertical button press into a jump flag. FixedUpdate moves the character
 * at speed plus one and then clears the flag.
 */
using UnityEngine;

[RequireComponent(typeof(PlatformerCharacter2D))]
public class Platformer2DUserControl : MonoBehaviour {

	private PlatformerCharacter2D character;
    public bool jump;
	public float speed;


	private void Awake()
	{
		character = GetComponent<PlatformerCharacter2D>();
	}


	private void Update()
	{
		if (Input.GetButtonDown ("Jump")) {
			jump = true;
		}
        if ((Input.GetButtonDown("Vertical"))) {
            jump = true;
        }

	}


	private void FixedUpdate()
	{
		character.Move (speed+1, false, jump);
		// Clearing the flag after Move means each press gives a single jump attempt.
		jump = false;
	}


}
