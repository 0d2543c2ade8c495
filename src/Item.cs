/*
 * Behaviour for a pooled pickup or obstacle that is parked at (-100, -100, 0) instead of
 * destroyed. ItemGet reacts by typeItem: coins add to GameAttribute's count, play a hit effect and
 * hide, or rise for two seconds first while powerUp2xEn is set; obstacles hide unless hitIgnore is
 * set and play a sound. UseAbsorb, started by a magnet, pulls a coin in and sets useAbsorb, which
 * keeps HideObj from moving it until Reset clears the flag.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Item : MonoBehaviour {
	
	//standard variable
	public float scoreAdd;
	public int decreaseLife;
	
	[HideInInspector]
	public int itemID = 0;
	public float speedMove;
	public float duration;
	
	//special effect variable
	public float itemEffectValue;
	public GameObject effectHit;
	
	//Control
	[HideInInspector]
	public bool itemActive = false;
	
	[HideInInspector]
	public bool isEditing;
	
	[HideInInspector]
	public Object targetPref;
	[HideInInspector]
	public string scenePath;
	
	//for sprite
	public List<Sprite> spritesList = new List<Sprite>();
	private SpriteRenderer myRenderer;
	
	public enum TypeItem {Null, Coin, Obstacle, Obstacle_Roll, ItemTransform, ItemMagnet,ItemMultiply, Moving_Obstacle};
	public TypeItem typeItem = TypeItem.Null;
	
	//others
	[HideInInspector]
	public Color colorPattern = new Color (Color.white.r,Color.white.g,Color.white.b,0.5f);
	public bool useAbsorb = false;
	
	/// <summary>
	/// Each Item's Start overwrites this, so it refers to whichever item started last.
	/// </summary>
	public static Item instance;
	
	void Start () {
		instance = this;
		
		// myRenderer is only set when sprites exist; MovingUp needs it and at least two sprites.
		if (spritesList.Count > 0) {
			myRenderer = gameObject.GetComponent<SpriteRenderer>();
		}
		
	}
	
	public void ItemGet () {
		
		//check item type
		if (typeItem == TypeItem.Coin) {
			HitCoin();
		} else if(typeItem == TypeItem.Obstacle) {
			HitObstacle();
			
			SoundManager.instance.PlayingSound("HitObj");
			
		} 
		
	}
	
	//For moving item
	public void UseMovingItem() {
		StartCoroutine (MovingItem ());
	}
	
	IEnumerator MovingItem () {
		
		// Moves along -Z at speedMove units per second, frozen while paused, until itemActive is
		// cleared, for example by Reset.
		while (itemActive) {
			
			if(!GameAttribute.instance.pause)
				transform.Translate(Vector3.back * speedMove * Time.deltaTime);
			
			yield return null;
		}
		
	}
	
	void HitCoin () {
		
		GameAttribute.instance.CountCoins ();
		
		initEffect (effectHit);
		
		if (GameAttribute.instance.powerUp2xEn) {
			StartCoroutine (MovingUp (2));
		} else {
			HideObj ();
		}
		
	}
	
	IEnumerator MovingUp(float timedur){
		
		myRenderer.sprite = spritesList [1];
		
		float i = 0;
		// i reaches 1 after timedur seconds: with 2, each frame adds half its duration, so the
		// rise lasts about 2 s.
		float rate =1.0f/timedur;
		
		while( i < 1.0f)
		{
			i += Time.deltaTime * rate;
			transform.Translate(Vector3.up * speedMove * Time.deltaTime);
			
			yield return null;
		}
		
		myRenderer.sprite = spritesList [0];
		HideObj ();
	}
	
	void HitObstacle () {
		
		if (!GameAttribute.instance.hitIgnore) {
			HideObj ();
		}
	}
	
	void initEffect (GameObject prefab) {
		GameObject effect = (GameObject)Instantiate (prefab, PlatformerCharacter2D.instance.transform.position, Quaternion.identity);
		// Parented to the player so it follows the player, but placed at the coin's position.
		effect.transform.parent = PlatformerCharacter2D.instance.transform;
		effect.transform.position = transform.position;
	}
	
	IEnumerator PlayCoinParticle(Transform particle, float timedur){
		
		ParticleSystem p = particle.GetComponent ("ParticleSystem") as ParticleSystem;
		p.Play ();
		float i = 0;
		float rate =1.0f/timedur;
		
		while( i < 1.0f)
		{
			i += Time.deltaTime * rate;
			yield return null;
		}
		
		p.Stop ();
		p.Clear ();
		particle.transform.position = new Vector3 (-100, -100, 0);
		particle.gameObject.SetActive (false);
	}
	
	
	public IEnumerator UseAbsorb(GameObject targetObj){
		
		bool isLoop = true;
		useAbsorb = true;
		while (isLoop) {
			print ("Use absorb-2=="+transform+",targetObj="+targetObj);
			// The Lerp factor closes that fraction of the gap each frame: speed 5 at 60 fps moves
			// about 17% closer.
			transform.position = Vector3.Lerp(transform.position, targetObj.transform.position, GameAttribute.instance.speed*2 * Time.smoothDeltaTime);
			
			if (Vector3.Distance (transform.position, targetObj.transform.position) < 2.6f) {
				isLoop = false;
				HitCoin();
			}
			yield return null;
		}
		
		Reset ();
		StopCoroutine ("UseAbsorb");
		yield return null;
	}
	
	//hide object
	public void HideObj(){
		if (!useAbsorb) {
			transform.parent = null;
			transform.localPosition = new Vector3 (-100, -100, 0);
		}
	}
	
	//Reset object
	public void Reset () {
		itemActive = false;
		transform.position = new Vector3 (-100, -100, 0);
		useAbsorb = false;
	}
}
