using UnityEngine;

/// <summary>
/// Health from 100 down in damageAmount steps, the health bar, and relife and death handling.
/// </summary>
public class PlayerHealth : MonoBehaviour 
{
	public static PlayerHealth instance; 
	public float health = 100f;
	public float repeatDamagePeriod = 0.2f;		// How frequently the player can be damaged.
	public AudioClip[] ouchClips;				// Array of clips to play when the player is damaged.
	public float hurtForce = 10f;				// The force with which the player is pushed when hurt.
	public float damageAmount = 10f;			// The amount of damage to take when enemies touch the player
	
	private SpriteRenderer healthBar;			// Reference to the sprite renderer of the health bar.
	private float lastHitTime;					// The time at which the player was last hit.
	private Vector3 healthScale;				// The local scale of the health bar initially (with full health).
	private Platformer2DUserControl playerControl;	// Reference to the PlayerControl script.
	private Animator anim;						// Reference to the Animator component.
	
	public GameObject explosion;	
	
	/// <summary>
	/// Undoes death: colliders solid again and Die trigger cleared; anim is set in Awake.
	/// </summary>
	public void Reset () {
		
		health = 100f;
		UpdateHealthBar ();
		Collider2D[] col = GetComponents<Collider2D>();
		
		foreach (Collider2D c in col) {
			c.isTrigger = false;
		}
		
		anim.ResetTrigger ("Die");
	}
	
	void Awake ()
	{
		// Setting up references.
		instance = this;
		playerControl = GetComponent<Platformer2DUserControl>();
		healthBar = GameObject.Find("lifebar").GetComponent<SpriteRenderer>();
		anim = GetComponent<Animator>();
		
		// Getting the intial scale of the healthbar (whilst the player has full health).
		healthScale = healthBar.transform.localScale;
		
	}
	
	void OnExplode() {
		Quaternion randomRotation = Quaternion.Euler( 0f, 0f, Random.Range(0f, 360f) );
		Instantiate(explosion, transform.position, randomRotation);
	}
	
	void OnCollisionEnter2D (Collision2D col)
	{
		// If the colliding gameobject is an Enemy and the player doesn't have to wait before being able to be hurt...
		if(col.gameObject.tag == "Enemy" && Time.time > lastHitTime + repeatDamagePeriod) {
			
			print ("health=" + health);
			// ... and if the player still has health...
			if(health > 0f) {
				// ... take damage and reset the lastHitTime.
				TakeDamage(col.transform); 
				lastHitTime = Time.time; 
			} else {
				//if player has relife power
				if (PlayerPrefs.GetString("relifePower").Equals("Activated") && !GameAttribute.instance.reLifeCanceled) {
					
					// Flips timeScale between 1 and 0 each time this branch runs.
					if (Time.timeScale == 1) Time.timeScale = 0;
					else Time.timeScale = 1;
					

					GameAttribute.instance.activateRelife = true;
					return;
				} else if (GameAttribute.instance.checkForLife && !GameAttribute.instance.reLifeCanceled) {
					// checkForLife grants one refill to full health and is used up.
					GameAttribute.instance.checkForLife  = false;
					health = 100f;
					UpdateHealthBar();
					return;
				} else if(!GameAttribute.instance.checkForLife || GameAttribute.instance.reLifeCanceled) {
					
					GameAttribute.instance.reLifeCanceled = false;
					
					// Death: colliders become triggers so the body stops colliding, sprites move
					// to the UI layer, control is off and Die plays.
					Collider2D[] cols = GetComponents<Collider2D>();
				
					foreach (Collider2D c in cols) {
						c.isTrigger = true;
					}
						
					GameObject.Find ("Moving LayerObj").GetComponent<Animator> ().enabled = false;
					SpriteRenderer[]  spr = GetComponentsInChildren<SpriteRenderer>();
					foreach (SpriteRenderer s in spr) {
						s.sortingLayerName = "UI";
					}
					
					GetComponent<Platformer2DUserControl> ().enabled = false;
					GetComponent<PlatformerCharacter2D> ().enabled = false;
					anim.SetTrigger ("Die");
				}
				
			}
		}
	}
	
	void TakeDamage (Transform enemy)
	{
		Vector3 hurtVector = transform.position - enemy.position + Vector3.up * 5f;
		
		health -= damageAmount;
		
		// Update what the health bar looks like.
		UpdateHealthBar();

		if(GameAttribute.instance.soundEn){
			// Play a random clip of the player getting hurt.
			int i = Random.Range (0, ouchClips.Length);
			AudioSource.PlayClipAtPoint (ouchClips [i], transform.position);
		}
	}
	
	// This function updates the visual display of the player's health.
	public void UpdateHealthBar ()
	{
		// Set the health bar's colour to proportion of the way between green and red based on the player's health.
		healthBar.material.color = Color.Lerp(Color.green, Color.red, 1-health*0.01f);
		
		// Set the scale of the health bar to be proportional to the player's health.
		healthBar.transform.localScale = new Vector3(healthScale.x*health*0.01f, 1, 1);
	}
}
