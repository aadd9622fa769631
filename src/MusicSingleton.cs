using UnityEngine;
using UnityEngine.UI;

public class MusicSingleton : MonoBehaviour {

	/***************************************************************************
	 * ***************************  ATTRIBUTES  *******************************
	 **************************************************************************/

	//Member attributes

	public static MusicSingleton instance;

	/*Public attributes*/
	public AudioClip musicMainMenu;
	public AudioClip musicLevel1;

	/*Private attributes*/
	private int clipStarted;
	private int loadedLevel;

	/***************************************************************************
	 * ******************************  METHODS  *******************************
	 **************************************************************************/

	//Engine methods

	// Use this for initialization
	void Start () {

	}

	//Awake, called before all
	void Awake(){

		//If another instance already exists, discard this one
		if (instance != null && instance != this) {
			// The duplicate comes from a scene that also holds this object; returning keeps it
			// from also being made persistent.
			Destroy(this.gameObject);
			return;

		} else {
			//This is the instance
			instance = this;
		}
		DontDestroyOnLoad (this.gameObject);
	}

	// Update is called once per frame
	void Update () {

		//Sound is off
		if (PlayerPrefs.GetInt ("MusicOn") == 1) {
			audio.Pause();
			// Resetting the flag makes the next unmuted frame pick a clip for the current scene
			// and restart it.
			clipStarted = 0;
			//Sound is on
		} else {

			//First time
			if(clipStarted == 0){
				//If in game, play the level theme
				if(loadedLevel == 3){
					audio.clip = musicLevel1;
					//otherwise, play the main menu theme
				} else {
					audio.clip = musicMainMenu;
				}
				audio.Play ();
				// Nonzero means the clip was started, so later frames leave playback alone.
				clipStarted++;

			} else {

			}
		}

	}

	void OnLevelWasLoaded(int level) {

		loadedLevel = level;
		if (level == 0 || level == 1 || level == 2) {

			if(PlayerPrefs.GetInt ("MusicOn") == 0){

				audio.clip = musicMainMenu;
				if(!audio.isPlaying)
					audio.Play ();

			}
		} else if(level == 3){
			audio.Stop();
		}
	}

	public static MusicSingleton GetInstance(){
		return instance;
	}

}
