/*
 * Drives the player car for one run: it shows the car model and colour picked in the garage,
 * steers the car sideways from the device's tilt within fixed lane bounds, and handles hits on
 * tagged obstacles. A hit without the brake freezes the player and stops time. It then either ends
 * the game at once when offline, or starts a 200-frame countdown during which a rewarded video can
 * be taken. A hit while braking instead flashes the obstacle and moves it back up the road. State
 * is shared with other scripts through static flags, and through the flags of PlayUnityAdsScript,
 * which Update polls each frame to resume or end the run.
 */
using UnityEngine;
using System.Collections;
using System;
using UnityEngine.UI;

/// <summary>
/// Ensures an AdMobPlugin sits on the same object, so Awake's GetComponent finds one.
/// </summary>
[RequireComponent(typeof (AdMobPlugin))]
public class CarAccelScript: MonoBehaviour {

	private const string AD_UNIT_ID = "YOUR_AD_UNIT_ID";
	private const string INTERSTITIAL_ID = "YOUR_INTERSTITIAL_ID";	//Replace with your own interstitial unit id

	public GameObject car1, car2, car3, car4, car5;
	private float speed = 20.0f;
	private float filter = 5.0f;
	/// <summary>
	/// Set when a crash stops the run and cleared when play resumes after a video; static so other
	/// scripts can read it.
	/// </summary>
	public static bool collisionOccure = false;

	private Vector3 accel;
	private string hitobject;
	public AudioClip skiddingClip, obstCollisionClip, wallCollisionClip;
	private AudioSource skidSource;
	/// <summary>
	/// count limits the wall sound to one play per contact with a lane edge; count1 makes the skid
	/// sound restart once after time resumes.
	/// </summary>
	private int count, count1;

	/// <summary>
	/// Lane bounds: the car's x position is clamped into [-4.40, 4.40] each frame, and reaching
	/// either value plays the wall sound.
	/// </summary>
	private float maxX = 4.40f;
	private float minX = -4.40f;
	public GameObject GOPanel, Offerv4vcPanel;
	public GameObject countDownText;
	private string countdown = string.Empty;
	public Texture c1_r_texture, c2_r_texture, c3_r_texture, c4_r_texture;
	public Texture c1_y_texture, c2_y_texture, c3_y_texture, c4_y_texture;
	public Texture c1_g_texture, c2_g_texture, c3_g_texture, c4_g_texture;
	public Texture c1_b_texture, c2_b_texture, c3_b_texture, c4_b_texture;
	public Texture c1_p_texture, c2_p_texture, c3_p_texture, c4_p_texture;
	public Texture c1_blk_texture, c2_blk_texture, c3_blk_texture, c4_blk_texture;
	private int selectedCarColorNo = 1;
	private AdMobPlugin admob;

	public GameObject explosionSpriteGO;

	/// <summary>
	/// The obstacle hit in the last unbraked crash, kept so ReplaceObst can move it back up the
	/// road when play resumes.
	/// </summary>
	public static GameObject collidedObst;
	/// <summary>
	/// The obstacle hit while braking, which FlashObstacle blinks and RepositionGO moves back.
	/// </summary>
	private GameObject collidedObstacle_withBreak;

	private string androidId = "YOUR_ANDROID_GAME_ID";
	private string iOSId = "YOUR_IOS_GAME_ID";

	private Vector3 pos1, pos2, pos3, pos4;
	private float timer = 0;
	private bool showCountdown = false;
	private Text text1;
	/// <summary>
	/// While true, Update skips steering; a crash sets it and a resume clears it.
	/// </summary>
	public static bool freezePlayer = false;
	/// <summary>
	/// Loop counter shared by the frame-counting loops in getReady.
	/// </summary>
	private int i = 0;
	public GameObject countDownPanel;
	public GameObject countDownOnStart;
	public GameObject pausePanel;
	public GameObject speedInfoImage;
	public GameObject breakInfoImage;

	/// <summary>
	/// Raised by GameOverCode so other scripts can tell the game-over panel is up.
	/// </summary>
	public static bool GOPanelIsActive = false;
	private bool paused = false;

	private ObstaclePoolingScript obsScript;
	private CarAccelScript carScript;
	
	void Awake(){
		admob = GetComponent<AdMobPlugin>();
		admob.CreateBanner(AD_UNIT_ID, AdMobPlugin.AdSize.Banner, true, INTERSTITIAL_ID, false);
		// Requested here, before any crash, so one has already been asked for when GameOverCode
		// calls ShowAds.
		admob.RequestInterstitial();
	}

	void Start () {
		UnityEngine.Advertisements.Advertisement.Initialize(androidId, false);
		PlayUnityAdsScript.playV4VCPressed = false;
		PlayUnityAdsScript.resumeGame = false;
		obsScript = GetComponent<ObstaclePoolingScript>();
		// carScript refers to this same component; OnApplicationPause re-enables it.
		carScript = GetComponent<CarAccelScript>();
		text1 = countDownText.GetComponent<Text>();
		accel = Input.acceleration;
		selectedCarColorNo = GarageScript.selectedCarColorNo;
		// A stored SoundOn of 0 enables sound throughout this script.
		if (PlayerPrefs.GetInt("SoundOn") == 0){
			skidSource = SetUpEngineAudioSource(skiddingClip);
		    skidSource.Play();
		}

		// The tens digit picks the model and the units digit the texture: 1 r, 2 y, 3 g, 4 b, 5
		// blk, 6 p. For example 23 activates car2 with c2_g_texture. 99 shows car5 with its own
		// material, and any other value leaves the cars as they are in the scene.
		if(selectedCarColorNo == 11 || selectedCarColorNo == 12 || selectedCarColorNo == 13 || selectedCarColorNo == 14 || selectedCarColorNo == 15 || selectedCarColorNo == 16){
			car1.SetActive(true);
			car2.SetActive(false);
			car3.SetActive(false);
			car4.SetActive(false);
			car5.SetActive(false);
			if(selectedCarColorNo == 11){
				car1.GetComponent<Renderer>().material.mainTexture = c1_r_texture;
			} else if(selectedCarColorNo == 12){
				car1.GetComponent<Renderer>().material.mainTexture = c1_y_texture;
			} else if(selectedCarColorNo == 13){
				car1.GetComponent<Renderer>().material.mainTexture = c1_g_texture;
			} else if(selectedCarColorNo == 14){
				car1.GetComponent<Renderer>().material.mainTexture = c1_b_texture;
			} else if(selectedCarColorNo == 15){
				car1.GetComponent<Renderer>().material.mainTexture = c1_blk_texture;
			} else if(selectedCarColorNo == 16){
				car1.GetComponent<Renderer>().material.mainTexture = c1_p_texture;
			}
		} else if(selectedCarColorNo == 21 || selectedCarColorNo == 22 || selectedCarColorNo == 23 || selectedCarColorNo == 24 || selectedCarColorNo == 25 || selectedCarColorNo == 26){
			car1.SetActive(false);
			car2.SetActive(true);
			car3.SetActive(false);
			car4.SetActive(false);
			car5.SetActive(false);
			if(selectedCarColorNo == 21){
				car2.GetComponent<Renderer>().material.mainTexture = c2_r_texture;
			} else if(selectedCarColorNo == 22){
				car2.GetComponent<Renderer>().material.mainTexture = c2_y_texture;
			} else if(selectedCarColorNo == 23){
				car2.GetComponent<Renderer>().material.mainTexture = c2_g_texture;
			} else if(selectedCarColorNo == 24){
				car2.GetComponent<Renderer>().material.mainTexture = c2_b_texture;
			} else if(selectedCarColorNo == 25){
				car2.GetComponent<Renderer>().material.mainTexture = c2_blk_texture;
			} else if(selectedCarColorNo == 26){
				car2.GetComponent<Renderer>().material.mainTexture = c2_p_texture;
			}
		} else if(selectedCarColorNo == 31 || selectedCarColorNo == 32 || selectedCarColorNo == 33 || selectedCarColorNo == 34 || selectedCarColorNo == 35 || selectedCarColorNo == 36){
			car1.SetActive(false);
			car2.SetActive(false);
			car3.SetActive(true);
			car4.SetActive(false);
			car5.SetActive(false);
			if(selectedCarColorNo == 31){
				car3.GetComponent<Renderer>().material.mainTexture = c3_r_texture;
			} else if(selectedCarColorNo == 32){
				car3.GetComponent<Renderer>().material.mainTexture = c3_y_texture;
			} else if(selectedCarColorNo == 33){
				car3.GetComponent<Renderer>().material.mainTexture = c3_g_texture;
			} else if(selectedCarColorNo == 34){
				car3.GetComponent<Renderer>().material.mainTexture = c3_b_texture;
			} else if(selectedCarColorNo == 35){
				car3.GetComponent<Renderer>().material.mainTexture = c3_blk_texture;
			} else if(selectedCarColorNo == 36){
				car3.GetComponent<Renderer>().material.mainTexture = c3_p_texture;
			}
		} else if(selectedCarColorNo == 41 || selectedCarColorNo == 42 || selectedCarColorNo == 43 || selectedCarColorNo == 44 || selectedCarColorNo == 45 || selectedCarColorNo == 46){
			car1.SetActive(false);
			car2.SetActive(false);
			car3.SetActive(false);
			car4.SetActive(true);
			car5.SetActive(false);
			if(selectedCarColorNo == 41){
				car4.GetComponent<Renderer>().material.mainTexture = c4_r_texture;
			} else if(selectedCarColorNo == 42){
				car4.GetComponent<Renderer>().material.mainTexture = c4_y_texture;
			} else if(selectedCarColorNo == 43){
				car4.GetComponent<Renderer>().material.mainTexture = c4_g_texture;
			} else if(selectedCarColorNo == 44){
				car4.GetComponent<Renderer>().material.mainTexture = c4_b_texture;
			} else if(selectedCarColorNo == 45){
				car4.GetComponent<Renderer>().material.mainTexture = c4_blk_texture;
			} else if(selectedCarColorNo == 46){
				car4.GetComponent<Renderer>().material.mainTexture = c4_p_texture;
			}
		} else if(selectedCarColorNo == 99){
			car1.SetActive(false);
			car2.SetActive(false);
			car3.SetActive(false);
			car4.SetActive(false);
			car5.SetActive(true);
		}

	}

	/// <summary>
	/// Adds a new AudioSource to this object on each call, looping at volume 0.2, the floor that
	/// Update's volume ramp returns to; priority 0 is Unity's highest.
	/// </summary>
	AudioSource SetUpEngineAudioSource (AudioClip clip) {
		AudioSource source = gameObject.AddComponent<AudioSource>();     
		source.clip = clip; 
		source.volume = 0.2f;   
		source.loop = true;     
		source.minDistance = 20; 
		source.priority = 0;  
		return source;   
	}

	/// <summary>
	/// Counts 3, 2, 1, 0 for 50 frames each, about 200 frames in all; yield return 0 resumes on the
	/// next frame even with Time.timeScale at 0, which the crash has just set. If Update has not
	/// stopped it by then, the run ends through GameOverCode.
	/// </summary>
	IEnumerator getReady(){
		showCountdown = true;
		countdown = "3";    
		for(i = 0; i < 50; ++i){    
			yield return 0;    
		}    
		countdown = "2";    
		for(i = 0; i < 50; ++i){    
			yield return 0;    
		}    
		countdown = "1";    
		for(i = 0; i < 50; ++i){    
			yield return 0;    
		}    
		countdown = "0";    
		for(i = 0; i < 50; ++i){    
			yield return 0;    
		}    

		showCountdown = false;
		countdown = string.Empty;
		GameOverCode();
	}

	void DisableInfo(){
		breakInfoImage.SetActive(false);
	}

	/// <summary>
	/// Shows the brake hint once per install: the PlayerPrefs flag is set before the six-second
	/// DisableInfo call hides the image again.
	/// </summary>
	void ShowInfo(){
		if(PlayerPrefs.GetInt("FirstTimeAfterInstallation") == 0){
			breakInfoImage.SetActive(true);
			PlayerPrefs.SetInt("FirstTimeAfterInstallation", 1);
			Invoke("DisableInfo", 6.0f);
		}
	}

	void Update () {

		// Scheduled on every frame; the flag set in ShowInfo keeps later calls from showing the
		// hint again.
		Invoke("ShowInfo", 5.0f);
		// While the crash countdown runs, the video offer panel and its number are shown;
		// otherwise the text goes back to 3 and the panel is hidden.
		if(showCountdown){
			Offerv4vcPanel.SetActive(true);
			text1.text = countdown;
		}else{
			text1.text = "3";
			Offerv4vcPanel.SetActive(false);
		}
		// Taking the video offer stops the crash countdown by name, which matches because it was
		// started with StartCoroutine("getReady"), so GameOverCode is not reached.
		if(PlayUnityAdsScript.playV4VCPressed){
			showCountdown = false;
			countdown = string.Empty;
			text1.text = string.Empty;
			Offerv4vcPanel.SetActive(false);
			StopCoroutine("getReady");
		}
		// Once the video is no longer showing, clear the crash and pause state held here and in
		// other scripts, clear both ad flags so this block runs once, and put the crashed obstacle
		// back with ReplaceObst.
		if(PlayUnityAdsScript.resumeGame && !UnityEngine.Advertisements.Advertisement.isShowing){
			PauseCountDownScript.count = 0;
			PauseCountDownScript.showCountdown = false;
			pausePanel.SetActive(false);
			countDownPanel.SetActive(true);
			GameOverScript.count = 0;
			collisionOccure = false;
			Offerv4vcPanel.SetActive(false);
			freezePlayer = false;
			PlayUnityAdsScript.playV4VCPressed = false;
			PlayUnityAdsScript.resumeGame = false;
			ReplaceObst();
		}

		// No video was available, so end the run and clear the flag so this happens once.
		if(PlayUnityAdsScript.v4VCNotReady){
			GameOverCode();
			PlayUnityAdsScript.v4VCNotReady = false;
		}

		if(PlayerPrefs.GetInt("SoundOn") == 0){
			if(skidSource == null){
				skidSource = SetUpEngineAudioSource(skiddingClip);
		    	skidSource.Play();
			}
			if(SBHScript.speedButtonPressed){
				// Holding the speed button raises the skid volume by 0.01 per frame up to 1;
				// releasing it lowers it back toward 0.2, so the full climb takes 80 frames.
				if(skidSource.volume < 1){
					skidSource.volume = skidSource.volume + 0.01f;
				}
			}else{
				if(skidSource.volume > 0.2){
					skidSource.volume = skidSource.volume - 0.01f;
				}
			}
			// Stopped while time is frozen; count1 then lets Play run once when time restarts
			// instead of every frame.
			if(Time.timeScale == 0){
				skidSource.Stop();
				count1 = 0;
			}else{
				if(count1 == 0){
					skidSource.Play();
					count1++;
				}
			}
		}

		if(!freezePlayer){
			accel = Vector3.Lerp(transform.position, Input.acceleration, filter * Time.deltaTime);
		    Vector3 tilt = new Vector3(accel.x, 0, 0);
			// Only the device's x acceleration steers, with y and z left at zero; a reading larger
			// than 1 is normalized down to length 1.
			tilt.x = Input.acceleration.x;
		    if (tilt.sqrMagnitude > 1)
		        tilt.Normalize();
		      
		    // Scaling by frame time and speed gives at most 20 units per second; a tilt of 0.5 at
		    // 60 frames per second moves 0.5 / 60 * 20, about 0.17 units per frame.
		    tilt *= Time.deltaTime;
		    transform.Translate(tilt * speed);

		  	var pos = transform.position;
			pos.x = Mathf.Clamp(pos.x, minX, maxX);
			transform.position = pos;

			// Rounded to two places so it can be compared exactly with the bounds; count keeps the
			// wall clip to one play while the car stays at an edge and resets once it leaves.
			float xvalue = (float)(Math.Round(transform.position.x, 2));
			if(PlayerPrefs.GetInt("SoundOn") == 0){
				if(xvalue == maxX || xvalue == minX){
					if(count == 0){
						audio.PlayOneShot(wallCollisionClip,1);
						count++;
					}
				}else{
					count = 0;
				}
			}
		}
	}

	/// <summary>
	/// Re-enables obstacle pooling and this script if the start countdown still has them disabled,
	/// and hides the start countdown object.
	/// </summary>
	void OnApplicationPause(bool pauseStatus){
		if(obsScript.enabled == false){
			obsScript.enabled = true;
			carScript.enabled = true;
		}
		StopCoroutine("getReady1");
		countDownOnStart.SetActive(false);
	}

    void  OnCollisionEnter (Collision collision) {

    	hitobject = collision.gameObject.tag;
        // Only obstacles tagged obst1 to obst9 count, and each one hit is frozen in place first.
        if(hitobject == "obst1" || hitobject == "obst2" || hitobject == "obst3" || hitobject == "obst4" || hitobject == "obst5" || hitobject == "obst6" || hitobject == "obst7" || hitobject == "obst8" || hitobject == "obst9")
        {
			collision.gameObject.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
        	if(!SBHScript.breakButtonPressed){
        		collidedObst = collision.gameObject;
	        	freezePlayer = true;
	        	if(skidSource != null){
		        	skidSource.Stop();
		        }
				// The explosion is placed at the first contact point; BroadcastMessage calls
				// Explode on this object and its children, then the sprite object stays hidden
				// until ReplaceObst shows it again.
				ContactPoint contact = collision.contacts[0];
				Vector3 contactLocation = contact.point;
				
				if(explosionSpriteGO != null){
					explosionSpriteGO.transform.position = contactLocation;
					BroadcastMessage("Explode");
					explosionSpriteGO.SetActive(false);
				}

				if(obstCollisionClip != null && PlayerPrefs.GetInt("SoundOn") == 0) 
					audio.PlayOneShot(obstCollisionClip,1);

				collisionOccure = true;
				// Time is stopped for the crash; with no network the run ends at once, otherwise
				// the countdown gives the player time to take a video and resume.
				Time.timeScale = 0;
				if(Application.internetReachability == NetworkReachability.NotReachable){
					GameOverCode();
				}else{
					StartCoroutine("getReady");
				}
        	}else{
        		// With the brake held the player keeps going: the obstacle toggles every 0.1 s and
        		// is moved back after 0.8 s, about eight toggles.
        		freezePlayer = false;
        		collidedObstacle_withBreak = collision.gameObject;
        		InvokeRepeating("FlashObstacle", 0.1f, 0.1f);
        		Invoke("RepositionGO", 0.8f);
        	}
        }
    }

    /// <summary>
    /// Moves the crashed obstacle to z 160 on location 3 and z 145 elsewhere, and swaps its
    /// FreezeAll for frozen x and rotation so it can move along z again; the explosion sprite
    /// returns to the car, ready for the next crash.
    /// </summary>
    void ReplaceObst(){
    	if(collidedObst != null){
			Vector3 pos = collidedObst.transform.position;
			if(GameModeScript.selectedLocationNo == 3){
				pos.z = 160.0f;
			}else{
				pos.z = 145.0f;
			}
			collidedObst.transform.position = pos;
    		collidedObst.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezeRotation;
    	}
		explosionSpriteGO.transform.position = transform.position;
    	explosionSpriteGO.SetActive(true);
    
    }

    /// <summary>
    /// Shows the game-over panel, raises GOPanelIsActive and shows the interstitial.
    /// </summary>
    void GameOverCode(){
		GOPanel.SetActive(true);
		GOPanelIsActive = true;
		ShowAds();
    
    }

    /// <summary>
    /// Called every 0.1 s by InvokeRepeating; each call flips the obstacle's active state.
    /// </summary>
    void FlashObstacle(){
    	if(collidedObstacle_withBreak != null){
    		if(collidedObstacle_withBreak.activeSelf)
    			collidedObstacle_withBreak.SetActive(false);
    		else
    			collidedObstacle_withBreak.SetActive(true);
    	}
    }

    /// <summary>
    /// Leaves the obstacle active, whatever the last toggle did, before moving it back the same way
    /// ReplaceObst does.
    /// </summary>
    void RepositionGO(){
    	// Stops the FlashObstacle repeat only, so a pending DisableInfo still hides the hint.
    	CancelInvoke("FlashObstacle");
    	if(collidedObstacle_withBreak != null){
    		collidedObstacle_withBreak.SetActive(true);
    		Vector3 pos = collidedObstacle_withBreak.transform.position;
    		if(GameModeScript.selectedLocationNo == 3){
    			pos.z = 160.0f;
    		}else{
    			pos.z = 145.0f;
    		}
			collidedObstacle_withBreak.transform.position = pos;
    		collidedObstacle_withBreak.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezeRotation;
    	}
    }

	private void ShowAds(){
		admob.ShowInterstitial();
	}

    private void OnEnable()
	{
		// These handlers only log. They are added again on every enable and never removed; the two
		// named ones below are removed in OnDisable.
		AdMobPlugin.AdClosed += delegate {
			print("AdClosed");
		};
		AdMobPlugin.AdFailedToLoad += delegate {
			print("AdFailedToLoad");
		};
		AdMobPlugin.AdLeftApplication += delegate {
			print("AdLeftApplication");
		};
		AdMobPlugin.AdOpened += delegate {
			print("AdOpened");
		};
		AdMobPlugin.InterstitialClosed += delegate {
			print("InterstitialClosed");
		};
		AdMobPlugin.InterstitialFailedToLoad += delegate {
			print("InterstitialFailedToLoad");
		};
		AdMobPlugin.InterstitialLeftApplication += delegate {
			print("InterstitialLeftApplication");
		};
		AdMobPlugin.InterstitialOpened += delegate {
			print("InterstitialOpened");
		};

		AdMobPlugin.AdLoaded += HandleAdLoaded;
		AdMobPlugin.InterstitialLoaded += HandleInterstitialLoaded;
	}

	private void OnDisable()
	{
		AdMobPlugin.AdLoaded -= HandleAdLoaded;
		AdMobPlugin.InterstitialLoaded -= HandleInterstitialLoaded;
	}

	private void HandleAdLoaded()
	{
	}

	private void HandleInterstitialLoaded()
	{
	}

}
