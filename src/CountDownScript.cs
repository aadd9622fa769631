/*
 * Runs the starting 3, 2, 1, GO! countdown while the car and obstacles wait. Start hides the speed
 * and brake buttons and disables CarAccelScript and ObstaclePoolingScript on the player car. The
 * coroutine reveals the buttons when done, and Update then enables steering and, once the speed
 * button is pressed, the obstacle pooling script.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class CountDownScript: MonoBehaviour {
	
	private bool showCountdown = false;
	private Text text1;
	public GameObject countDownText, countDownPanel, playerCar;
	private string countdown = string.Empty;
	private CarAccelScript carScript;
	private ObstaclePoolingScript obsScript;
	private int i = 0;
	public GameObject speedButton, breakButton;
	
	void Start () {
		speedButton.SetActive(false);
		breakButton.SetActive(false);
		obsScript = playerCar.GetComponent<ObstaclePoolingScript>();
		carScript = playerCar.GetComponent<CarAccelScript>();
		obsScript.enabled = false;
		carScript.enabled = false;
		text1 = countDownText.GetComponent<Text>();
		StartCoroutine("getReady1");
	}
	
	void Update () {
		if(showCountdown){
			text1.text = countdown;
			countDownPanel.SetActive(true);
		}else{
			text1.text = string.Empty;
			countDownPanel.SetActive(false);
			carScript.enabled = true;
			if(SBHScript.speedButtonPressed){
				obsScript.enabled = true;
			}
		}
	}
	
	/// <summary>
	/// Each step lasts 50 frames, so the countdown takes about 200 frames whatever the frame rate.
	/// </summary>
	public IEnumerator getReady1(){
		showCountdown = true;
		countdown = "3";    
		for(i = 0; i < 50; ++i){    
			yield return 0;    
		}    
		countdown = "2";    
		for(i = 0; i < 50; ++i){    
			yield return 0;    
		}    
		countdown = "1";    
		for(i = 0; i < 50; ++i){    
			yield return 0;    
		}    
		countdown = "GO!";    
		for(i = 0; i < 50; ++i){    
			yield return 0;    
		}    
		speedButton.SetActive(true);
		breakButton.SetActive(true);
		showCountdown = false;
		countdown = string.Empty;
		
	}
	
	
}
