using UnityEngine;
using UnityEngine.UI;

public class HomePressScript : MonoBehaviour 
{

	bool paused = false;
	public GameObject pausePanel;
	public GameObject confirmQuitPanel;
	public GameObject gameOverPanel;
	public GameObject offerV4VCPanel;

	// Use this for initialization
	void Start () 
	{
		
	}

	/// <summary>
	/// When the app is suspended, the race freezes behind the pause panel, unless the V4VC ad flow
	/// is running or an end, quit or offer panel is already showing. Resuming leaves it as it is.
	/// </summary>
	void OnApplicationPause(bool pauseStatus)
	{
		if (pauseStatus && !PlayUnityAdsScript.playV4VCPressed) 
		{
			if (gameOverPanel.activeInHierarchy) 
			{
				gameOverPanel.SetActive (true);
			} 
			else if (confirmQuitPanel.activeInHierarchy) 
			{
				confirmQuitPanel.SetActive (true);
			} 
			else if (offerV4VCPanel.activeInHierarchy) 
			{
				offerV4VCPanel.SetActive (true);
			} 
			else 
			{
				// The shown speed is kept before time stops, so it can be used when play resumes.
				paused = pauseStatus;
				ShowHideScript.speedOnPause = GameControl.visibleSpeed;
				pausePanel.SetActive (true);
				// A timeScale of zero stops all scaled time until something sets it back.
				Time.timeScale = 0.0f;
			}
		}
	}
}
