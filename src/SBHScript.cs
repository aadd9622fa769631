/*
 * Handles the in-race buttons. The speed, brake and horn buttons set public static flags on press
 * and clear them on release. The pause panel's buttons resume through a countdown, restart Level1,
 * or return to the main menu after resetting shared race statics, and switch to and from the
 * options panel. The options panel's music and sound buttons flip PlayerPrefs values and swap the
 * button sprites.
 */
using UnityEngine;
using UnityEngine.UI;

public class SBHScript : MonoBehaviour
{
    public GameObject countDownPanel;
    public GameObject pausePanel;
    public GameObject optionsPanel;

    public GameObject offerV4VCPanel,v4VCNotReadyPanel;


    public static bool breakButtonPressed, hornButtonPressed;

    public static bool speedButtonPressed = false, continueButtonPressed;

    public GameObject musiconButton,soundonButton;

    public Sprite on, off;

    public void OnSpeedDown()
    {
        speedButtonPressed = true;
    }

    public void OnSpeedUp()
    {
        speedButtonPressed = false;
    }


    public void OnBreakDown()
    {
        breakButtonPressed = true;
    }

    public void OnBreakUp()
    {
        breakButtonPressed = false;
    }

    public void OnHornDown()
    {
        hornButtonPressed = true;
    }

    public void OnHornUp()
    {
        hornButtonPressed = false;
    }

    public void OnContinueClicked()
    {
        // While the offer or not-ready V4VC panel is visible, Continue only hides the pause panel
        // and leaves speed untouched. Otherwise it resets the countdown counter, restores
        // ShowHideScript.speedOnPause, sets continueButtonPressed and shows the countdown panel.
        if(offerV4VCPanel.activeInHierarchy || v4VCNotReadyPanel.activeInHierarchy)
        {
            pausePanel.SetActive(false);
        }
        else

        {
            PauseCountDownScript.count = 0;
            pausePanel.SetActive(false);
            GameControl.visibleSpeed = ShowHideScript.speedOnPause;
            continueButtonPressed = true;
            countDownPanel.SetActive(true);
		}
    }

    public void OnPlayAgainClicked()
    {
        pausePanel.SetActive(false);
        ResetTextGUI();
        Application.LoadLevel("Level1");
    }

    public void OnOptionsClicked()
    {
        pausePanel.SetActive(false);
        optionsPanel.SetActive(true);
    }

    public void OnOptionsOKClicked()
    {
        pausePanel.SetActive(true);
        optionsPanel.SetActive(false);
    }

    public void OnMainMenuClicked()
    {
        pausePanel.SetActive(false);
        ResetTextGUI();
        Application.LoadLevel("MainMenu");
    }

    /// <summary>
    /// Restores normal time so the next scene does not start frozen, and zeroes the carried-over
    /// race statics. Unlike the quit prompt's reset, it leaves the collision, freeze and
    /// speed-button flags and audio pause as they are.
    /// </summary>
    void ResetTextGUI()
    {
        Time.timeScale = 1;
        GameControl.visibleSpeed = 1;
        LevelTextScript.distanceText = 0;
        LevelTextScript.scoreText = 0;
        Obstacle_Control.overtakeCount = 0;
        Obstacle_Control.highSpeedOvertakeCount = 0;
    }

    public void OnMusicOnClick()
    {
        Button musicObject = musiconButton.GetComponent<Button>();

        // A stored 1 shows the on sprite and stores 0, and a stored 0 shows off and stores 1, so
        // the sprite reflects the value before the click. A missing key reads as 0, so the first
        // click stores 1; any other stored value leaves both unchanged.
        if (PlayerPrefs.GetInt("MusicOn") == 1)
        {
            musicObject.image.overrideSprite = on;
            PlayerPrefs.SetInt("MusicOn", 0);
        }
        else if (PlayerPrefs.GetInt("MusicOn") == 0)
        {
            musicObject.image.overrideSprite = off;
            PlayerPrefs.SetInt("MusicOn", 1);
        }
    }

    public void OnSoundOnClick()
    {
        Button soundObject = soundonButton.GetComponent<Button>();

        // Same toggle as the music button, applied to the SoundOn key and the sound button's
        // sprite.
        if (PlayerPrefs.GetInt("SoundOn") == 1)
        {
            soundObject.image.overrideSprite = on;
            PlayerPrefs.SetInt("SoundOn", 0);
        }
        else if (PlayerPrefs.GetInt("SoundOn") == 0)
        {
            soundObject.image.overrideSprite = off;
            PlayerPrefs.SetInt("SoundOn", 1);
        }
    }
}
