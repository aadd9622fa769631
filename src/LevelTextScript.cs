/*
 * Writes the race HUD every frame from static fields set elsewhere: speed, score and distance,
 * plus cash read straight from the saved CashCount. Start finds the four text objects by name, so
 * they must be active when it runs.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelTextScript : MonoBehaviour 
{
	Text text1;
	Text text2;
	Text text3;
	Text text4;
	static public string _cashCount = "0";
	static public double speedText;
	static public double scoreText;
	static public double distanceText;

	void Start()
	{
		GameObject gameObject1 = GameObject.Find("SpeedText");
		GameObject gameObject2 = GameObject.Find("ScoreText");
		GameObject gameObject3 = GameObject.Find("DistanceText");
		GameObject gameObject4 = GameObject.Find("CashText2");

		text1 = gameObject1.GetComponent<Text>();
		text2 = gameObject2.GetComponent<Text>();
		text3 = gameObject3.GetComponent<Text>();
		text4 = gameObject4.GetComponent<Text>();
	}

	void Update()
	{
		text1.text = "SPEED : "+ speedText+" KMH";
		text2.text = "SCORE : "+scoreText;
		text3.text = "DISTANCE : "+distanceText+" KM";
		text4.text = "CASH : "+PlayerPrefs.GetInt ("CashCount");
	}

}
