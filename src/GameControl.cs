/*
 * Runs the in-game flow for pausing, resuming, retrying, reviving, returning to the menu and game
 * over, and each of these handlers flips Time.timeScale between 0 and 1. Start fills in default
 * PlayerPrefs strings for the power-up and sound keys when they are empty. It also reads the
 * stored best distance, which pausebtn and gameOver compare against before they save. Update
 * watches GameAttribute.instance.gameOver: if at least one relife is stored it runs a countdown
 * that offers the relife power-up, and otherwise it ends the game at once. The setCoin flag lets
 * gameOver save only once, until a retry, resume or revive sets the flag again.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameControl : MonoBehaviour
{
    AsyncOperation async;

    //Progress bar
    bool paint;
    float percentCount = 0;
    public bool previewProgressBar;
    public bool useShowPercent;
    public Texture2D textureProgressBar_Frame;
    public Texture2D textureProgressBar_Color;
    public Rect rect_progressbar;
    public Rect rect_percent_text;



    Platformer2DUserControl UserControl;
    public GameObject gameOverScreen;
    public GameObject relifePowerUp;
    public Text relifeCoundLabel;
    /// <summary>
    /// Countdown value shown on relifeCoundLabel while a revive is offered; it runs from 1 to 4.
    /// </summary>
    int currentCoundVal = 1;
    /// <summary>
    /// Frame counter that paces currentCoundVal.
    /// </summary>
    int cound;
    /// <summary>
    /// Best distance as it was when Start ran; it is not refreshed after a save.
    /// </summary>
    float getDistance;
    bool shopActivate;
    bool pauseActivate;
    bool cancelPressed;
    /// <summary>
    /// When true, the next gameOver call may save distance and coins; gameOver clears it.
    /// </summary>
    bool setCoin = false;
    public GameObject character;
    public bool soundEnable;
    // Use this for initialization
    void Start()
    {
        getDistance = PlayerPrefs.GetFloat("bestDistance");
        print("Value of Magnet power" + PlayerPrefs.GetString("MagnetPower1"));

        setCoin = true;
       
        // An empty string means the key was never stored, so a default is written once.
        if (PlayerPrefs.GetString("MagnetPower").Equals(""))
        {
            PlayerPrefs.SetString("MagnetPower", "DeActivated");
        }
        if (PlayerPrefs.GetString("coinPower").Equals(""))
        {
            PlayerPrefs.SetString("coinPower", "DeActivated");
        }
        if (PlayerPrefs.GetString("relifePower").Equals(""))
        {
            PlayerPrefs.SetString("relifePower", "DeActivated");
        }
        if (PlayerPrefs.GetString("sound").Equals(""))
        {
            PlayerPrefs.SetString("sound", "SoundEnable");
        }

    }

    /// <summary>
    /// Restores the character, camera, life display and moving layer just as retryBtn does, but
    /// keeps the current coins and distance so the run continues.
    /// </summary>
    public void relifeBtn()
    {
        GameObject.Find("Moving LayerObj").GetComponent<Animator>().enabled = true;
        GameAttribute.instance.gameOver = false;
        GameAttribute.instance.bgWorldReset = true;
        character.GetComponent<SpriteRenderer>().enabled = true;
        character.GetComponent<PlatformerCharacter2D>().enabled = true;
        character.GetComponent<Platformer2DUserControl>().enabled = true;
        character.GetComponent<PlayerHealth>().Reset();
        GameObject.FindGameObjectWithTag("MainCamera").GetComponent<SmoothCamera2D>().enabled = true;
        PlatformerCharacter2D.instance.Reset();
        GameObject.Find("UI_life Display").GetComponent<FollowPlayer>().enabled = true;
        SmoothCamera2D.instance.Reset();


        // Rewinds the revive countdown so the next game over starts it again from 1.
        currentCoundVal = 1;
        cound = 0;
        setCoin = true;
        // Flips timeScale, so a frozen game at 0 starts running again at 1.
        if (Time.timeScale == 1)
            Time.timeScale = 0;
        else
            Time.timeScale = 1;

    }

    /// <summary>
    /// Each press flips soundEnable, stores the matching sound setting and switches the sound
    /// manager components off or on.
    /// </summary>
    public void gameOverSound()
    {
        // soundEnable true means sound is currently off: the first press disables the SoundManager
        // and stores "SoundDisble".
        if (!soundEnable)
        {
            soundEnable = true;
            GameAttribute.instance.setSound("SoundDisble");
            GameObject.Find("SoundManager").GetComponent<SoundManager>().enabled = false;
            GameObject.Find("SoundManager").GetComponent<AudioSource>().enabled = false;
        }
        else
        {
            soundEnable = false;
        GameAttribute.instance.setSound("SoundEnable");
            GameObject.Find("SoundManager").GetComponent<SoundManager>().enabled = true;
            GameObject.Find("SoundManager").GetComponent<AudioSource>().enabled = true;
        }
    }
    public void pausebtn()
    {

        // Distance is saved only when it equals or beats the best read at Start, while coins are
        // stored on every press.
        if (GameAttribute.instance.distance >= getDistance)
        {
            GameAttribute.instance.saveDist();
        }
        GameAttribute.instance.setCoins();



        
        if (Time.timeScale == 1)
            Time.timeScale = 0;
        else
            Time.timeScale = 1;

    }

    public void retryBtn()
    {

        

        if (Time.timeScale == 1)
            Time.timeScale = 0;
        else
            Time.timeScale = 1;
        GameObject.Find("Moving LayerObj").GetComponent<Animator>().enabled = true;
        GameAttribute.instance.gameOver = false;
        GameAttribute.instance.bgWorldReset = true;
        character.GetComponent<SpriteRenderer>().enabled = true;
        character.GetComponent<PlatformerCharacter2D>().enabled = true;
        character.GetComponent<Platformer2DUserControl>().enabled = true;
        character.GetComponent<PlayerHealth>().Reset();
        GameObject.FindGameObjectWithTag("MainCamera").GetComponent<SmoothCamera2D>().enabled = true;
        PlatformerCharacter2D.instance.Reset();
        GameObject.Find("UI_life Display").GetComponent<FollowPlayer>().enabled = true;
        SmoothCamera2D.instance.Reset();
        // Unlike relifeBtn, the run's coins, saved coins and distance are zeroed so the new run
        // starts from nothing.
        GameAttribute.instance.coin = 0;
        GameAttribute.instance.savedCoin = 0;
        GameAttribute.instance.distance = 0;
        setCoin = true;
    }

    public void resumeBtn()
    {
        if (Time.timeScale == 1)
            Time.timeScale = 0;
        else
            Time.timeScale = 1;
        // Re-enabling the moving layer animator restarts the scrolling background.
        pauseActivate = false;
        setCoin = true;
        GameObject.Find("Moving LayerObj").GetComponent<Animator>().enabled = true;
    }

    public void switchMenuScreen()
    {
        if (Time.timeScale == 1)
            Time.timeScale = 0;
        else
            Time.timeScale = 1;
        // Turning "logo" into "menu" makes MenuController.Start show the main screen instead of
        // the logo.
        if (PlayerPrefs.GetString("screen") == "logo")
        {
            PlayerPrefs.SetString("screen", "menu");
        }
        Application.LoadLevel("Menu");
    }

    public void gameOver()
    {
        // Range with ints returns 0 to 99, so values 51 to 99 (49 of 100) show the popup.
        if (UnityEngine.Random.Range(0, 100) > 50)
        {
            appnextAndroid.showPopupInActivity("YOUR_GAMEOVER_PLACEMENT_ID");
        }

        // Guards the saves because Update can call this on consecutive frames before the flag
        // below stops it.
        if (setCoin)
        {
            setCoin = false;

            // Clearing the flag stops Update from calling this again on later frames.
            GameAttribute.instance.gameOver = false;

            if (GameAttribute.instance.distance >= getDistance)
            {
                GameAttribute.instance.saveDist();
            }
            GameAttribute.instance.setCoins();



      
            if (Time.timeScale == 1)
                Time.timeScale = 0;
            else
                Time.timeScale = 1;
        }
    }


    // Update is called once per frame
    void Update()
    {
      
        if (GameAttribute.instance.gameOver)
        {
            // With no stored relife, the else branch ends the game immediately.
            if (PlayerPrefs.GetInt("relifeCound") >= 1)
            {
                // Trace: cound counts 1 to 91 on successive frames, and on the next frame it
                // resets and currentCoundVal steps. Each step therefore takes 92 frames, so going
                // from 1 to 4 takes 276 frames, and the frame after that ends the game.
                if (currentCoundVal >= 4)
                {
                    cound = 0;
                    currentCoundVal = 1;
                    relifePowerUp.active = false;
                    gameOver();
                    gameOverScreen.active = true;
                }
                else if (cound > 90)
                {
                    cound = 0;
                    currentCoundVal++;
                }
                else
                {
                    cound++;
                    relifePowerUp.active = true;
                }
                relifeCoundLabel.text = "" + currentCoundVal;
            }
            else
            {
                gameOver();
                gameOverScreen.active = true;
            }
        }

    }
}
