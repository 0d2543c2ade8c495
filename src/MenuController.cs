/*
 * Chooses between the logo and main screens from the PlayerPrefs "screen" key, storing "logo" on
 * first run. Once Update has counted past 150 frames, it swaps to the main screen.
 */
using UnityEngine;

public class MenuController : MonoBehaviour {

	public GameObject mainScreen;
	public GameObject logoScreen;
	int cound;
 

	// Use this for initialization
	void Start () {


        if (PlayerPrefs.GetString("screen").Equals(""))
        {
            PlayerPrefs.SetString("screen", "logo");
        }
        if (PlayerPrefs.GetString("screen") == "logo")
        {
            logoScreen.active = true;
            mainScreen.active = false;
        }
        else
        {
            mainScreen.active = true;
			logoScreen.active = false;
        }
	}



	void Update(){
        // This tests that the reference is assigned, not that the logo is visible, so counting
        // goes on whichever screen is active.
        if (logoScreen)
        {
            if (cound > 150)
            {
                mainScreen.active = true;
                logoScreen.active = false;
            }
            else
            {
                cound++;
            }
        }
	}

	public void clickScene(string scene)
	{
        Application.LoadLevel(scene);

	}

    public void gameQuit()
    {
        // Resets the key so the next launch opens on the logo screen again.
        PlayerPrefs.SetString("screen", "logo");
        Application.Quit();
    }
}
