using UnityEngine;
 
public class scoreScript : MonoBehaviour {
 
    private float playerScore;
    public int score;
 
    // Update is called once per frame
    void Update () {
    }
 
    void OnDisable () {
        //store the highscore for future reference
        if ((int)playerScore * 100 > PlayerPrefs.GetInt("score"))
            PlayerPrefs.SetInt("score", (int)playerScore * 100);
    }
 
    public void IncreaseScore (int amount) {
        playerScore += amount;
    }
    
    void OnGUI () {
		// Shows run distance truncated to whole units; IncreaseScore does not change this text.
		GetComponent<GUIText>().text =string.Empty +  (int)GameAttribute.instance.distance; 
    }
    
}
