using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

/// <summary>
/// Shows rewarded video ads from the offer panel and adds in-game cash once an ad starts.
/// </summary>
public class PlayUnityAdsScript : MonoBehaviour 
{
	public GameObject pausePanel; //Game Objects used to set active and inactive according to conditions
	public GameObject OfferV4VCPanel;
	public GameObject V4VCDonePanel;
	public GameObject V4VCNotReadyPanel;
	public GameObject connectionProblemPanel;
	Text text1, text2;
	public static bool resumeGame;
	public static bool playV4VCPressed;
	public static bool v4VCNotReady;
	string androidId = "YOUR_ANDROID_GAME_ID"; //The unity ads GameId for android
	string iOSId = "YOUR_IOS_GAME_ID"; //The unity ads GameId for iOS

	void Start () 
	{
		//Initialize advertisement
		Advertisement.Initialize (androidId, false);
	}

	void Update () 
	{
		
	}

	//Checking if video is ready to play, if yes then play it
	public void ShowVideoAd()
	{
		if (Application.internetReachability == NetworkReachability.NotReachable) //Free cash or watch a video pressed
		{
			//Show the connectionProblemPanel
			OfferV4VCPanel.SetActive(false);  
			// With no network, the ad is never attempted and the connection panel takes over from
			// the offer panel.
			connectionProblemPanel.SetActive (true); 
		}else{
			playV4VCPressed = true;
			if (Advertisement.isReady())
			{
				if(pausePanel!=null)
				{
					pausePanel.SetActive(false);
				}
				OfferV4VCPanel.SetActive(false);
				V4VCNotReadyPanel.SetActive (false);
				// The reward below is granted right after Show is called, with no check that the
				// video finished or was skipped.
				Advertisement.Show();
				//If level 1 game resumes after video watched, level 1 is not part of game but a introduction, so nothing extra done in that level
				if(Application.loadedLevelName.Equals("Level1"))
				{
					// Level1 only sets a resume flag and grants no cash.
					resumeGame = true;
				}
				else
				{
					//Show the V4VCDone panel showing cash earned after watching video in levels other than level 1
					V4VCDonePanel.SetActive (true);
					//Set the text
					GameObject gameobject1 = GameObject.Find ("TextThanks");
					text1 = gameobject1.GetComponent<Text> ();
					text1.text = "Thanks for watching this video. You earned Rs.500 cash!";
					//Get the existing cash count
					int cash = PlayerPrefs.GetInt ("CashCount");
					//Cumulate 500 into it
					int cashSum = cash + 500;
					//Set cashCount to the new value
					PlayerPrefs.SetInt ("CashCount", cashSum);
					PlayerPrefs.Save ();
				}
			}
			else
			{
				V4VCNotReadyPanel.SetActive (true);
				OfferV4VCPanel.SetActive(false);
				Debug.Log(name + " tried to trigger playing an ad, but the video is not available yet.");
			}
		}
	}

	//pressed no from various panels
	public void NoPressed()
	{
		// Only the first active panel in this order closes, one panel per press.
		if(OfferV4VCPanel.activeInHierarchy)
		{
			//Close OfferV4VCPanel
			OfferV4VCPanel.SetActive(false);
		}
		else if(V4VCDonePanel.activeInHierarchy)
		{
			//Close the thank you panel after the video
			V4VCDonePanel.SetActive(false);
		}else if(V4VCNotReadyPanel.activeInHierarchy)
		{
			//Close the panel--- video not ready pressed
			if(Application.loadedLevelName.Equals("Level1"))
			{
				v4VCNotReady = true;
			}
			V4VCNotReadyPanel.SetActive(false);
			// Unpausing here implies the audio listener was paused before the ad attempt in
			// Level1.
			AudioListener.pause = false; //Harvester sound resumed after video(in level 1) was not ready
		}else if(connectionProblemPanel.activeInHierarchy)
		{
			//Close the panel- connection problem
			connectionProblemPanel.SetActive(false);
		}
	}
	//Offer V4VC panel
	public void FreeCashPressed()
	{
		OfferV4VCPanel.SetActive(true);
	}
}
