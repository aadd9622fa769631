using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// Runs the start countdown once and hides the speed and brake buttons until it ends.
/// </summary>
public class PauseCountDownScript : MonoBehaviour 
{
	Text text1; //Text containing countdown
	public GameObject countDownText; //Text where countdown is displayed
	public GameObject countDownPanel; //Panel containing the countdown
	string countdown = String.Empty; //String used to display value/text in countdown text
	public static bool showCountdown = false; 
	int i; //integer for wait time
	/// <summary>
	/// Static, so it stays non-zero across scene loads in the same run and the countdown does not
	/// replay unless something resets it.
	/// </summary>
	public static int count; //To make the countdown start first time
	public GameObject speedButton; //Speed button
	public GameObject breakButton; //Break button

	void Start () 
	{
		countDownPanel.SetActive(true); //Make countdown panel active at the start of the game
		text1 =countDownText.GetComponent<Text>(); //Get the text in countdown text
	}

	void Update () 
	{
		//Start coroutine if it is the first time game is taking off
		if(count == 0)
		{
			// The string form of StartCoroutine lets StopCoroutine stop it by that name.
			StartCoroutine("getReady");
			count++;
		}

		if(showCountdown)
		{
			text1.text=countdown; //Start counting
		}
		else
		{
			text1.text = string.Empty; //Empty the text
		}
	}

	IEnumerator getReady()
	{
		//Set the buttons as inactive
		speedButton.SetActive(false);
		breakButton.SetActive(false);
		//Countdown starts
		showCountdown = true;
		countdown = "3"; //First value to be displayed
		// Waits are counted in frames, so each step lasts 50 frames, about 0.83 seconds at 60 fps,
		// and runs longer at lower frame rates.
		for(i=0;i<50;i++) //Wait time
		{
			yield return 0;
		}
		countdown = "2";
		for(i=0;i<50;i++) //Wait time
		{
			yield return 0;
		}
		countdown = "1";
		for(i=0;i<50;i++) //Wait time
		{
			yield return 0;
		}
		countdown = "GO!";
		for(i=0;i<50;i++) //Wait time
		{
			yield return 0;
		}
		//Countdown over, game starts
		//Set the buttons as active
		speedButton.SetActive(true);
		breakButton.SetActive(true);
		//Countdown ends
		showCountdown = false;
		countdown = String.Empty; //Empty the countdown string
		//Make the countdown panel inavtive
		countDownPanel.SetActive(false);
		// Sets timeScale to 1 only after the countdown ends; yield return 0 keeps ticking even
		// when timeScale is 0.
		Time.timeScale = 1;
	}
}
