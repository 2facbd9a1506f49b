using UnityEngine;
using UnityEngine.UI;
#if UNITY_5_3 || UNITY_5_3_OR_NEWER
using UnityEngine.SceneManagement;
#endif
using System;
using UnityEngine.Advertisements;
using Soomla.Store;

public class BusSelectionScriptNew : MonoBehaviour
{

    public GameObject busSelectionControsl, modeSelection;
    public GameObject BuyButton, Locked, demoCoin, selectBtn, ownedImage;	
	int currentBus,mode;
	public int[] busPrices;
	public Text cashText, BusPriceText;
	public GameObject BuyDialog, NotEnoughCashDialog;
	public GameObject leftButton, rightButton, VideoButton;
	public GameObject unlockAll;
	public Camera cmra;
	bool modeTransform;
	public Transform[] Buses;
	public Transform[] Players;
	public float rotationSpeed=20, speedFactor=1;
    public Image pleaseWaitimage, loadingimg;

    void Awake() {
		
		cashText.text = ""+ PlayerPrefs.GetInt("UsersCash");
    
         		
        Soomla.Store.StoreEvents.OnSoomlaStoreInitialized += onSoomlaStoreInitialized;
        Soomla.Store.StoreEvents.OnItemPurchased += onItemPurchased;

        Instantiate(Resources.Load("EnvBusSelection", typeof(GameObject)));
        
	}

	void OnDestroy()
	{
		Soomla.Store.StoreEvents.OnSoomlaStoreInitialized -= onSoomlaStoreInitialized;
		Soomla.Store.StoreEvents.OnItemPurchased -= onItemPurchased;
	}


	void Start()
    {
		modeSelection.SetActive (true);
		busSelectionControsl.SetActive (false);

		mode = PlayerPrefs.GetInt ("ModeSelection",0);
		modeTransform = true;

        int soundControl = PlayerPrefs.GetInt("Sound",1);
        print("Num = " + soundControl);
        if (soundControl == 1)
        {
            print("Sound ON");
            GameObject.Find("Click").GetComponent<AudioSource>().enabled = true;
            GameObject.Find("BGSound").GetComponent<AudioSource>().enabled = true;
        }
        else
        {
            print("Sound OFF");
            GameObject.Find("Click").GetComponent<AudioSource>().enabled = false;
            GameObject.Find("BGSound").GetComponent<AudioSource>().enabled = false;
        }

		initiaizeVehices();

        int graphicsControl = PlayerPrefs.GetInt("GraphicsControls",1);
        if (graphicsControl == 1)
        {
            QualitySettings.SetQualityLevel(0);
        }
        if (graphicsControl == 2)
        {
            QualitySettings.SetQualityLevel(2);
        }
        if (graphicsControl == 3)
        {
            QualitySettings.SetQualityLevel(5);
        }
        currentBus = 0;
    	Time.timeScale = 1;


        #region unLock Cars
        int bus0 = PlayerPrefs.GetInt("Bus0Status",1);
        int bus1 = PlayerPrefs.GetInt("Bus1Status",0);
        int bus2 = PlayerPrefs.GetInt("Bus2Status",0);
        int bus3 = PlayerPrefs.GetInt("Bus3Status",0);
        int bus4 = PlayerPrefs.GetInt("Bus4Status",0);
        #endregion

        if (GameConstants.soomlaInit == false) {
			GameConstants.soomlaInit = true;
			SoomlaStore.Initialize (new SoomlaIAPScript ());
        }

        if (StoreInventory.GetItemBalance(SoomlaIAPScript.NO_ADS_LIFETIME_PRODUCT_ID)>0 
		&& SoomlaStore.Initialized) {
			UnLockEveryThing();
		}

		ownedImage.SetActive (true);
		selectBtn.SetActive (true);
		demoCoin.SetActive (false);
		Locked.SetActive (false);
		BuyButton.SetActive (false);
     

        #region show rewarded video button
        if (Advertisement.IsReady())
        {
            VideoButton.SetActive(true);
        }
        else
        {
            VideoButton.SetActive(false);
        }
        #endregion
    }
	void Update()
	{
		if(mode==0)
		{
			cmra.transform.position = Vector3.Lerp (cmra.transform.position, 
			Players[mode].position,speedFactor);

			cmra.transform.rotation = Players[mode].localRotation;
		}

		if(mode==1)
		{
			cmra.transform.position = Vector3.Lerp (cmra.transform.position, 
			Players[mode].position,speedFactor);

			cmra.transform.rotation = Players[mode].localRotation;
		}


		if(mode==2)
		{
			cmra.transform.position = Vector3.Lerp (cmra.transform.position, 
			Players[mode].position,speedFactor);

			cmra.transform.rotation = Players[mode].localRotation;
		}

	if(!modeTransform){
		if(currentBus==0)
		{
			cmra.transform.position = Vector3.Lerp (cmra.transform.position, 
			Buses[currentBus].position,speedFactor);

			cmra.transform.rotation = Buses[currentBus].localRotation;
		}

			if(currentBus==1)
		{
			cmra.transform.position = Vector3.Lerp (cmra.transform.position, 
			Buses[currentBus].position,speedFactor);

			cmra.transform.rotation = Buses[currentBus].localRotation;
		}

		

			if(currentBus==2)
		{
			cmra.transform.position = Vector3.Lerp (cmra.transform.position, 
			Buses[currentBus].position,speedFactor);

			cmra.transform.rotation = Buses[currentBus].localRotation;
		}

		

			if(currentBus==3)
		{
			cmra.transform.position = Vector3.Lerp (cmra.transform.position, 
			Buses[currentBus].position,speedFactor);

			cmra.transform.rotation = Buses[currentBus].localRotation;
		}


			if(currentBus==4)
		{
			cmra.transform.position = Vector3.Lerp (cmra.transform.position, 
			Buses[currentBus].position,speedFactor);

			cmra.transform.rotation = Buses[currentBus].localRotation;
		}
	}
	}


    #region changin mode
    public void sportsCarModeBtnClicked()
	{
		playClick ();
		PlayerPrefs.SetInt ("ModeSelection",0);
		mode = PlayerPrefs.GetInt ("ModeSelection");

		currentBus=0;
		print ("SportsCarMode ON");
		initiaizeVehices();
	}
	public void bikeModeBtnClicked()
	{
		playClick ();
		PlayerPrefs.SetInt ("ModeSelection",1);
		mode = PlayerPrefs.GetInt ("ModeSelection");

		currentBus=0;
		print ("BikeMode ON");
		initiaizeVehices();

	}
    public void formulaModeBtnClicked()
	{
		playClick ();
		PlayerPrefs.SetInt ("ModeSelection",2);
		mode = PlayerPrefs.GetInt ("ModeSelection");

		currentBus=0;
		print ("FormulaCarMode ON");
		initiaizeVehices();
	}

	public void seecteMode()
	{

		playClick ();
		modeTransform= false;
		modeSelection.SetActive(false);
		busSelectionControsl.SetActive (true);
		currentBus=0;
	}

	#endregion


    public void initiaizeVehices()
	{		
	for(int i=0;i<Buses.Length;i++)
		{
			Buses[i]=Players[mode].transform.GetChild(i).transform;
		}
	}

	#region LevelStatus
    public void unlockAllButtonClicked()
    {
		StoreInventory.BuyItem(SoomlaIAPScript.NO_ADS_LIFETIME_PRODUCT_ID);
    }

	public void UnLockEveryThing()
	{
		PlayerPrefs.SetInt ("Bus1Status", 1);
		PlayerPrefs.SetInt ("Bus2Status", 1);
		PlayerPrefs.SetInt ("Bus3Status", 1);
		PlayerPrefs.SetInt ("Bus4Status", 1);	

		print ("UnLockEveryThing");
		unlockAll.SetActive (false);
	}

	public void onItemPurchased( PurchasableVirtualItem pvi, string payload){
		
			if(pvi.ItemId.Equals(SoomlaIAPScript.NO_ADS_LIFETIME_PRODUCT_ID)) {
				UnLockEveryThing();
			}
		
	}
	public void onSoomlaStoreInitialized(){		
		if(StoreInventory.GetItemBalance(SoomlaIAPScript.NO_ADS_LIFETIME_PRODUCT_ID)>0){			
			UnLockEveryThing();
		}
	}
	#endregion

    #region Right left buttons
    public void RightButtonDown()
	{
		playClick ();
		currentBus++;
		if (currentBus > 4) {
			currentBus = 0;
		}     
		BusStatus (currentBus+1);
	}

    public void LeftButtonDown()
	{
		playClick ();
		currentBus--;
		if (currentBus < 0) {
			currentBus = 4;
		}  
		BusStatus (currentBus+1);
	}

	public void HideAllBuses()
	{
	}
	private void BusStatus(int busNumber){
		if(busNumber!=1){
			int busUnlockStatus = PlayerPrefs.GetInt ("Bus" + currentBus+ "Status");
			if (busUnlockStatus == 0) {

				print("if its working");
				Locked.SetActive (true);
				BuyButton.SetActive (true);
				demoCoin.SetActive (true);
				BusPriceText.text = "" + busPrices [(busNumber - 2)];
				ownedImage.SetActive (false);
				selectBtn.SetActive (false);
			} else if (busUnlockStatus == 1) {
				Locked.SetActive (false);
				BuyButton.SetActive (false);
				demoCoin.SetActive (false);
				BusPriceText.text = "";
				ownedImage.SetActive (true);
				selectBtn.SetActive (true);
			}

		}else if (busNumber == 1) {
			Locked.SetActive (false);
			BuyButton.SetActive (false);
			demoCoin.SetActive (false);
			BusPriceText.text = "";
			ownedImage.SetActive (true);
			selectBtn.SetActive (true);
		}
	}

    #endregion

    #region buyButton
    public void BuyButtonClicked()
    {
		playClick ();
		int coins = PlayerPrefs.GetInt ("UsersCash");
		if(coins>=busPrices[currentBus - 1]){
		BuyDialog.SetActive (true);
		HideLockedButtons();
		}
		else
		{
        NotEnoughCashDialog.SetActive (true);
		HideLockedButtons();
		}
	}

	private void HideLockedButtons()
	{
	BuyButton.SetActive(false);
	Locked.SetActive(false);
	leftButton.SetActive(false);
	rightButton.SetActive(false);
	}

	private void ShowLockedButtons()
	{
	BuyButton.SetActive(true);
	Locked.SetActive(true);
	leftButton.SetActive(true);
	rightButton.SetActive(true);
	}
	public void OkButtonNotEnoughCash()
	{
	playClick ();
	NotEnoughCashDialog.SetActive (false);
	ShowLockedButtons();
	}

    public void NoButtonClickedBuyDialog()
    {
		playClick ();
		BuyDialog.SetActive (false);
		ShowLockedButtons();
	}

    public void YesButtonClickedBuyDialog()
    {		
		playClick ();
		BuyDialog.SetActive (false);
		leftButton.SetActive (true);
		rightButton.SetActive (true);
		PlayerPrefs.SetInt ("Bus"+currentBus+"Status", 1);
		int coins = PlayerPrefs.GetInt ("UsersCash");
		coins= coins - busPrices[currentBus - 1];
		PlayerPrefs.SetInt ("UsersCash", coins);
		cashText.text = ""+coins;
		BusPriceText.text = "";
		demoCoin.SetActive (false);
		ownedImage.SetActive (true);
		selectBtn.SetActive (true);
	}
	#endregion

    #region select button
	public void SelectButtonClicked()
	{
		playClick ();		
	    int busUnlockStatus = PlayerPrefs.GetInt ("Bus" + currentBus+ "Status");
		if (busUnlockStatus == 1 || currentBus == 0) {
			PlayerPrefs.SetInt ("SelectedBus", currentBus);
		    GameObject.Find("Loading").GetComponent<Image>().enabled = true;
			SceneManager.LoadScene("LevelSelection");
		} else {
			BuyButtonClicked ();
		}
	}
    #endregion

	private void adsCalling(){
		pleaseWaitimage.enabled = false;
		FindObjectOfType<GoogleMobileAdsDemoScript>().ShowInterstitial();
	}

	private void loadingImg(){
		loadingimg.enabled = true;
	}

	private void callingNextLevel(){
		int levelNo = PlayerPrefs.GetInt("CurrentLevel",1);
		print("levelNo = "+levelNo);
		Application.LoadLevel("Level"+levelNo);
	}


	#region rewardedVideoUnity
	public void VideoButtonClicked()
	{
		playClick();
		if (Advertisement.IsReady("rewardedVideo"))
		{
			var options = new ShowOptions {resultCallback = HandleShowResult};
			Advertisement.Show("rewardedVideo", options);
		}
	}
	
	private void HandleShowResult(ShowResult result)
	{
		switch (result)
		{
		case ShowResult.Finished:
			Debug.Log("The ad was successfully shown.");
			int coins = PlayerPrefs.GetInt("UsersCash");
			coins += 500;
			PlayerPrefs.SetInt("UsersCash", coins);
			cashText.text = "" + coins;
			break;
			
		case ShowResult.Skipped:
			Debug.Log("The ad was skipped before reaching the end.");
			break;
			
		case ShowResult.Failed:
			Debug.LogError("The ad failed to be shown.");
			break;
		}
	}
	#endregion

	public void BackBtnModeClicked()
	{
		playClick ();
		FindObjectOfType<GoogleMobileAdsDemoScript>().ShowInterstitial();
		SceneManager.LoadScene("MainMenu");
	}	

	public void BackButtonBusClicked()
	{
		playClick ();
		currentBus = 0;
		modeTransform = true;
		modeSelection.SetActive (true);
		busSelectionControsl.SetActive (false);
        BusStatus(currentBus + 1);
	}
		
	
    public void playClick()
    {
		int soundControl = PlayerPrefs.GetInt("Sound",1);
        if (soundControl == 1)
        {
		print("Sound is wroking.");
		GameObject.Find ("Click").GetComponent<AudioSource> ().Play ();
        }
	}
    
}
