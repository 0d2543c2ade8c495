/*
 * Holds run state that other scripts reach through the static instance, and reads and writes saved
 * progress and settings in PlayerPrefs. Start sets instance and begins a fresh run, so instance is
 * null for any caller running before it. Reset starts a new run and also calls Reset on every
 * BgItem and Item in the scene.
 */
using UnityEngine;

public class GameAttribute : MonoBehaviour {
	
	//attribute variables
	[HideInInspector]
	public float distance = 0;
	[HideInInspector]
	public float coin = 0;
	[HideInInspector]
	public float savedCoin = 0; // the part of coin already added to the saved total
	[HideInInspector]
	public int level = 0;
	[HideInInspector]
	public bool gameOver = false;
	[HideInInspector]
	public bool pause = false;
	[HideInInspector]
	public bool hitIgnore = false;

	[HideInInspector]
	public bool powerUp2xEn = false;
	[HideInInspector]
	public bool powerUpMagnetEn = false;
	[HideInInspector]
	public bool coundFinish = false;
	
	public static GameAttribute instance;
	
	public float starterSpeed = 5;
	public float starterLife = 1;
	[HideInInspector]
	public bool isPlaying = true;
	public bool activateRelife = false;
	public bool soundEn = false;
	
	[HideInInspector]
	public float coinAdd = 1;
	
	[HideInInspector]
	public float multiplyValue = 2; //multiple coins base on this value
	
	[HideInInspector]
	public int powerUpMaxDist = 300;
	public float speed = 5;
	[HideInInspector]
	public float life = 3;
	
	public bool reLifeCanceled = false;
	public bool checkForLife = false;
	
	public bool bgWorldReset = false;
	
	public bool magnetEnabled = false;
	
	void Start () {
		// DontDestroyOnLoad keeps this object, and so instance, across scene loads.
		instance = this;
		DontDestroyOnLoad (this);
		
		speed = starterSpeed;
		distance = 0;
		coin = 0;
		life = starterLife;
		level = 0;
		pause = false;
		isPlaying = true;
		powerUp2xEn = false;
		powerUpMagnetEn = false;
		
		// Sound is on only when the stored sound string is exactly SoundEnable; any other value,
		// or no key, leaves it off.
		if(PlayerPrefs.GetString("sound").Equals("SoundEnable")){
			soundEn = true;
		}else{
			soundEn = false;
		}
		
		activateRelife = false;
	}
	
	public void CountDistance (float amountCount) {
		
		// Scaling by smoothDeltaTime makes amountCount a rate per second: 5 at 60 fps adds about
		// 0.083 per frame.
		distance += amountCount * Time.smoothDeltaTime;
	}
	
	public void CountCoins () {
		// Each pickup adds coinAdd, or coinAdd times multiplyValue while the player's isMultiply
		// is set: 1 or 2 with the defaults.
		if (!PlatformerCharacter2D.instance.isMultiply) {
			coin += coinAdd;
		} else {
			coin+= (coinAdd*multiplyValue);
		}
	}
	
	public void Pause (bool isPause) {
		pause = isPause;
	}
	
	public void Resume () {
		pause = false;
	}
	
	public void Reset() {
		speed = starterSpeed;
		distance = 0;
		coin = 0;
		// Clearing savedCoin lets setCoins count the next run's coins from zero.
		savedCoin = 0;
		life = starterLife;
		level = 0;
		pause = false;
		isPlaying = true;
		
		foreach (BgItem bgItem in FindObjectsOfType<BgItem> ()) bgItem.Reset ();
		foreach (Item item in FindObjectsOfType<Item> ()) item.Reset ();
		powerUp2xEn = false;
	}
	
	
	public void setCoins (){
		
		print ("setCoins");
		// Adds this run's coins not saved yet to the saved total; a missing key reads as 0.
		float ExistingCoins = PlayerPrefs.GetFloat ("totalCollectedCoins");
		// Example: 100 saved, coin 10, savedCoin 4 stores 106; savedCoin becomes 10, so a second
		// call adds nothing.
		updateCoins (ExistingCoins + coin - savedCoin);
		savedCoin = coin;
	}
	
	public void updateCoins(float updateCoin){
		PlayerPrefs.SetFloat ("totalCollectedCoins", updateCoin);
		print ("updateCoins" + PlayerPrefs.GetFloat ("totalCollectedCoins"));
	}
	
	public void saveDist (){
		PlayerPrefs.SetFloat ("bestDistance", distance);
	}
	
	public void setMagnetPower(string val) {
		PlayerPrefs.SetString ("MagnetPower", val);
	}
	public void setMagnetPower1(string val) {
		PlayerPrefs.SetString ("MagnetPower1", val);
	}
	
	public void setCoinPower(string val) {
		PlayerPrefs.SetString ("coinPower", val);
	}
	
	public void setRelife(string val) {
		PlayerPrefs.SetString ("relifePower", val);
	}
	
	public void setSound(string val) {
		PlayerPrefs.SetString ("sound", val);
	}
	
}
