/*
 * Runs the timed magnet and 5x coin power-ups and spends relifes, with use counts kept in
 * PlayerPrefs. Pressing magnet or 5x spends one stored use, sets the matching GameAttribute flag
 * and coundFinish, hides both buttons and shows the countdown panel. While coundFinish is set,
 * Update advances currentCoundVal. When the count reaches 21 it clears coundFinish, and
 * PlatformerCharacter2D reads that flag to switch off the magnet and the multiplier.
 */
using UnityEngine;
using UnityEngine.UI;

public class powerUpManager : MonoBehaviour {
    public Text CoundText;
    public GameObject coundpanel;
    int cound=0;
    public GameObject magnetBut;
    public GameObject fiveXBut;
    public GameObject relifeBut;
    int currentCoundVal = 1;
	// Use this for initialization
	void Start () {
	}



	// Update is called once per frame
	void Update () {

        if (GameAttribute.instance.coundFinish)
        {
            // Trace: cound counts 1 to 61 and resets on the next frame, so each step takes 62
            // frames, and going from 1 to 21 takes 1240 frames.
            if (currentCoundVal >= 21)
            {
                GameAttribute.instance.coundFinish = false;
                cound = 0;
                coundpanel.active = false;
                currentCoundVal = 1;
                magnetBut.active = true;
                fiveXBut.active = true;
            }
            else if (cound > 60)
            {
                cound = 0;
                currentCoundVal++;
            }
            else
            {
                cound++;
            }
        }
        else
        {
            // When no countdown is running, each button follows its stored count: zero or a
            // missing key, which GetInt reads as 0, hides it.
            if (PlayerPrefs.GetInt("magnetCound") <= 0)
            {
                magnetBut.active = false;
            }
            else if (!magnetBut.active && PlayerPrefs.GetInt("magnetCound") >= 1)
            {
                magnetBut.active = true;
            }
            if (PlayerPrefs.GetInt("coin5XCound") <= 0)
            {
                fiveXBut.active = false;
            }
            else if (!fiveXBut.active && PlayerPrefs.GetInt("coin5XCound") >= 1)
            {
                fiveXBut.active = true;
            }
        }
        // The label is updated every frame, so it still shows the last value when no countdown is
        // running.
        CoundText.text = "" + currentCoundVal;
        
	}
    public void activeMagnet()
    {

            if (PlayerPrefs.GetInt("magnetCound") >= 1)
            {
                magnetBut.active = false;
                fiveXBut.active = false;
                GameAttribute.instance.coundFinish = true;
                coundpanel.active = true;
                GameAttribute.instance.powerUpMagnetEn = true;
                // Decrementing only after the check above means this path never takes the count
                // below zero.
                PlayerPrefs.SetInt("magnetCound", PlayerPrefs.GetInt("magnetCound") - 1);
                GameAttribute.instance.setMagnetPower("DeActivated");
            
        }
    }
    public void active5X()
    {
            if (PlayerPrefs.GetInt("coin5XCound") >= 1)
            {
                magnetBut.active = false;
                fiveXBut.active = false;
                GameAttribute.instance.coundFinish = true;
                coundpanel.active = true;
                GameAttribute.instance.powerUp2xEn = true;
                GameAttribute.instance.setCoinPower("DeActivated");
                PlayerPrefs.SetInt("coin5XCound", PlayerPrefs.GetInt("coin5XCound") - 1);
                
            }
        }
    /// <summary>
    /// Spends one stored relife, hides its button and flips timeScale between 0 and 1.
    /// </summary>
    public void activeRelife()
    {
        if (PlayerPrefs.GetInt("relifeCound") >= 1)
        {
            relifeBut.active = false;
            PlayerPrefs.SetInt("relifeCound", PlayerPrefs.GetInt("relifeCound") - 1);
            if (Time.timeScale == 1)
                Time.timeScale = 0;
            else
                Time.timeScale = 1;
        }
    }
}
