/*
 * Drives the quit confirmation prompt and the Escape key in both the main menu and a race. Start
 * clears GameModeScript.loadingInProgress, and Update reacts to Escape only while that flag is
 * zero. On the menu, Escape closes the info or options panel before it offers the quit panel. In a
 * race, it closes every open secondary panel, shows the quit panel and pauses audio. OnYesClicked
 * then either opens a web page from the menu or resets the shared race statics and loads the menu,
 * while OnExitClicked dismisses the prompt and restores time, audio, the game-over panel and the
 * drive buttons.
 */
using UnityEngine;

public class QuitAppScript : MonoBehaviour
{

    public GameObject quitPanel;
    public GameObject infoPanel;
    public GameObject optionsPanel;
    public GameObject panel3;
    public GameObject panel4;
    public GameObject panel5;
    public GameObject panel6;
    public GameObject panel7;

    public GameObject GOPanel;

    public static int quitApp = 0;

    public GameObject speedButton;
    public GameObject breakButton;

    void Start()
    {
        // While this shared flag is nonzero, Update ignores Escape; each scene load sets it back
        // to zero here.
        GameModeScript.loadingInProgress = 0;
    }
    public void OnYesClicked()
    {
        quitPanel.SetActive(false);

        // Yes means different things per scene: on the main menu it opens a web page and leaves
        // the app running, and in any other scene it returns to the menu.
        if (Application.loadedLevelName.Equals("MainMenu"))
        {
            Application.OpenURL("http://ads.example/share_ads.php?id=com.example.carracing&cat=games");
        }
        else
        {
            // Undo the pause before loading, otherwise the menu would start frozen and silent.
            // The race statics survive the load, so they are reset for the next race here too;
            // releasing speed stops this race's last frame from writing its score back.
            Time.timeScale = 1;
            AudioListener.pause = false;
            GameControl.visibleSpeed = 1;
            LevelTextScript.distanceText = 0;
            LevelTextScript.scoreText = 0;
            Obstacle_Control.overtakeCount = 0;
            Obstacle_Control.highSpeedOvertakeCount = 0;
            CarAccelScript.collisionOccure = false;
            CarAccelScript.GOPanelIsActive = false;
            CarAccelScript.freezePlayer = false;
            SBHScript.speedButtonPressed = false;
            Application.LoadLevel("MainMenu");
        }
    }

    public void OnExitClicked()
    {
        if (Application.loadedLevelName.Equals("MainMenu"))
        {
            Application.Quit();
        }
        else
        {
            // If the race had already ended, dismissing the prompt brings the game-over panel back
            // instead of resuming play; audio is unpaused, but the time scale is left unchanged.
            if (CarAccelScript.GOPanelIsActive && GOPanel != null)
            {
                
                quitPanel.SetActive(false);
                GOPanel.SetActive(true);
                AudioListener.pause = false;
            }
            else
            {
                // GameObject.Find returns only active objects, so a visible V4VcNotReadyPanel
                // keeps time frozen and audio paused under that panel; otherwise play resumes at
                // normal speed.
                GameObject v4VcNotReadyPanel = GameObject.Find("V4VcNotReadyPanel");
                if (v4VcNotReadyPanel != null)
                {
                    Time.timeScale = 0;
                }
                else
                {
                    Time.timeScale = 1;
                    AudioListener.pause = false;
                }
                    
                quitPanel.SetActive(false);
            }
                
            // The drive buttons are shown again in both race branches, but only when both are
            // assigned.
            if(speedButton != null && breakButton != null)
            {
                speedButton.SetActive(true);
                breakButton.SetActive(true);
            }
        }
    }

    void SetTimeToZero()
    {
        Time.timeScale = 0;
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape) && GameModeScript.loadingInProgress == 0)
        {
            if (Application.loadedLevelName.Equals("MainMenu"))
            {
                // On the menu, Escape closes one layer at a time: first the info panel, then
                // options, and only with neither open the quit prompt. These fields are used here
                // without null checks, so the menu scene must assign both.
                if (infoPanel.activeInHierarchy)
                {
                    infoPanel.SetActive(false);
                }
                else if (optionsPanel.activeInHierarchy)
                {
                    optionsPanel.SetActive(false);
                }
                else
                {
                    quitPanel.SetActive(true);
                }

            }
            else
            {
                
                // In a race, a single Escape closes every open secondary panel, each guarded in
                // case it is unassigned in this scene.
                if(infoPanel != null && infoPanel.activeInHierarchy)
                {
                    infoPanel.SetActive(false);
                }

                if (optionsPanel != null && optionsPanel.activeInHierarchy)
                {
                    optionsPanel.SetActive(false);
                }

                if (panel3 != null && panel3.activeInHierarchy)
                {
                    panel3.SetActive(false);
                }

                if (panel4 != null && panel4.activeInHierarchy)
                {
                    panel4.SetActive(false);
                }

                if (panel5 != null && panel5.activeInHierarchy)
                {
                    panel5.SetActive(false);
                }

                if (panel6 != null && panel6.activeInHierarchy)
                {
                    panel6.SetActive(false);
                }

                if (panel7 != null && panel7.activeInHierarchy)
                {

                    // With panel7 open after the race has ended, only the game-over panel is
                    // hidden and panel7 stays active.
                    if (CarAccelScript.GOPanelIsActive && GOPanel != null)
                    {
                        GOPanel.SetActive(false);
                    }
                    else
                    {
                        panel7.SetActive(false);
                    }

                }

                // The time scale is not changed here, so the race keeps running at its current
                // speed behind the prompt.
                quitPanel.SetActive(true);

                // In a race audio is paused behind the quit prompt; Yes and Exit undo it.
                AudioListener.pause = true;
            }
        }

      
    }
}
