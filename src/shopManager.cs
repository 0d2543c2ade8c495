using UnityEngine;
using UnityEngine.UI;

//  ## shopManager is used for buying power-ups on the shop screen

public class shopManager : MonoBehaviour {

	// ## UI component for shop screen - Magnet
	public Text shopScreenMagentText;

	// ## UI component for shop screen - 5X coin
	public Text shopScreenCoin5XText;

	// ## UI component for shop screen - Relife
	public Text shopScreenRelifeText;

	// ## UI component for shop screen - totalCoin remained
	public Text totalCoin;

	// ## UI component for shop screen - Alert
	public Text Alert;

	//  ## UI component for shop screen - Magnet Buts
	public Text MagentButText;

	//  ## UI component for shop screen - 5X coin Buts
	public Text Coin5XButText;

	//  ## UI component for shop screen - Relife Buts
	public Text RelifeButsText;

	// ## controls the timing for the alert. If true is the alert is executed
	bool coundActive;

	// ## a counter variable to control the alert.
	int cound;

	// ## the amount of coins one has to paid for buying Magnet
	int magnetCoin = 500;

	// ## the amount of coins one has to paid for buying FiveX coin
	int fiveXCoin = 1000;

	// ## the amount of coins one has to paid for buying Relife
	int relifeCoin = 1500;
	
	// ## Start is called before the first frame update
	void Start () {
		
	}
	
	// ## Update is called once per frame
	void Update () {
		
		//getting the game state from player preferances
		shopScreenMagentText.text = "" + PlayerPrefs.GetInt("magnetCound");
		// The shop labels show the stored power-up counts; a key that was never saved reads as 0.
		shopScreenCoin5XText.text = "" + PlayerPrefs.GetInt("coin5XCound");
		shopScreenRelifeText.text = "" + PlayerPrefs.GetInt("relifeCound");

		//  ## Alert function is conntrolled by coundActive variable
		if(coundActive) 
		{
			//  ## sets time to reset the Alert screen
			if(cound>120)
			{
				// After 121 frames of showing the alert (cound runs 0 to 120, then the check sees
				// 121) the counter and flag are reset, so the alert lasts a frame count, not a
				// fixed time.
				cound = 0;
				coundActive = false;
			}
			else 
			{
				// While active, the message is rewritten every frame; a new failed purchase during
				// this window keeps the same counter running rather than restarting it.
				Alert.text = "You Don't Have Coin";
				cound++;
			}
		}
		else 
		{
			// Clearing every frame keeps the alert empty whenever no failed purchase is pending.
			Alert.text = "";
		}
		//  ## totalCoin value and updated from PlayerPrefs
		totalCoin.text = "" + (int)PlayerPrefs.GetFloat("totalCollectedCoins");


		/*
		 * 
		 * this is for the shop screen UI and information updates 
		 * 
		 */
		if (MagentButText!=null)
		{
			// The button labels are only refreshed when MagentButText is assigned; the other two
			// button texts are assumed to be assigned along with it.
			MagentButText.text = ""+PlayerPrefs.GetInt("magnetCound");
			Coin5XButText.text = ""+PlayerPrefs.GetInt("coin5XCound");
			RelifeButsText.text = ""+PlayerPrefs.GetInt("relifeCound");
		}

	}

	// ## magnet Button if clicked
	public void magnetButClicked()
	{ float totalCoins = (int)PlayerPrefs.GetFloat("totalCollectedCoins");

		// ## checking if required coin is enough
		// ## if enough
		// ## magnet value is increased and the price is taken from the balance
		if(totalCoins >= magnetCoin)
		{
			// The count is raised before the balance is written; both go straight to PlayerPrefs,
			// so the purchase persists as soon as the preferences are saved.
			PlayerPrefs.SetInt("magnetCound",PlayerPrefs.GetInt("magnetCound")+1);
		
			// The balance was truncated to a whole number on read, so any fraction stored in
			// totalCollectedCoins is dropped, e.g. 750.6 becomes 750 and leaves 250 after a 500
			// magnet.
			totalCoins -= magnetCoin;

			PlayerPrefs.SetFloat("totalCollectedCoins",totalCoins);

		}

		// ## otherwise sets the alert variable to true
		else
		{
			// Only the flag is set here; Update shows and times the alert on the following frames.
			coundActive = true;
		}
	}

	// ## Coin5X Button if clicked
	public void coin5XButClicked()
	{
		// Truncated to whole coins on read, as in magnetButClicked.
		float totalCoins = (int)PlayerPrefs.GetFloat("totalCollectedCoins");

		// ## checking if required coin is enough
		// ## if enough
		// ## 5X coin value is increased and the price is taken from the balance
		if(totalCoins >= fiveXCoin)
		{
			// Same order as the magnet purchase: count first, then the reduced balance; 1000 coins
			// exactly is enough.
			PlayerPrefs.SetInt("coin5XCound",PlayerPrefs.GetInt("coin5XCound")+1);
		
			totalCoins -= fiveXCoin;

			PlayerPrefs.SetFloat("totalCollectedCoins",totalCoins);

		}


		// ## otherwise sets the alert variable to true
		else
		{
			coundActive = true;
		}
	}

	// ## Relife Button if clicked
	public void relifeButClicked()
	{
		// Truncated to whole coins on read, as in magnetButClicked.
		float totalCoins = (int)PlayerPrefs.GetFloat("totalCollectedCoins");

		// ## checking if required coin is enough
		// ## if enough
		// ## relife value is increased and the price is taken from the balance
		if(totalCoins >= relifeCoin)
		{
			// Same order as the magnet purchase; 1500 coins exactly is enough.
			PlayerPrefs.SetInt("relifeCound",PlayerPrefs.GetInt("relifeCound")+1);
		
			totalCoins -= relifeCoin;

			PlayerPrefs.SetFloat("totalCollectedCoins",totalCoins);

		}


		// ## otherwise sets the alert variable to true
		else
		{
			coundActive = true;
		}
	}
}
