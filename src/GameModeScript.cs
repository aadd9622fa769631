/*
 * Runs the track-selection menu, where Start and then every Update show or hide the snow and night
 * lock images from saved purchase flags, and Update also refreshes the cached cash total. Each
 * click handler first stores its track number in the static selectedLocationNo. A free or bought
 * track then shows the loading image and starts LoadLevelwithBar, while a locked track opens the
 * purchase panel with its price. OnPurchaseClick reads selectedLocationNo back to charge the right
 * price, save the flag and reload, or to show how much cash is missing.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class GameModeScript : MonoBehaviour {

    /// <summary>
    /// Set by the click handlers to 1 for suburb, 2 for desert, 3 for snowy and 4 for night, and
    /// kept across scene loads because it is static.
    /// </summary>
    public static int selectedLocationNo = 1;
    public GameObject purchasePanel;
    public GameObject purchasePanel2;
    
    /// <summary>
    /// Reassigned by every lookup, so it points at the text of whichever panel was filled last.
    /// </summary>
    private Text purchasePanelText;
    public GameObject buyCashPanel;

    public GameObject snowLockButton;
    public GameObject nightLockButton;

    /// <summary>
    /// Copied from CashCount every frame in Update, and zero until the first Update has run.
    /// </summary>
    private int cashFromPrefs;
    private int newCash;

    private Image sLock;
    private Image nLock;

    public GameObject loadingImage;
    public Slider loadingBar;
    private AsyncOperation async;
    /// <summary>
    /// Holds 1 while LoadLevelwithBar polls an unfinished load and 0 once that load is done.
    /// </summary>
    public static int loadingInProgress;

    // Use this for initialization
    void Start () {
	loadingBar.value = 0;
        // Keeps the device screen from dimming while the menu is idle.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
	sLock = snowLockButton.GetComponent<Image>();
        // GetInt returns 0 for a missing key, so a fresh install shows both locks.
        int snowPurchased = PlayerPrefs.GetInt("SnowPurchased");
        if (snowPurchased==1){
             sLock.enabled = false;
        }
        else{
             sLock.enabled = true;
        }

	nLock = nightLockButton.GetComponent<Image>();
        int nightPurchased = PlayerPrefs.GetInt("NightPurchased");
        if (nightPurchased==1){
            nLock.enabled  = false;
        }
        else{
            nLock.enabled  = true;
        }
		
    }

    // Update is called once per frame
    void Update () {
        
        // Repeating Start's checks every frame lets a changed flag or cash total show on the next
        // frame without reloading the scene.
        cashFromPrefs = PlayerPrefs.GetInt("CashCount");
        sLock = snowLockButton.GetComponent<Image>();
        int snowPurchased = PlayerPrefs.GetInt("SnowPurchased");
        if (snowPurchased==1){
            sLock.enabled = false;
        }
        else{
            sLock.enabled  = true;
        }

        nLock = nightLockButton.GetComponent<Image>();
        int nightPurchased = PlayerPrefs.GetInt("NightPurchased");
        if (nightPurchased==1){
            nLock.enabled  = false;
        }
        else{
            nLock.enabled  = true;
        }
    }

    public void OnSuburbClick()
    {
        selectedLocationNo = 1;
        loadingImage.SetActive(true);
        StartCoroutine (LoadLevelwithBar (3));
    }

    public void OnSnowyClick()
    {
        selectedLocationNo = 3;
        int snowPurchased = PlayerPrefs.GetInt("SnowPurchased");
        if(snowPurchased == 1){
            loadingImage.SetActive(true);
            // Both unlocked tracks load build index 3; the chosen track is told apart only by
            // selectedLocationNo.
            StartCoroutine (LoadLevelwithBar (3));
        }
        else{
            // The panel must be active before the lookup below, since GameObject.Find only returns
            // active objects.
            purchasePanel.SetActive(true);
            GameObject PurchasePanelText = GameObject.Find ("PurchasePanelText");
            purchasePanelText = PurchasePanelText.GetComponent<Text>();
            // This price must match the 10000 checked in OnPurchaseClick.
            purchasePanelText.text = "You need to buy this environment with cash 10000. Your current cash is Rs. "+ cashFromPrefs;
        }
        
    }

    public void OnDesertClick()
    {
        selectedLocationNo = 2;
        loadingImage.SetActive(true);
        StartCoroutine (LoadLevelwithBar (3));
    }

    public void OnNightClick()
    {
        selectedLocationNo = 4;
        int nightPurchased = PlayerPrefs.GetInt("NightPurchased");
        if(nightPurchased == 1){
            loadingImage.SetActive(true);
            StartCoroutine (LoadLevelwithBar (3));
        }
        else{
            purchasePanel.SetActive(true);
            GameObject PurchasePanelText = GameObject.Find ("PurchasePanelText");
            purchasePanelText = PurchasePanelText.GetComponent<Text>();
            // This price must match the 15000 checked in OnPurchaseClick.
            purchasePanelText.text = "You need to buy this environment with cash 15000. Your current cash is Rs. "+ cashFromPrefs;
        }
    }

    /// <summary>
    /// Starts an asynchronous load and, once per frame until it is done, copies its progress, a
    /// value from 0 to 1, into the slider.
    /// </summary>
    private IEnumerator LoadLevelwithBar(int level)
    {
    	async = Application.LoadLevelAsync(level);
    	while(!async.isDone){
            loadingInProgress = 1;
    		loadingBar.value = async.progress;
    		yield return null;
    	}
        loadingInProgress = 0;
    }

    /// <summary>
    /// Acts on whichever locked track was clicked last, via selectedLocationNo; any other value
    /// does nothing.
    /// </summary>
    public void OnPurchaseClick()
    {
        if(selectedLocationNo == 3)
        {
            // For example, cash of 12000 leaves 2000 and unlocks snow, while cash of 7000 takes
            // the else branch and reports 3000 missing.
            if(cashFromPrefs >= 10000)
            {
                newCash = cashFromPrefs - 10000;
                PlayerPrefs.SetInt("CashCount", newCash);
                PlayerPrefs.SetInt("SnowPurchased", 1);
                // Flushes both keys to disk before the scene changes, so the purchase is not lost.
                PlayerPrefs.Save();
                 Application.LoadLevel("Level1");

            }
            else{
                purchasePanel.SetActive(false);
                // This panel is activated before the lookup so that GameObject.Find can reach
                // PurchasePanelText2.
                purchasePanel2.SetActive(true);
                GameObject PurchasePanelText = GameObject.Find ("PurchasePanelText2");
                purchasePanelText = PurchasePanelText.GetComponent<Text>();
                purchasePanelText.text = "You need Rs. "+ (10000-cashFromPrefs) +" more cash to buy this environment.";
                purchasePanel2.SetActive(true);
            }
        }

        else if(selectedLocationNo == 4)
        {
            if(cashFromPrefs >= 15000)
            {
                newCash = cashFromPrefs-15000;
                PlayerPrefs.SetInt("CashCount", newCash);
                PlayerPrefs.SetInt("NightPurchased", 1);
                PlayerPrefs.Save();
                Application.LoadLevel("Level1");

            }
            else
            {
                purchasePanel.SetActive(false);
                purchasePanel2.SetActive(true);
                GameObject PurchasePanelText = GameObject.Find ("PurchasePanelText2");
                purchasePanelText = PurchasePanelText.GetComponent<Text>();
                purchasePanelText.text = "You need Rs. "+ (15000-cashFromPrefs) +" more cash to buy this environment.";
                purchasePanel2.SetActive(true);
            }
        }
        
    }

    /// <summary>
    /// Replaces the shortfall panel with the panel for buying cash.
    /// </summary>
    public void OnBuyNowClick()
    {
        purchasePanel2.SetActive(false);
        buyCashPanel.SetActive(true);
    }

    /// <summary>
    /// Closes all three purchase panels, whichever of them is open.
    /// </summary>
    public void OnCancelClick()
    {
        buyCashPanel.SetActive(false);
        purchasePanel.SetActive(false);
        purchasePanel2.SetActive(false);
    }

}
