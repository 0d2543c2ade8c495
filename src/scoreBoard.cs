/*
 * Every frame while the game is not over, calls GameAttribute.CountDistance with 10. It also shows
 * the distance with an "M" suffix and the coin count, both cut to whole numbers.
 */
using UnityEngine;
using UnityEngine.UI;
public class scoreBoard : MonoBehaviour {
    public Text Coin;
    public Text Distance;
    float playerScore = 0;
    int score;
	
	// Use this for initialization
	void Start () {
	
	}

    // Update is called once per frame
    void Update()
    {
        playerScore = 2 * Time.deltaTime;
        score = score + (int)playerScore;

        if (!GameAttribute.instance.gameOver)
        {

            GameAttribute.instance.CountDistance(10);
        }
        Distance.text = "" + (int)GameAttribute.instance.distance + "M";
        Coin.text = "" + (int)GameAttribute.instance.coin;
    }
}
