/*
 * Shows the stored cash total in the CashCountText label, rereading it from PlayerPrefs each frame
 * so a change made by UpdateCash appears at once.
 */
using UnityEngine;
using UnityEngine.UI;

public class CashScript: MonoBehaviour {
	
	private Text text1;
	private int count;
	private int cashFromPrefs;
	
	void Start () {
		int cash = PlayerPrefs.GetInt("CashCount");
		GameObject cashCountTextGO = GameObject.Find("CashCountText");
		if(cashCountTextGO != null){
			text1 = cashCountTextGO.GetComponent<Text>();
			text1.text = "Cash: " + cash.ToString();
		}

	}
	
	void Update () {
		if(Time.timeScale == 0 && count == 0){
			count = 1;
		}
		int cash = PlayerPrefs.GetInt("CashCount");
		if(text1 != null)
			text1.text = "Cash: " + cash.ToString();
	}

	/// <summary>
	/// Adds this run's earnings to the stored total: score plus 10 per overtake and 20 per
	/// high-speed overtake, so a score of 50 with 3 and 2 overtakes adds 120. Both amounts are also
	/// handed to GameOverScript.
	/// </summary>
	public void UpdateCash(){
		int newCash = (int)GameOverScript.scoreText + (GameOverScript.overtakeCount*10) + (GameOverScript.highSpeedOvertakeCount*20);
		int prevCash = PlayerPrefs.GetInt("CashCount");
		int totalCash = prevCash + newCash;
		PlayerPrefs.SetInt("CashCount", totalCash);
		PlayerPrefs.Save();
		GameOverScript.cashText = newCash;
		GameOverScript.totalCash = totalCash;
    }
}
