/*
 * Every frame, writes the current coins and distance from GameAttribute, and the stored total
 * coins and best distance from PlayerPrefs, into four labels, cut to whole numbers.
 */
using UnityEngine;
using UnityEngine.UI;
public class gameOverText : MonoBehaviour {
    public Text Coin;
    public Text TotalCoin;
    public Text Distance;
    public Text BestDistance;
	// Use this for initialization
	void Start () {
	 
	}
	
	// Update is called once per frame
	void Update () {
        Coin.text = "" + (int)GameAttribute.instance.coin;
        TotalCoin.text = "" + (int)PlayerPrefs.GetFloat("totalCollectedCoins");
        Distance.text ="" + (int)GameAttribute.instance.distance;
        BestDistance.text = "" + (int)PlayerPrefs.GetFloat("bestDistance");
	}
}
