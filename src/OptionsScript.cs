using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the saved music and sound settings on their buttons when the scene loads.
/// </summary>
public class OptionsScript : MonoBehaviour 
{
	public Button music; //Music button
	public Button sound; //Sound button
	public Sprite on; //Sprite of on button
	public Sprite off; //Sprite of off button

	void Start () 
	{
		//Set sprite on music button
		if(PlayerPrefs.GetInt("MusicOn") == 1)
		{
			// overrideSprite replaces the shown image and leaves the button's own sprite
			// unchanged.
			music.image.overrideSprite = off;
		}
		else if(PlayerPrefs.GetInt("MusicOn") == 0)
		{
			music.image.overrideSprite = on;
		}
		//Set sprite on sound button
		if(PlayerPrefs.GetInt("SoundOn") == 1)
		{
			sound.image.overrideSprite = off;
		}
		else if(PlayerPrefs.GetInt("SoundOn") == 0)
		{
			sound.image.overrideSprite = on;
		}
	}

	void Update () 
	{
		
	}
}
