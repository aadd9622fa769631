/*
 * Shows the results of a finished race and banks its rewards, once per appearance of the game-over
 * panel. Update waits until the panel is active while count is still 0, then reads the race totals
 * from static fields of LevelTextScript and Obstacle_Control. From these it computes a score with
 * overtake bonuses and a cash reward with smaller bonuses, saves any new high score, adds the cash
 * to CashCount and fills the panel's texts. The button handlers load a scene and call ResetGUI,
 * which clears the static race state and restores time.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameOverScript : MonoBehaviour {
    private float distanceText;
    public static float totalScore;
    public static float highScore;
    public static float cashText;
    public static int overtakeCount;
    public static int highSpeedOvertakeCount;
    public static int totalCash;
	private Text text1,text2,text3,text4,text5,text6,text7;
    private Text c_text1,c_text2,c_text3,c_text4,c_text5;
	public GameObject GOPanel,Offerv4vcPanel,countDownText;
    public GameObject pausePanel;
    private int oldScore;
    public static float scoreText = 0;
	public GameObject explosionSpriteGO;
    /// <summary>
    /// Set to 0 in Start and raised after the results are written, so cash is credited only once
    /// for each race.
    /// </summary>
    public static int count;
	// Use this for initialization
	void Start () {
		
        count = 0;
	}
	
    private void PauseTime(){
        Time.timeScale = 0;
    }
    
	// Update is called once per frame
	void Update () 
	{
		oldScore = PlayerPrefs.GetInt("HighScore",0);
        // The text objects are looked up here because GameObject.Find only returns them once the
        // panel is active.
        if(GOPanel.activeInHierarchy && count == 0){
        	GameObject TotalScoreText = GameObject.Find ("TotalScoreText");
            GameObject TotalDistanceText = GameObject.Find ("TotalDistanceText");
            GameObject TotalOTText = GameObject.Find ("TotalOTText");
            GameObject HighSpeedOTText = GameObject.Find ("HighSpeedOTText");
            GameObject CashText = GameObject.Find ("CashText");
            GameObject TotalCashText = GameObject.Find ("TotalCashText");
            GameObject c_TotalDistanceText = GameObject.Find ("TotalDistanceTextC");
            GameObject c_TotalOTText = GameObject.Find ("TotalOTTextC");
            GameObject c_HighSpeedOTText = GameObject.Find ("HighSpeedOTTextC");
            GameObject c_CashText = GameObject.Find ("CashTextC");
            GameObject c_TotalCashText = GameObject.Find ("TotalCashTextC");
            text1 = TotalScoreText.GetComponent<Text>();
            text3 = TotalDistanceText.GetComponent<Text>();
            text4 = TotalOTText.GetComponent<Text>();
            text5 = HighSpeedOTText.GetComponent<Text>();
            text6 = CashText.GetComponent<Text>();
            text7 = TotalCashText.GetComponent<Text>();
            c_text1 = c_TotalDistanceText.GetComponent<Text>();
            c_text2 = c_TotalOTText.GetComponent<Text>();
            c_text3 = c_HighSpeedOTText.GetComponent<Text>();
            c_text4 = c_CashText.GetComponent<Text>();
            c_text5 = c_TotalCashText.GetComponent<Text>();
	      
			scoreText = (float)LevelTextScript.scoreText;
			distanceText= (float)LevelTextScript.distanceText;
			overtakeCount = Obstacle_Control.overtakeCount;
			highSpeedOvertakeCount = Obstacle_Control.highSpeedOvertakeCount;
			// Each overtake adds 20 and each high-speed overtake adds 30; a score of 500 with 3
			// and 2 of these gives 620.
			totalScore = scoreText + (overtakeCount*20) + (highSpeedOvertakeCount*30);
            
            // A new high score is saved at once, with the cash below.
            if(oldScore < (int)totalScore)
			{
                highScore = totalScore;
                PlayerPrefs.SetInt("HighScore", (int)totalScore);
				text1.text = "YOUR SCORE :   "+highScore + "   HIGHSCORE !!" ;
			}
			else
			{
				text1.text = "YOUR SCORE :   "+totalScore;
			}
            
			text3.text = "TOTAL DISTANCE :   "+distanceText + " KM";
			text4.text = "TOTAL OVERTAKES :   "+overtakeCount;
			text5.text = "HIGHSPEED OVERTAKES :   "+highSpeedOvertakeCount;
            
            // The cash column uses smaller bonuses of 10 and 20; in the same example the cash is
            // 500 + 30 + 40 = 570.
            c_text1.text = "" + scoreText;
            c_text2.text = "" + (overtakeCount*10);
            c_text3.text = "" + (highSpeedOvertakeCount*20);
            // The cast drops any fraction of the score before the cash is added.
            int cash = (int)scoreText + (overtakeCount * 10) + (highSpeedOvertakeCount * 20);
            int cashPrefs = PlayerPrefs.GetInt("CashCount");
            int totalCash = cashPrefs + cash;
            PlayerPrefs.SetInt("CashCount", totalCash);
            PlayerPrefs.Save();
            text6.text = "CASH EARNED :   " + cash;
            c_text4.text = "" + cash;
            text7.text = "Total Cash :   " + totalCash;
            c_text5.text = "" + totalCash;
            // Without this increment, the block would credit the cash again on every frame the
            // panel stays open.
            count++;
        }
	}

	public void onPlayAgainClicked()
    {
        if(pausePanel.activeInHierarchy)
        {
            pausePanel.SetActive(false);
        }
        // Application.LoadLevel switches scenes only after this frame, so ResetGUI still runs on
        // the current objects.
        Application.LoadLevel("Level1");
        ResetGUI();
	}

	public void onGarageClicked()
    {
        Application.LoadLevel("Garage");
        ResetGUI();
	}
    public void onMainMenuClicked()
    {
        Application.LoadLevel("MainMenu");
        ResetGUI();
    }

    /// <summary>
    /// Static fields in the other scripts outlive the scene load, so the race counters and player
    /// flags are cleared here by hand.
    /// </summary>
    void ResetGUI()
    {
        GameControl.visibleSpeed = 1;
        Obstacle_Control.overtakeCount = 0;
        Obstacle_Control.highSpeedOvertakeCount = 0;
        LevelTextScript.scoreText=0;
        CarAccelScript.collisionOccure = false;
        CarAccelScript.GOPanelIsActive = false;
        CarAccelScript.freezePlayer = false;
        // Released so the old race's GameControl does not write its score back before the load.
        SBHScript.speedButtonPressed = false;
        // Time.timeScale is global and carries over into the next scene, so it is restored to
        // normal speed here.
        Time.timeScale = 1;
        GOPanel.SetActive(false);
    }
}
