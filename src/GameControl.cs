/*
 * Simulates the car's speed from the speed, brake and horn buttons, feeds speed, distance and
 * score to LevelTextScript, and scrolls this object's texture. visibleSpeed climbs 0.005 per frame
 * up to 8 while accelerating and sinks toward 1 otherwise.
 */
using UnityEngine;

public class GameControl: MonoBehaviour {
	public static float visibleSpeed = 1.0f;
	public static float offset = 0;
	
	public AudioClip breakClip;
	public AudioClip hornClip;
	
	public static string visibleSurface = string.Empty;
	public GUIStyle style;
	private float grndMaxSpeed = 8.0f;
	private float grndMinSpeed = 1.0f;
	private float grndAcceleration = 0.005f;
	private float grndDecceleration = 0.001f;
	private float brkDecceleration = 0.05f;
	public static double currentSpeed;
	private int score = 0;
	public GameObject cube;
	// Each clip plays once when its button goes down, not again every frame while it is held.
	private bool breakSounded = false, hornSounded = false;
	
	void Start () {
		visibleSurface = gameObject.name;
		// Static fields outlive a scene reload, so the speed button flag is cleared for the new
		// run.
		SBHScript.speedButtonPressed = false;
	}
	
	void Update () {
		if(SBHScript.speedButtonPressed){
			if(visibleSpeed < grndMaxSpeed){
				visibleSpeed = visibleSpeed + grndAcceleration;
			}
			cube.SetActive(false);
		}else{
			if(visibleSpeed > grndMinSpeed){
				visibleSpeed = visibleSpeed - grndDecceleration;
			}
		}
		if(SBHScript.breakButtonPressed){
			// Braking takes 0.05 per frame only while the last displayed speed is above 10, that
			// is while visibleSpeed was at least 1.05.
			if(currentSpeed > 10){
				visibleSpeed = visibleSpeed - brkDecceleration;
			}else{
				visibleSpeed = visibleSpeed;
			}
			if(!breakSounded && breakClip != null && PlayerPrefs.GetInt("SoundOn") == 0) 
				audio.PlayOneShot(breakClip,1);
			breakSounded = true;
			cube.SetActive(true);
		}else{
			breakSounded = false;
			cube.SetActive(false);
		}
		if(SBHScript.hornButtonPressed){
			if(!hornSounded && PlayerPrefs.GetInt("SoundOn") == 0) 
				audio.PlayOneShot(hornClip,1);
			hornSounded = true;
		}else{
			hornSounded = false;
		}
		// Coasting with neither button applies this decrease on top of the one above, 0.002 per
		// frame in all.
		if(!SBHScript.speedButtonPressed && !SBHScript.breakButtonPressed && visibleSpeed > grndMinSpeed){
			visibleSpeed = visibleSpeed - grndDecceleration;
			cube.SetActive(true);
		}
		// Displayed speed is visibleSpeed times 10, rounded, then doubled: 3.46 gives 35 and shows
		// 70.
		currentSpeed = Mathf.Round(visibleSpeed*10);
		LevelTextScript.speedText = currentSpeed*2;
		// Distance grows 0.05 per second since the level loaded, so 100 s shows 5.
		double dist = System.Math.Round((Time.timeSinceLevelLoad * 0.05f),2);
		LevelTextScript.distanceText = dist;

		if(SBHScript.speedButtonPressed && !SBHScript.breakButtonPressed){
			score = score + 1;
			// Score counts frames spent accelerating without braking, shown in whole steps of 15
			// frames: 45 frames show 3.
			LevelTextScript.scoreText = score/15;
		}

		// The texture offset loops over [0, 1) once every 1.5 s on location 2, 2.5 s on location 4
		// and 2.2 s elsewhere, whatever the speed.
		if(GameModeScript.selectedLocationNo == 2){
			float offset1 = Time.timeSinceLevelLoad/1.5f;
			offset1 = offset1 % 1;
			renderer.material.mainTextureOffset = new Vector2(0, offset1);
		}else if(GameModeScript.selectedLocationNo == 4){
			float offset1 = Time.timeSinceLevelLoad/2.5f;
			offset1 = offset1 % 1;
			renderer.material.mainTextureOffset = new Vector2(0, offset1);
		}else {
			float offset1 = Time.timeSinceLevelLoad/2.2f;
			offset1 = offset1 % 1;
			renderer.material.mainTextureOffset = new Vector2(0, offset1);
		}
	}
}
