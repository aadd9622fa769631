/*
 * Runs a garage screen: a turning platform shows one of five cars, Next and Previous step between
 * them, and colour buttons retexture the shown car and set the static selectedCarColorNo that
 * OnPlayClick carries into GameMode. Red, yellow and green apply at once; blue, black and purple
 * need a saved slot or a 3000-cash purchase through purchasePanel, with purchasePanel2 and
 * buyCashPanel when cash is short. Cash (CashCount) and the 12-slot ownership array are read from
 * player prefs every frame in Update. Each car change also writes GarageTextScript's static stats
 * and the three lock icons.
 */
using UnityEngine;
using UnityEngine.UI;


public class GarageScript : MonoBehaviour 
{
	public GameObject platformCylinder;
	Transform parentTransform;
	/// <summary>
	/// Next and Previous leave exactly one of car1 to car5 active; the colour handlers find the
	/// shown car by testing car1 to car4 in that order with activeInHierarchy.
	/// </summary>
	public GameObject car1;
	public GameObject car2;
	public GameObject car3;
	public GameObject car4;
	public GameObject car5;
	Button b1;
	Button b2;
	Button b3;
	Button b4;
	/// <summary>
	/// Texture fields are named by car number (c1 to c4) and colour letter, and each colour handler
	/// picks the one for the active car; car5 has no textures here.
	/// </summary>
	public Texture c1_r_texture;
	public Texture c2_r_texture;
	public Texture c3_r_texture;
	public Texture c4_r_texture;

	public Texture c1_y_texture;
	public Texture c2_y_texture;
	public Texture c3_y_texture;
	public Texture c4_y_texture;

	public Texture c1_g_texture;
	public Texture c2_g_texture;
	public Texture c3_g_texture;
	public Texture c4_g_texture;

	public Texture c1_b_texture;
	public Texture c2_b_texture;
	public Texture c3_b_texture;
	public Texture c4_b_texture;

	public Texture c1_p_texture;
	public Texture c2_p_texture;
	public Texture c3_p_texture;
	public Texture c4_p_texture;

	public Texture c1_blk_texture;
	public Texture c2_blk_texture;
	public Texture c3_blk_texture;
	public Texture c4_blk_texture;

	/// <summary>
	/// Number of the shown car, 1 to 5, starting at 1 unless set in the Inspector; Next and
	/// Previous move it by one and stop at the ends.
	/// </summary>
	public int selectedCarNo = 1;
	/// <summary>
	/// Colour handlers set this to car number times ten plus the button (1 red, 2 yellow, 3 green,
	/// 4 blue, 5 black, 6 purple), e.g. black on car 2 gives 25; Next and Previous set a fixed code
	/// per car instead, and car 5 gets 99.
	/// </summary>
	public static int selectedCarColorNo;
	public GameObject buyCashPanel;
	public GameObject colorPanel;
	public GameObject blueLockButton;
	public GameObject blackLockButton;
	public GameObject purpleLockButton;
	public GameObject purchasePanel;
	public GameObject purchasePanel2;
	/// <summary>
	/// Code of the paid colour waiting to be bought; set by the blue, black and purple handlers
	/// when the slot is not owned, and read by PurchaseCarColor.
	/// </summary>
	public static int pendingCarColorNo =1;
	/// <summary>
	/// Refreshed from CashCount in every Update, so it stays 0 until the first Update runs.
	/// </summary>
	int cashFromPrefs;
	/// <summary>
	/// Reused for whichever purchase panel text object was found last.
	/// </summary>
	Text purchasePanelText;
	/// <summary>
	/// Images of the three lock buttons; an enabled image marks that colour as not owned for the
	/// shown car.
	/// </summary>
	Image buLock;
	Image blkLock;
	Image pLock;
	/// <summary>
	/// Their Image tints mark the ends of the car list: red on Next at car 5, red on Previous at
	/// car 1.
	/// </summary>
	public Button nextButton;
	public Button previousButton;
	/// <summary>
	/// Slot layout: indices 0 to 3 hold blue for cars 1 to 4, 4 to 7 black, 8 to 11 purple. A slot
	/// counts as owned only when it equals that colour's code, so an array of zeros owns nothing;
	/// e.g. black on car 3 is owned when slot 6 holds 35.
	/// </summary>
	int[] purchasedCarColorArray;

	void Start ()
	{
		// Loads ownership and starts the selection at car 1 in red, code 11.
		purchasedCarColorArray= PlayerPrefsX.GetIntArray ("PurchasedCarColorArray");
		selectedCarColorNo = 11;
		// An empty result stands for no saved data; twelve zeros keep every index used below in
		// range.
		if(purchasedCarColorArray.Length==0)
		{
			purchasedCarColorArray = new int[12];
		}

		buLock = blueLockButton.GetComponent<Image> ();
		blkLock = blackLockButton.GetComponent<Image> ();
		pLock = purpleLockButton.GetComponent<Image> ();

		// Lock icons for car 1: slots 0, 4 and 8 against codes 14, 15 and 16.
		if ((int)purchasedCarColorArray.GetValue (0) == 14) 
		{
			buLock.enabled = false;
		} 
		else 
		{
			buLock.enabled = true;
		}
		if ((int)purchasedCarColorArray.GetValue (4) == 15) 
		{
			blkLock.enabled = false;
		} 
		else 
		{
			blkLock.enabled = true;
		}
		if ((int)purchasedCarColorArray.GetValue (8) == 16) 
		{
			pLock.enabled = false;
		} 
		else 
		{
			pLock.enabled = true;
		}
		// Car 1 stats, the same values OnPreviousClick writes when it returns to car 1.
		GarageTextScript.speed = 20;
		GarageTextScript.handeling = 15;
		GarageTextScript.breaking = 15;
	}
	
	void Update ()
	{
		// Reloading each frame picks up changes other scripts save to these keys; edits to the
		// in-memory array survive only if saved first, as PurchaseCarColor does.
		cashFromPrefs = PlayerPrefs.GetInt ("CashCount");
		purchasedCarColorArray = PlayerPrefsX.GetIntArray ("PurchasedCarColorArray");
		// Same rule as in Start: an empty load becomes twelve zeros so index lookups stay in
		// range.
		if(purchasedCarColorArray.Length==0)
		{
			purchasedCarColorArray = new int[12];
		}
		//rotation
		platformCylinder.transform.RotateAround (new Vector3 (0f,0f,0f), Vector3.up, 0.3f);
		// Car 5 has no textures or lock slots here, so the colour buttons are hidden while it is
		// shown.
		if (selectedCarNo == 5) 
		{
			colorPanel.SetActive (false);
		} 
		else 
		{
			colorPanel.SetActive (true);
		}
	}
	/// <summary>
	/// Back closes buyCashPanel first if it is open; only a press with it closed loads MainMenu.
	/// </summary>
	public void OnBackClick()
	{
		if (buyCashPanel.activeInHierarchy) 
		{
			buyCashPanel.SetActive (false);
		} 
		else 
		{
			//go to main menu
			Application.LoadLevel ("MainMenu");
		}
	}
	/// <summary>
	/// selectedCarColorNo is static, so the chosen car and colour code survive the scene load.
	/// </summary>
	public void OnPlayClick()
	{
		// GameMode loads with whatever code the last colour click or car change left in
		// selectedCarColorNo.
		Debug.Log ("SELECTEDCARCOLORNO iN gaRAGE== " + selectedCarColorNo);
		//go to game level
		Application.LoadLevel("GameMode");
	}
	/// <summary>
	/// Each branch shows only the next car, writes its stats, refreshes the three locks from its
	/// slots and sets a fixed colour code. At car 5 no branch matches, so further presses only
	/// reset the Previous tint.
	/// </summary>
	public void OnNextClick()
	{
		// Any move forward leaves car 1, so the red end tint on Previous is cleared.
		Image prevb =previousButton.GetComponent<Image>();
		prevb.color = Color.white;
		if (selectedCarNo == 1) 
		{
			selectedCarNo++;
			car1.SetActive (false);
			car2.SetActive (true);
			car3.SetActive (false);
			car4.SetActive (false);
			car5.SetActive (false);
			GarageTextScript.speed = 10;
			GarageTextScript.handeling = 15;
			GarageTextScript.breaking = 15;
			// Car 2 uses slots 1, 5 and 9 with codes 24, 25 and 26.
			if ((int)purchasedCarColorArray.GetValue (1) == 24) 
			{
				buLock.enabled = false;
			} 
			else 
			{
				buLock.enabled = true;
			}
			if ((int)purchasedCarColorArray.GetValue (5) == 25) 
			{
				blkLock.enabled = false;
			} 
			else 
			{
				blkLock.enabled = true;
			}
			if ((int)purchasedCarColorArray.GetValue (9) == 26) 
			{
				pLock.enabled = false;
			} 
			else 
			{
				pLock.enabled = true;
			}
			// Sets the code to 23; the model's texture is not changed here.
			selectedCarColorNo = 23;
		}
		else if(selectedCarNo == 2)
		{
			selectedCarNo++;
			car1.SetActive (false);
			car2.SetActive (false);
			car3.SetActive (true);
			car4.SetActive (false);
			car5.SetActive (false);
			GarageTextScript.speed = 30;
			GarageTextScript.handeling = 20;
			GarageTextScript.breaking = 20;
			// Car 3 uses slots 2, 6 and 10 with codes 34, 35 and 36.
			if ((int)purchasedCarColorArray.GetValue (2) == 34) 
			{
				buLock.enabled = false;
			} 
			else 
			{
				buLock.enabled = true;
			}
			if ((int)purchasedCarColorArray.GetValue (6) == 35) 
			{
				blkLock.enabled = false;
			} 
			else 
			{
				blkLock.enabled = true;
			}
			if ((int)purchasedCarColorArray.GetValue (10) == 36) 
			{
				pLock.enabled = false;
			} 
			else 
			{
				pLock.enabled = true;
			}
			selectedCarColorNo = 32;
		}
		else if(selectedCarNo == 3)
		{
			selectedCarNo++;
			car1.SetActive (false);
			car2.SetActive (false);
			car3.SetActive (false);
			car4.SetActive (true);
			car5.SetActive (false);
			GarageTextScript.speed = 20;
			GarageTextScript.handeling = 25;
			GarageTextScript.breaking = 25;
			// Car 4 uses slots 3, 7 and 11 with codes 44, 45 and 46.
			if ((int)purchasedCarColorArray.GetValue (3) == 44) 
			{
				buLock.enabled = false;
			} 
			else 
			{
				buLock.enabled = true;
			}
			if ((int)purchasedCarColorArray.GetValue (7) == 45) 
			{
				blkLock.enabled = false;
			} 
			else 
			{
				blkLock.enabled = true;
			}
			if ((int)purchasedCarColorArray.GetValue (11) == 46) 
			{
				pLock.enabled = false;
			} 
			else 
			{
				pLock.enabled = true;
			}
			selectedCarColorNo = 42;
		}
		else if(selectedCarNo == 4)
		{
			selectedCarNo++;
			car1.SetActive (false);
			car2.SetActive (false);
			car3.SetActive (false);
			car4.SetActive (false);
			car5.SetActive (true);
			// Car 5 has no lock slots, so the lock icons keep car 4's state while Update hides the
			// colour panel.
			GarageTextScript.speed =40;
			GarageTextScript.handeling = 25;
			GarageTextScript.breaking = 25;
			// 99 lies outside the car-times-ten pattern of the colour codes.
			selectedCarColorNo = 99;
			// Red tint on Next marks the last car.
			Image nxtb =nextButton.GetComponent<Image>();
			nxtb.color = Color.red;
		}
	}
	/// <summary>
	/// The decrement runs only for cars 2 to 5, so at car 1 the car 1 branch runs again and
	/// reapplies its state. Each branch writes the same stats, slots and code as the matching
	/// OnNextClick branch.
	/// </summary>
	public void OnPreviousClick()
	{
		// Any move back leaves car 5, so the red end tint on Next is cleared.
		Image nextb =nextButton.GetComponent<Image>();
		nextb.color = Color.white;
		if (selectedCarNo > 1 && selectedCarNo <6)
		{
			selectedCarNo--;
		}		
		if(selectedCarNo == 4)
		{
			car1.SetActive (false);
			car2.SetActive (false);
			car3.SetActive (false);
			car4.SetActive (true);
			car5.SetActive (false);
			GarageTextScript.speed = 20;
			GarageTextScript.handeling = 25;
			GarageTextScript.breaking = 25;
			selectedCarColorNo = 42;
			if ((int)purchasedCarColorArray.GetValue (3) == 44) 
			{
				buLock.enabled = false;
			} 
			else 
			{
				buLock.enabled = true;
			}
			if ((int)purchasedCarColorArray.GetValue (7) == 45) 
			{
				blkLock.enabled = false;
			} 
			else 
			{
				blkLock.enabled = true;
			}
			if ((int)purchasedCarColorArray.GetValue (11) == 46) 
			{
				pLock.enabled = false;
			} 
			else 
			{
				pLock.enabled = true;
			}
		}
		else if(selectedCarNo == 3)
		{
			car1.SetActive (false);
			car2.SetActive (false);
			car3.SetActive (true);
			car4.SetActive (false);
			car5.SetActive (false);
			GarageTextScript.speed = 30;
			GarageTextScript.handeling = 20;
			GarageTextScript.breaking = 20;
			if ((int)purchasedCarColorArray.GetValue (2) == 34) 
			{
				buLock.enabled = false;
			} 
			else 
			{
				buLock.enabled = true;
			}
			if ((int)purchasedCarColorArray.GetValue (6) == 35) 
			{
				blkLock.enabled = false;
			} 
			else 
			{
				blkLock.enabled = true;
			}
			if ((int)purchasedCarColorArray.GetValue (10) == 36) 
			{
				pLock.enabled = false;
			} 
			else 
			{
				pLock.enabled = true;
			}
			selectedCarColorNo = 32;
		}
		else if(selectedCarNo == 2)
		{
			car1.SetActive (false);
			car2.SetActive (true);
			car3.SetActive (false);
			car4.SetActive (false);
			car5.SetActive (false);
			GarageTextScript.speed = 10;
			GarageTextScript.handeling = 15;
			GarageTextScript.breaking = 15;
			if ((int)purchasedCarColorArray.GetValue (1) == 24) 
			{
				buLock.enabled = false;
			} 
			else 
			{
				buLock.enabled = true;
			}
			if ((int)purchasedCarColorArray.GetValue (5) == 25) 
			{
				blkLock.enabled = false;
			} 
			else 
			{
				blkLock.enabled = true;
			}
			if ((int)purchasedCarColorArray.GetValue (9) == 26) 
			{
				pLock.enabled = false;
			} 
			else 
			{
				pLock.enabled = true;
			}
			selectedCarColorNo = 23;
		}
		else if(selectedCarNo == 1)
		{
			car1.SetActive (true);
			car2.SetActive (false);
			car3.SetActive (false);
			car4.SetActive (false);
			car5.SetActive (false);
			GarageTextScript.speed = 20;
			GarageTextScript.handeling = 15;
			GarageTextScript.breaking = 15;
			if ((int)purchasedCarColorArray.GetValue (0) == 14) 
			{
				buLock.enabled = false;
			} 
			else 
			{
				buLock.enabled = true;
			}
			if ((int)purchasedCarColorArray.GetValue (4) == 15) 
			{
				blkLock.enabled = false;
			} 
			else 
			{
				blkLock.enabled = true;
			}
			if ((int)purchasedCarColorArray.GetValue (8) == 16) 
			{
				pLock.enabled = false;
			} 
			else 
			{
				pLock.enabled = true;
			}
			selectedCarColorNo = 11;
			// Red tint on Previous marks the first car.
			Image prevb =previousButton.GetComponent<Image>();
			prevb.color = Color.red;
		}
	}
	/// <summary>
	/// Free colour, applied at once to the first active car among car1 to car4; with car 5 shown
	/// nothing happens. Renderer.material gives that renderer its own material instance, so only
	/// this car's texture changes.
	/// </summary>
	public void OnRColorClick()
	{
		if(car1.activeInHierarchy)
		{
			car1.GetComponent<Renderer> ().material.mainTexture = c1_r_texture;
			selectedCarColorNo = 11;
		}
		else if(car2.activeInHierarchy)
		{
			car2.GetComponent<Renderer> ().material.mainTexture = c2_r_texture;
			selectedCarColorNo = 21;
		}
		else if(car3.activeInHierarchy)
		{
			car3.GetComponent<Renderer> ().material.mainTexture = c3_r_texture;
			selectedCarColorNo = 31;
		}
		else if(car4.activeInHierarchy)
		{
			car4.GetComponent<Renderer> ().material.mainTexture = c4_r_texture;
			selectedCarColorNo = 41;
		}
	}
	/// <summary>
	/// Yellow codes end in 2: 12, 22, 32, 42.
	/// </summary>
	public void OnYColorClick()
	{
		if(car1.activeInHierarchy)
		{
			car1.GetComponent<Renderer> ().material.mainTexture = c1_y_texture;
			selectedCarColorNo =12;
		}
		else if(car2.activeInHierarchy)
		{
			car2.GetComponent<Renderer> ().material.mainTexture = c2_y_texture;
			selectedCarColorNo=22;
		}
		else if(car3.activeInHierarchy)
		{
			car3.GetComponent<Renderer> ().material.mainTexture = c3_y_texture;
			selectedCarColorNo=32;
		}
		else if(car4.activeInHierarchy)
		{
			car4.GetComponent<Renderer> ().material.mainTexture = c4_y_texture;
			selectedCarColorNo=42;
		}
	}
	/// <summary>
	/// Green codes end in 3: 13, 23, 33, 43.
	/// </summary>
	public void OnGColorClick()
	{
		if(car1.activeInHierarchy)
		{
			car1.GetComponent<Renderer> ().material.mainTexture = c1_g_texture;
			selectedCarColorNo=13;
		}
		else if(car2.activeInHierarchy)
		{
			car2.GetComponent<Renderer> ().material.mainTexture = c2_g_texture;
			selectedCarColorNo=23;
		}
		else if(car3.activeInHierarchy)
		{
			car3.GetComponent<Renderer> ().material.mainTexture = c3_g_texture;
			selectedCarColorNo=33;
		}
		else if(car4.activeInHierarchy)
		{
			car4.GetComponent<Renderer> ().material.mainTexture = c4_g_texture;
			selectedCarColorNo =43;
		}
	}
	/// <summary>
	/// Blue, black and purple are paid colours. If the slot holds the code, the texture is applied.
	/// Otherwise the code is parked in pendingCarColorNo and the purchase panel opens.
	/// </summary>
	public void OnBColorClick()
	{
		if(car1.activeInHierarchy)
		{
			// Owned only if slot 0 holds 14; any other value, including the zero of a new array,
			// opens the purchase panel instead.
			if ((int)purchasedCarColorArray.GetValue (0) == 14) 
			{
				car1.GetComponent<Renderer> ().material.mainTexture = c1_b_texture;
				selectedCarColorNo =14;
			}
			else 
			{
				// pendingCarColorNo is static and carries the pending colour code to
				// PurchaseCarColor when Buy Now is pressed.
				pendingCarColorNo = 14;
				// The panel is activated before GameObject.Find, because Find returns only active
				// objects.
				purchasePanel.SetActive (true);
				GameObject purchasePanelTextObj = GameObject.Find ("PurchasePanelText");
				purchasePanelText = purchasePanelTextObj.GetComponent<Text> ();
				// Shows cashFromPrefs as loaded by the last Update.
				purchasePanelText.text = "You need to buy this color with cash 3000. Your current cash is Rs. " + cashFromPrefs;	
			}

		}
		else if(car2.activeInHierarchy)
		{
			if ((int)purchasedCarColorArray.GetValue (1) == 24) 
			{
				car2.GetComponent<Renderer> ().material.mainTexture = c2_b_texture;
				selectedCarColorNo =24;
			}
			else 
			{
				pendingCarColorNo = 24;
				purchasePanel.SetActive (true);
				GameObject purchasePanelTextObj = GameObject.Find ("PurchasePanelText");
				purchasePanelText = purchasePanelTextObj.GetComponent<Text> ();
				purchasePanelText.text = "You need to buy this color with cash 3000. Your current cash is Rs. " + cashFromPrefs;	
			}
		}
		else if(car3.activeInHierarchy)
		{
			if ((int)purchasedCarColorArray.GetValue (2) == 34) 
			{
				car3.GetComponent<Renderer> ().material.mainTexture = c3_b_texture;
				selectedCarColorNo = 34;
			}
			else 
			{
				pendingCarColorNo = 34;
				purchasePanel.SetActive (true);
				GameObject purchasePanelTextObj = GameObject.Find ("PurchasePanelText");
				purchasePanelText = purchasePanelTextObj.GetComponent<Text> ();
				purchasePanelText.text = "You need to buy this color with cash 3000. Your current cash is Rs. " + cashFromPrefs;	
			}
		}
		else if(car4.activeInHierarchy)
		{
			if ((int)purchasedCarColorArray.GetValue (3) == 44) 
			{
				car4.GetComponent<Renderer> ().material.mainTexture = c4_b_texture;
				selectedCarColorNo=44;
			}
			else 
			{
				pendingCarColorNo = 44;
				purchasePanel.SetActive (true);
				GameObject purchasePanelTextObj = GameObject.Find ("PurchasePanelText");
				purchasePanelText = purchasePanelTextObj.GetComponent<Text> ();
				purchasePanelText.text = "You need to buy this color with cash 3000. Your current cash is Rs. " + cashFromPrefs;	
			}
		}
	}
	/// <summary>
	/// Buy Now on purchasePanel buys whatever code was left in pendingCarColorNo.
	/// </summary>
	public void OnBuyNowClick()
	{
		PurchaseCarColor ();
	}
	/// <summary>
	/// Moves from the not-enough-cash panel to buyCashPanel.
	/// </summary>
	public void OnBuyNow2Click()
	{
		purchasePanel2.SetActive (false);
		buyCashPanel.SetActive (true);
	}
	/// <summary>
	/// Charges 3000 cash for the colour in pendingCarColorNo. It stores the code in its slot,
	/// applies the texture, saves, then refreshes the lock icons of the active car.
	/// </summary>
	void PurchaseCarColor()
	{
		// Exactly 3000 is enough; e.g. 3500 cash writes 500 back to CashCount.
		if (cashFromPrefs >= 3000)
		{
			int tempCash = cashFromPrefs - 3000;
			PlayerPrefs.SetInt ("CashCount", tempCash);
			// The code alone picks the slot and the car to paint, e.g. 25 fills slot 5 and gives
			// car2 its black texture.
			if (pendingCarColorNo == 14) 
			{
				purchasedCarColorArray [0] = pendingCarColorNo;
				car1.GetComponent<Renderer> ().material.mainTexture = c1_b_texture;
				selectedCarColorNo=pendingCarColorNo;
			}
			else if (pendingCarColorNo == 15) 
			{
				purchasedCarColorArray [4] = pendingCarColorNo;
				car1.GetComponent<Renderer> ().material.mainTexture = c1_blk_texture;
				selectedCarColorNo=pendingCarColorNo;
			}
			else if (pendingCarColorNo == 16) 
			{
				purchasedCarColorArray [8] = pendingCarColorNo;
				car1.GetComponent<Renderer> ().material.mainTexture = c1_p_texture;
				selectedCarColorNo=pendingCarColorNo;
			}
			else if (pendingCarColorNo == 24) 
			{
				purchasedCarColorArray [1] = pendingCarColorNo;
				car2.GetComponent<Renderer> ().material.mainTexture = c2_b_texture;
				selectedCarColorNo=pendingCarColorNo;
			}
			else if (pendingCarColorNo == 25) 
			{
				purchasedCarColorArray [5] = pendingCarColorNo;
				car2.GetComponent<Renderer> ().material.mainTexture = c2_blk_texture;
				selectedCarColorNo=pendingCarColorNo;
			}
			else if (pendingCarColorNo == 26) 
			{
				purchasedCarColorArray [9] = pendingCarColorNo;
				car2.GetComponent<Renderer> ().material.mainTexture = c2_p_texture;
				selectedCarColorNo=pendingCarColorNo;
			}
			else if (pendingCarColorNo == 34) 
			{
				purchasedCarColorArray [2] = pendingCarColorNo;
				car3.GetComponent<Renderer> ().material.mainTexture = c3_b_texture;
				selectedCarColorNo=pendingCarColorNo;
			}
			else if (pendingCarColorNo == 35) 
			{
				purchasedCarColorArray [6] = pendingCarColorNo;
				car3.GetComponent<Renderer> ().material.mainTexture = c3_blk_texture;
				selectedCarColorNo=pendingCarColorNo;
			}
			else if (pendingCarColorNo == 36) 
			{
				purchasedCarColorArray [10] = pendingCarColorNo;
				car3.GetComponent<Renderer> ().material.mainTexture = c3_p_texture;
				selectedCarColorNo=pendingCarColorNo;
			}
			else if (pendingCarColorNo == 44) 
			{
				purchasedCarColorArray [3] = pendingCarColorNo;
				car4.GetComponent<Renderer> ().material.mainTexture = c4_b_texture;
				selectedCarColorNo=pendingCarColorNo;
			}
			else if (pendingCarColorNo == 45) 
			{
				purchasedCarColorArray [7] = pendingCarColorNo;
				car4.GetComponent<Renderer> ().material.mainTexture = c4_blk_texture;
				selectedCarColorNo=pendingCarColorNo;
			}
			else if (pendingCarColorNo == 46) 
			{
				purchasedCarColorArray [11] = pendingCarColorNo;
				car4.GetComponent<Renderer> ().material.mainTexture = c4_p_texture;
				selectedCarColorNo=pendingCarColorNo;
			}
			// Saving before the next Update matters, because Update reloads the array from
			// PlayerPrefs each frame and would drop the new slot otherwise.
			PlayerPrefsX.SetIntArray ("PurchasedCarColorArray", purchasedCarColorArray); 
			PlayerPrefs.Save ();
			purchasePanel.SetActive (false);

			// Only the shown car's locks are refreshed here; the other cars' locks are set again
			// when Next or Previous reach them.
			if (car1.activeInHierarchy)
			{
				if ((int)purchasedCarColorArray.GetValue (0) == 14) 
				{
					buLock.enabled = false;
				}
				else 
				{
					buLock.enabled = true;
				}
			
				if ((int)purchasedCarColorArray.GetValue (4) == 15) 
				{
					blkLock.enabled = false;
				}
				else 
				{
					blkLock.enabled = true;
				}
			
				if ((int)purchasedCarColorArray.GetValue (8) == 16) 
				{
					pLock.enabled = false;
				}
				else 
				{
					pLock.enabled = true;
				}
			}
			if (car2.activeInHierarchy)
			{
				if ((int)purchasedCarColorArray.GetValue (1) == 24) 
				{
					buLock.enabled = false;
				}
				else 
				{
					buLock.enabled = true;
				}
				if ((int)purchasedCarColorArray.GetValue (5) == 25) 
				{
					blkLock.enabled = false;
				}
				else 
				{
					blkLock.enabled = true;
				}
				if ((int)purchasedCarColorArray.GetValue (9) == 26) 
				{
					pLock.enabled = false;
				}
				else 
				{
					pLock.enabled = true;
				}
			}
			if (car3.activeInHierarchy)
			{
				if ((int)purchasedCarColorArray.GetValue (2) == 34) 
				{
					buLock.enabled = false;
				}
				else 
				{
					buLock.enabled = true;
				}
				if ((int)purchasedCarColorArray.GetValue (6) == 35) 
				{
					blkLock.enabled = false;
				}
				else 
				{
					blkLock.enabled = true;
				}
				if ((int)purchasedCarColorArray.GetValue (10) == 36) 
				{
					pLock.enabled = false;
				}
				else 
				{
					pLock.enabled = true;
				}
			}
			if (car4.activeInHierarchy)
			{
				if ((int)purchasedCarColorArray.GetValue (3) == 44) 
				{
					buLock.enabled = false;
				}
				else 
				{
					buLock.enabled = true;
				}
				if ((int)purchasedCarColorArray.GetValue (7) == 45) 
				{
					blkLock.enabled = false;
				}
				else 
				{
					blkLock.enabled = true;
				}
				if ((int)purchasedCarColorArray.GetValue (11) == 46) 
				{
					pLock.enabled = false;
				}
				else 
				{
					pLock.enabled = true;
				}
			}
		}
		else
		{
			// Not enough cash: swaps to purchasePanel2 and shows the gap, e.g. 1200 cash gives
			// "You need Rs. 1800 more cash to buy this color.".
			purchasePanel.SetActive (false);
			purchasePanel2.SetActive (true);
			// Find runs after purchasePanel2 is activated so its text object can be found.
			GameObject purchasePanelText2Obj = GameObject.Find ("PurchasePanelText2");
			purchasePanelText = purchasePanelText2Obj.GetComponent<Text> ();
			purchasePanelText.text = "You need Rs. " + (3000-cashFromPrefs) + " more cash to buy this color.";
		}
	}
	/// <summary>
	/// Works like OnBColorClick with slots 4 to 7 and codes ending in 5, e.g. car 4 checks slot 7
	/// for 45.
	/// </summary>
	public void OnBlackColorClick ()
	{
		if (car1.activeInHierarchy) 
		{
			if ((int)purchasedCarColorArray.GetValue (4) == 15) 
			{
				car1.GetComponent<Renderer> ().material.mainTexture = c1_blk_texture;
				selectedCarColorNo =15;
			}
			else 
			{
				pendingCarColorNo = 15;
				purchasePanel.SetActive (true);
				GameObject purchasePanelTextObj = GameObject.Find ("PurchasePanelText");
				purchasePanelText = purchasePanelTextObj.GetComponent<Text> ();
				purchasePanelText.text = "You need to buy this color with cash 3000. Your current cash is Rs. " + cashFromPrefs;	
			}
		} 
		else if (car2.activeInHierarchy) 
		{
			if ((int)purchasedCarColorArray.GetValue (5) == 25) 
			{
				car2.GetComponent<Renderer> ().material.mainTexture = c2_blk_texture;
				selectedCarColorNo =25;
			}
			else 
			{
				pendingCarColorNo = 25;
				purchasePanel.SetActive (true);
				GameObject purchasePanelTextObj = GameObject.Find ("PurchasePanelText");
				purchasePanelText = purchasePanelTextObj.GetComponent<Text> ();
				purchasePanelText.text = "You need to buy this color with cash 3000. Your current cash is Rs. " + cashFromPrefs;	
			}
		} 
		else if (car3.activeInHierarchy) 
		{
			if ((int)purchasedCarColorArray.GetValue (6) == 35) 
			{
				car3.GetComponent<Renderer> ().material.mainTexture = c3_blk_texture;
				selectedCarColorNo=35;
			}
			else 
			{
				pendingCarColorNo = 35;
				purchasePanel.SetActive (true);
				GameObject purchasePanelTextObj = GameObject.Find ("PurchasePanelText");
				purchasePanelText = purchasePanelTextObj.GetComponent<Text> ();
				purchasePanelText.text = "You need to buy this color with cash 3000. Your current cash is Rs. " + cashFromPrefs;	
			}
		}
		else if(car4.activeInHierarchy)
		{
			if ((int)purchasedCarColorArray.GetValue (7) == 45) 
			{
				car4.GetComponent<Renderer> ().material.mainTexture = c4_blk_texture;
				selectedCarColorNo=45;
			}
			else 
			{
				pendingCarColorNo = 45;
				purchasePanel.SetActive (true);
				GameObject purchasePanelTextObj = GameObject.Find ("PurchasePanelText");
				purchasePanelText = purchasePanelTextObj.GetComponent<Text> ();
				purchasePanelText.text = "You need to buy this color with cash 3000. Your current cash is Rs. " + cashFromPrefs;	
			}
		}
	}
	/// <summary>
	/// Works like OnBColorClick with slots 8 to 11 and codes ending in 6, e.g. car 2 checks slot 9
	/// for 26.
	/// </summary>
	public void OnPurpleColorClick ()
	{
		if(car1.activeInHierarchy)
		{
			if ((int)purchasedCarColorArray.GetValue (8) == 16) 
			{
				car1.GetComponent<Renderer> ().material.mainTexture = c1_p_texture;
				selectedCarColorNo=16;
			}
			else 
			{
				pendingCarColorNo = 16;
				purchasePanel.SetActive (true);
				GameObject purchasePanelTextObj = GameObject.Find ("PurchasePanelText");
				purchasePanelText = purchasePanelTextObj.GetComponent<Text> ();
				purchasePanelText.text = "You need to buy this color with cash 3000. Your current cash is Rs. " + cashFromPrefs;	
			}
		}
		else if(car2.activeInHierarchy)
		{
			if ((int)purchasedCarColorArray.GetValue (9) == 26) 
			{
				car2.GetComponent<Renderer> ().material.mainTexture = c2_p_texture;
				selectedCarColorNo=26;
			}
			else 
			{
				pendingCarColorNo = 26;
				purchasePanel.SetActive (true);
				GameObject purchasePanelTextObj = GameObject.Find ("PurchasePanelText");
				purchasePanelText = purchasePanelTextObj.GetComponent<Text> ();
				purchasePanelText.text = "You need to buy this color with cash 3000. Your current cash is Rs. " + cashFromPrefs;	
			}
		}
		else if(car3.activeInHierarchy)
		{
			if ((int)purchasedCarColorArray.GetValue (10) == 36) 
			{
				car3.GetComponent<Renderer> ().material.mainTexture = c3_p_texture;
				selectedCarColorNo=36;
			}
			else 
			{
				pendingCarColorNo = 36;
				purchasePanel.SetActive (true);
				GameObject purchasePanelTextObj = GameObject.Find ("PurchasePanelText");
				purchasePanelText = purchasePanelTextObj.GetComponent<Text> ();
				purchasePanelText.text = "You need to buy this color with cash 3000. Your current cash is Rs. " + cashFromPrefs;	
			}
		}
		else if(car4.activeInHierarchy)
		{
			if ((int)purchasedCarColorArray.GetValue (11) == 46) 
			{
				car4.GetComponent<Renderer> ().material.mainTexture = c4_p_texture;
				selectedCarColorNo=46;
			}
			else 
			{
				pendingCarColorNo = 46;
				purchasePanel.SetActive (true);
				GameObject purchasePanelTextObj = GameObject.Find ("PurchasePanelText");
				purchasePanelText = purchasePanelTextObj.GetComponent<Text> ();
				purchasePanelText.text = "You need to buy this color with cash 3000. Your current cash is Rs. " + cashFromPrefs;	
			}
		}
	}
	public void OnBuyCashClick()
	{
		//buy panel pop-up
		buyCashPanel.SetActive(true);
	}
	/// <summary>
	/// Closes all three popups at once; pendingCarColorNo keeps its value until the next paid
	/// colour click.
	/// </summary>
	public void OnCancelClick()
	{
		buyCashPanel.SetActive (false);
		purchasePanel.SetActive (false);
		purchasePanel2.SetActive (false);
	}
}
