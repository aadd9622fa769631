/*
 * Shows the three static car stats in the Speed, Handeling and Breaking text objects; GarageScript
 * writes the statics when the shown car changes, and Update rewrites the labels every frame.
 */
using UnityEngine;
using UnityEngine.UI;


public class GarageTextScript : MonoBehaviour 
{

	static public int speed = 10;
	static public int handeling = 15;
	static public int breaking = 15;
	Text text1;
	Text text2;
	Text text3;

	void Start()
	{
		GameObject gameObject1 = GameObject.Find("Speed");
		GameObject gameObject2 = GameObject.Find("Handeling");
		GameObject gameObject3 = GameObject.Find("Breaking");

		text1 = gameObject1.GetComponent<Text>();
		text2 = gameObject2.GetComponent<Text>();
		text3 = gameObject3.GetComponent<Text>();
	}

	void Update()
	{
		text1.text = "Speed : "+speed;
		text2.text = "Handeling : "+handeling;
		text3.text = "Breaking : "+breaking;
	}
}
