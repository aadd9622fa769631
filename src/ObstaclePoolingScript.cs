/*
 * Spawns nine obstacle copies from the assigned prefabs once, when the scene starts, and exposes
 * them through static fields. The first four go to fixed spots and start active, with their
 * positions chosen by the current visible surface; the other five wait inactive at one shared
 * spot. Each copy gets its own tag, obst1 to obst9.
 */
using UnityEngine;

public class ObstaclePoolingScript : MonoBehaviour {

	/*******************************  ATTRIBUTES  *******************************/

	//Public attributes

	public GameObject obstacle1;
	public GameObject obstacle2;
	public GameObject obstacle3;
	public GameObject obstacle4;
	public GameObject obstacle5;
	public GameObject obstacle6;
	public GameObject obstacle7;
	public GameObject obstacle8;
	public GameObject obstacle9;

	//Global attributes
	public static GameObject obstClone1;
	/// <summary>
	/// These fields are static, so only the copies from the instance that most recently ran Start
	/// are held; a second pool would overwrite these references.
	/// </summary>
	public static GameObject obstClone2;
	public static GameObject obstClone3;
	public static GameObject obstClone4;
	public static GameObject obstClone5;
	public static GameObject obstClone6;
	public static GameObject obstClone7;
	public static GameObject obstClone8;
	public static GameObject obstClone9;

	//Private attributes
	private Vector3 pos1;
	private Vector3 pos2;
	private Vector3 pos3;
	private Vector3 pos4;

	/*******************************  METHODS  *******************************/
	
	// Use this for initialization
	void Start () {

		//Custom positions
		Vector3 dummyPos = new Vector3 (0, 0, 45);

		// The string must match exactly. On snow, every active obstacle sits further ahead: the
		// first is at z 90 instead of 50, and the row gaps become 8, 12 and 10 instead of 5, 15
		// and 10.
		if (GameControl.visibleSurface == "SnowSurface") {
			pos1 = new Vector3 (-0.5f, 1, 90);
			pos2 = new Vector3 (3.5f, 1, 98);
			pos3 = new Vector3 (-2.2f, 1, 110);
			pos4 = new Vector3 (1.2f, 1, 120);
		
		} else {
			pos1 = new Vector3 (-0.5f, 1, 50);
			pos2 = new Vector3 (3.5f, 1, 55);
			pos3 = new Vector3 (-2.2f, 1, 70);
			pos4 = new Vector3 (1.2f, 1, 80);
		}

		//Visible objects
		
		obstClone1 = (GameObject)Instantiate (obstacle1, pos1, Quaternion.identity);
		// Unity throws if a tag is not defined in the project's tag settings, so obst1 to obst9
		// must exist there.
		obstClone1.tag = "obst1";
		obstClone1.SetActive (true);
		
		obstClone2 = (GameObject)Instantiate (obstacle2, pos2, Quaternion.identity);
		obstClone2.tag = "obst2";
		obstClone2.SetActive (true);

		obstClone3 = (GameObject)Instantiate (obstacle3, pos3, Quaternion.identity);
		obstClone3.tag = "obst3";
		obstClone3.SetActive (true);

		obstClone4 = (GameObject)Instantiate (obstacle4, pos4, Quaternion.identity);
		obstClone4.tag = "obst4";
		obstClone4.SetActive (true);

		//Invisible objects
		obstClone5 = (GameObject)Instantiate (obstacle5, dummyPos, Quaternion.identity);
		// All five spares share dummyPos (0, 0, 45). Being inactive, they neither show nor collide
		// there until they are activated.
		obstClone5.tag = "obst5";
		obstClone5.SetActive (false);
		
		obstClone6 = (GameObject)Instantiate (obstacle6, dummyPos, Quaternion.identity);
		obstClone6.tag = "obst6";
		obstClone6.SetActive (false);
		
		obstClone7 = (GameObject)Instantiate (obstacle7, dummyPos, Quaternion.identity);
		obstClone7.tag = "obst7";
		obstClone7.SetActive (false);
		
		obstClone8 = (GameObject)Instantiate (obstacle8, dummyPos, Quaternion.identity);
		obstClone8.tag = "obst8";
		obstClone8.SetActive (false);
		
		obstClone9 = (GameObject)Instantiate (obstacle9, dummyPos, Quaternion.identity);
		obstClone9.tag = "obst9";
		obstClone9.SetActive (false);
	}
}
