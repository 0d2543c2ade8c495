using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Runs the character's physics, ground check, one extra mid-air jump and power-up timing. Other
/// scripts reach it through the static instance.
/// </summary>
public class PlatformerCharacter2D : MonoBehaviour
{
    int i = 0;
	public static PlatformerCharacter2D instance;
	public GameObject magnet;
	[HideInInspector] public float timeMagnet;
	[HideInInspector] public float timeMultiply;
	[HideInInspector] public float distMagnet;
	[HideInInspector] public float distMultiply;
	[HideInInspector] public bool isMultiply;
	public bool facingRight = true;					// For determining which way the player is currently facing.
	
    [SerializeField] private bool airControl;			// Whether or not a player can steer while jumping;
	[SerializeField] private float maxSpeed = 10f;					// The fastest the player can travel in the x axis.
	[SerializeField] private float jumpForce = 10000f;				// Amount of force added when the player jumps.
	[SerializeField] [Range(0, 1)] private float crouchSpeed = 1f;  // Amount of maxSpeed applied to crouching movement. 1 = 100%
	[SerializeField] private LayerMask whatIsGround;				// A mask determining what is ground to the character

	private Transform groundCheck;    // A position marking where to check if the player is grounded.
	private Transform UnigroundCheck;    // A position marking where to check if the player is grounded.
	private bool grounded = false;            // Whether or not the player is grounded.
	private Transform ceilingCheck;   // A position marking where to check for ceilings
	private float groundedRadius = .4f; // Radius of the overlap circle to determine if grounded
	private float ceilingRadius = .01f; // Radius of the overlap circle to determine if the player can stand up
	private Animator anim;            // Reference to the player's animator component.
	private bool doubleJump;
	private bool magnetEnabled;
    private bool enableSoundScript;
	private CircleCollider2D circol;
	private BoxCollider2D boxcol;
    public bool playerLoadingComplete;
    int cound;

	void Awake()
	{
		// Setting up references.
		groundCheck = transform.Find("GroundCheck");
		UnigroundCheck = transform.Find("UniGroundCheck");
		ceilingCheck = transform.Find("CeilingCheck");
		anim = GetComponent<Animator>();
        playerLoadingComplete = true;
	}
	void Start(){
		// Assigned in Start, not Awake, so other scripts' Awake methods still see it unset.
		instance = this;
	    enableSoundScript = false;
	}
    


	void OnTriggerEnter2D (Collider2D col){
		// While the magnet is active, touching an item collects nothing here.
		if(magnetEnabled) return;
		if(col.tag == "Item")
		{

			// Any running absorb routine on the item is stopped before the item is collected.
			if(col.GetComponent<Item>().useAbsorb){
                col.GetComponent<Item>().useAbsorb = false;
                 col.GetComponent<Item>().StopAllCoroutines();
            }
		    col.GetComponent<Item>().ItemGet();
			
		}
	}

	void FixedUpdate()
	{
		// The player is grounded if a circlecast to the groundcheck position hits anything designated as ground
		grounded = Physics2D.OverlapCircle(groundCheck.position, groundedRadius, whatIsGround);
		// The sound manager components are switched on once, at the first physics step where
		// distance reaches 10, and only if sound is enabled. Reset clears the flag, so this
		// happens again after a respawn.
		if(GameAttribute.instance.distance >= 10 && !enableSoundScript)
        {
            enableSoundScript = true;
            if(GameAttribute.instance.soundEn)
            {
                GameObject.Find("SoundManager").GetComponent<SoundManager>().enabled = true;
                GameObject.Find("SoundManager").GetComponent<AudioSource>().enabled = true;
            }
        }
		// Set the vertical animation
		anim.SetBool("Ground", grounded);
		anim.SetFloat("vSpeed", GetComponent<Rigidbody2D>().velocity.y);

		// If the character just landed
		if (grounded)
		{
			// Landing allows the mid-air jump again.
			doubleJump = false;
		}

		CheckPowerUpEn();
	
		if(magnetEnabled)
			MagnetDist();
	}


	/// <summary>
	/// The x velocity is move times maxSpeed, so move 1 with maxSpeed 10 gives 10. Nothing happens
	/// while paused.
	/// </summary>
	public void Move(float move, bool crouch, bool jump)
	{
        if (!GameAttribute.instance.pause)
        {
            i++;

            // If crouching, check to see if the character can stand up
            if (!crouch && anim.GetBool("Crouch"))
            {
                // If the character has a ceiling preventing them from standing up, keep them crouching
                if (Physics2D.OverlapCircle(ceilingCheck.position, ceilingRadius, whatIsGround))
                {
                    // A ceiling overhead keeps the character crouched even when crouch was not
                    // asked for.
                    crouch = true;
                }
            }



            // Set whether or not the character is crouching in the animator
            anim.SetBool("Crouch", crouch);
            //only control the player if grounded or airControl is turned on
            if (grounded || airControl)
            {
                // Reduce the speed if crouching by the crouchSpeed multiplier
                move = (crouch ? move * crouchSpeed : move);

                // The Speed animator parameter is set to the absolute value of the horizontal input.
                anim.SetFloat("Speed", Mathf.Abs(move));

                // Move the character
                GetComponent<Rigidbody2D>().velocity = new Vector2(move * maxSpeed, GetComponent<Rigidbody2D>().velocity.y);
                // If the input is moving the player right and the player is facing left...
                if (move > 0 && !facingRight)
                {
                    // ... flip the player.
                    Flip();
                }

                // Otherwise if the input is moving the player left and the player is facing right...
                else if (move < 0 && facingRight)
                {
                    // ... flip the player.
                    Flip();
                }

            }
            // If the player should jump...
            if (grounded || !doubleJump)
            {
                // A jump is always allowed from the ground. In the air only one more is allowed,
                // and it sets doubleJump until the next grounded step.
                if (jump)
                {
                    // Add a vertical force to the player.
                    anim.SetBool("Ground", false);
                    // Vertical velocity is zeroed first, so every jump gets the same lift whatever
                    // the falling speed.
                    GetComponent<Rigidbody2D>().velocity = new Vector2(GetComponent<Rigidbody2D>().velocity.x, 0);
                    
                    GetComponent<Rigidbody2D>().AddForce(new Vector2(0f, jumpForce));
                    if (!grounded)
                    {
                        doubleJump = true;
                    }
                }
            }
        }
		
	}

	/// <summary>
	/// Negating the x scale also mirrors child transforms such as the ground and ceiling checks.
	/// </summary>
	private void Flip()
	{
		// Switch the way the player is labelled as facing.
		facingRight = !facingRight;
		

		// Multiply the player's x local scale by -1.
		Vector3 theScale = transform.localScale;
		theScale.x *= -1;
		transform.localScale = theScale;
	}


	/// <summary>
	/// Runs every physics step. The multiplier wins over the magnet, and multiplyValue is set to 5
	/// on every step while powerUp2xEn stays true. The magnet flag is used up after one read.
	/// </summary>
	void CheckPowerUpEn(){
		if(GameAttribute.instance.powerUp2xEn){
			startMultiplyDist();
		    GameAttribute.instance.multiplyValue = 5;
		}else if(GameAttribute.instance.powerUpMagnetEn){
		    GameAttribute.instance.powerUpMagnetEn = false;
			startMagnetDist();
		}
	}


	/// <summary>
	/// Turns on the magnet object and its collider and records the state both here and in
	/// GameAttribute.
	/// </summary>
	public void startMagnetDist(){
		StopCoroutine("MagnetDist");
		magnet.SetActive(true);
		magnetEnabled = true;
		magnet.GetComponent<Collider2D>().enabled = true;
		GameAttribute.instance.magnetEnabled = true;
	}

	/// <summary>
	/// Runs every physics step while the magnet is on. It turns the magnet off once the power-up
	/// countdown in coundFinish has ended.
	/// </summary>
	public void MagnetDist(){
		print("GameAttribute.instance.distance="+ magnetEnabled + ",distMagnet="+GameAttribute.instance.magnetEnabled);
        if (!GameAttribute.instance.coundFinish)
        {
            magnetEnabled = false;
            GameAttribute.instance.magnetEnabled = false;
            magnet.GetComponent<Collider2D>().enabled = false;
            magnet.SetActive(false);
        }

	}

	public void startMultiplyDist(){
		StopCoroutine("MultiplyDist");
		isMultiply = true;
		StartCoroutine(MultiplyDist());
	}

	/// <summary>
	/// Runs up to its first yield when started. It is restarted every step while powerUp2xEn is
	/// true, so the multiplier clears once the countdown ends.
	/// </summary>
	IEnumerator MultiplyDist(){
        if (!GameAttribute.instance.coundFinish)
        {
            isMultiply = false;
            GameAttribute.instance.powerUp2xEn = false;
        }
		
		yield return 0;
	}

    public void Reset()
    {
        // Respawn uses this fixed world position. Moving the level start means changing these
        // numbers.
        transform.position =new Vector3(-9.045844f,2.879091f,0f);
        enableSoundScript = false;
    }
}
