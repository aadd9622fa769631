/*
 * Activates the scenery for the location picked in GameModeScript, and handles the background
 * music and the Escape key.
 */
using UnityEngine;

public class EnvironmentControlScript: MonoBehaviour {
	public GameObject suburbEnvironment, desertEnvironment, snowyEnvironment, nightEnvironment;
	public AudioSource bgSource;
	public GameObject hlRight, hlLeft;
	public GameObject quitPanel;
	private int selectedGameMode = 1;
	private int count = 0;

	
	void Start () {
		selectedGameMode = GameModeScript.selectedLocationNo;

		// Locations 1 to 4 map to suburb, desert, snowy and night; night also turns on both
		// headlights, and any other number leaves the scene as it is.
		if(selectedGameMode == 1) {
			suburbEnvironment.SetActive(true);
			desertEnvironment.SetActive(false);
			snowyEnvironment.SetActive(false);
			nightEnvironment.SetActive(false);
		}else if (selectedGameMode == 2) {
			suburbEnvironment.SetActive(false);
			desertEnvironment.SetActive(true);
			snowyEnvironment.SetActive(false);
			nightEnvironment.SetActive(false);
		}else if (selectedGameMode == 3) {
			suburbEnvironment.SetActive(false);
			desertEnvironment.SetActive(false);
			snowyEnvironment.SetActive(true);
			nightEnvironment.SetActive(false);
		}else if (selectedGameMode == 4) {
			hlRight.SetActive(true);
			hlLeft.SetActive(true);
			suburbEnvironment.SetActive(false);
			desertEnvironment.SetActive(false);
			snowyEnvironment.SetActive(false);
			nightEnvironment.SetActive(true);
		}
	}
	
	void Update () {
		// A MusicOn of 1 stops the music; otherwise count lets Play run only on the first such
		// frame, so the clip is not restarted every frame.
		if(PlayerPrefs.GetInt("MusicOn") == 1){
			bgSource.Stop();
		}else{
			if(count == 0){
				print("UPDATE === "+bgSource.audio.clip.name);
				bgSource.Play();
			}
			count++;
		}
		// Escape pauses all audio and time and shows the quit panel.
		if(Input.GetKeyDown(KeyCode.Escape)){
			AudioListener.pause = true;
			Time.timeScale = 0;
			quitPanel.SetActive(true);
		}
	}
}
