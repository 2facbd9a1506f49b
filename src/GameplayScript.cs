/*
 * Runs one gameplay level. Awake loads the scene's environment prefab and activates the player
 * group for the saved mode, the chosen vehicle and its AI rival. Start resets the shared static
 * state, counts parking points and applies the sound and quality preferences. Update runs the
 * level timer and ends the level when the static counter reaches the parking point count or when
 * time runs out. Both endings follow the same Invoke-driven sequence of banner, please-wait image,
 * interstitial and dialog.
 */
using UnityEngine;
using UnityEngine.UI;

using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using EVP;

public class GameplayScript : MonoBehaviour
{

    public GameObject[] players, buses, GameButtons,aiEnemy;
    public GameObject carsControls, bikeControls;
    public static bool isGameStarted, isResetButtonActive,isGameComplete;
    public Text TimeTextCar,TimeTextBike;
    public float LevelTime;
    private float currentTime;
    public GameObject GameCompleteDialog;
    public GameObject GameFailDialog;
    public Text RewardText;
    GameObject lightmain;

    public static int counter = 0;
    public VehicleManager vehiceObj;
    int mode;
    int parkingPoints;

    void Awake()
    {
		// Scenes come in pairs that share an environment: build index 3 or 8 loads Env1, 4 or 9
		// loads ENv2, and so on up to 7 or 12. Any other index loads none.
		int buildIndex = SceneManager.GetActiveScene().buildIndex;
		if (buildIndex == 3 || buildIndex == 8)
		{
			Instantiate(Resources.Load("Env1", typeof(GameObject)));
		}
		if (buildIndex == 4 || buildIndex == 9)
		{
			Instantiate(Resources.Load("ENv2", typeof(GameObject)));
		}
		if (buildIndex == 5 || buildIndex == 10)
		{
			Instantiate(Resources.Load("Env3", typeof(GameObject)));
		}
		if (buildIndex == 6 || buildIndex == 11)
		{
			Instantiate(Resources.Load("ENv4Trees", typeof(GameObject)));
		}
		if (buildIndex == 7 || buildIndex == 12)
		{
			Instantiate(Resources.Load("Env5", typeof(GameObject)));
		}

       
        // Every player group and AI rival is switched off first, so aiEnemy needs at least as many
        // entries as players.
        for (int i = 0; i < players.Length; i++)
        {
            players[i].SetActive(false);
            aiEnemy[i].SetActive(false);
        }
        mode = PlayerPrefs.GetInt("ModeSelection",0);
        print("mode in gamepay = " + mode);       
        int myCar = PlayerPrefs.GetInt("SelectedBus");
        print("myCar = " + myCar);
        players[mode].SetActive(true);

        // Buses are rebound, in order, to the children of the active player group, so that group
        // needs at least buses.Length children. SelectedBus indexes them; SelectedBus 2 shows only
        // the third child.
        for (int i = 0; i < buses.Length; i++)
        {
            buses[i] = players[mode].transform.GetChild(i).gameObject;
            buses[i].SetActive(false);
        }       
        buses[myCar].SetActive(true);
        aiEnemy[mode].SetActive(true);
        isResetButtonActive = true;      

        // Modes 0 and 2 use the car controls; any other mode disables the VehicleManager and uses
        // the bike controls.
        if (mode == 0||mode==2)
		{
			carsControls.SetActive (true);
		}
		else 
		{
			vehiceObj.enabled=false;
			bikeControls.SetActive (true);
		}
	}

	void Start()
    {
		isGameComplete = false;
		isGameStarted = true;
		// These statics outlive the scene, so they are reset on every load. The level completes
		// when counter equals the number of parkingPiontScript objects found here.
		counter = 0;
		parkingPoints = FindObjectsOfType<parkingPiontScript> ().Length;
		ShowGameButtons ();
        currentTime = LevelTime;
        int soundControl = PlayerPrefs.GetInt("Sound",1);
        print("Num = " + soundControl);
        if (soundControl == 1)
        {
            print("Sound ON");
            GameObject.Find("Click").GetComponent<AudioSource>().enabled = true;
            GameObject.Find("BGSound").GetComponent<AudioSource>().enabled = true;
			if (mode == 0||mode==2)
			{
				GameObject.Find ("Audio").SetActive (true);
			}
			else 
			{
				GameObject.Find ("Sounds").SetActive (true);
			}
        }
        else
        {
            print("Sound OFF");
            GameObject.Find("Click").GetComponent<AudioSource>().enabled = false;
            GameObject.Find("BGSound").GetComponent<AudioSource>().enabled = false;
			if (mode == 0||mode==2)
			{
				GameObject.Find ("Audio").SetActive (false);
			}
			else 
			{
				GameObject.Find ("Sounds").SetActive (false);
			}
        }

        // Maps graphics preference 1, 2 and 3 to quality levels 0, 2 and 5; any other value leaves
        // the current quality unchanged.
        int graphicsControl = PlayerPrefs.GetInt("GraphicsControls",1);
        if (graphicsControl == 1)
        {
			QualitySettings.SetQualityLevel (0);
        }
        if (graphicsControl == 2)
        {
            QualitySettings.SetQualityLevel(2);
        }             
        if (graphicsControl == 3)
        {
            QualitySettings.SetQualityLevel(5);
        }
    }

    /*** Boost Nitro for booster Mode***/
    public void BoostBtn(bool nitro)
    {
        // The static boost flag is set whatever the sound setting is; the Turbo sound starts or
        // stops only when Sound is 1.
        VehicleNitro.boost = nitro;

        if (PlayerPrefs.GetInt("Sound",1) == 1)
        {
            if (nitro)
            {
                GameObject.Find("Turbo").GetComponent<AudioSource>().Play();
            }
            if (!nitro)
            {
                GameObject.Find("Turbo").GetComponent<AudioSource>().Stop();
            }
        }
    }


    private void SetLevel(int carNumber, int selectedLevel)
    {
}

    //PLAY BUTTON//
    public void HideGameButtons()
    {
        foreach (GameObject button in GameButtons)
        {
            button.SetActive(false);
        }
    }
    //PAUSE BUTTON + OTHER CONTROL BUTTONS//
    public void ShowGameButtons()
    {
        foreach (GameObject button in GameButtons)
        {
            button.SetActive(true);
        }
        // All buttons are shown first, then the Controls preference (default 2) hides some: 1
        // hides indexes 0 and 1, 2 hides index 2, and 3 hides all three. GameButtons therefore
        // needs at least three entries.
        int controlType = PlayerPrefs.GetInt("Controls",2);
        if (controlType == 1)
        {
            GameButtons[0].SetActive(false);
            GameButtons[1].SetActive(false);
        }
        else if (controlType == 2)
        {
            GameButtons[2].SetActive(false);
        }
        else if (controlType == 3)
        {
            GameButtons[0].SetActive(false);
            GameButtons[1].SetActive(false);
            GameButtons[2].SetActive(false);
        }
    }


    void Update()
	{
		// Completion is checked before the timer, and isGameComplete makes each ending fire only
		// once per level.
		if (isGameStarted && !isGameComplete && counter == parkingPoints) {
			GameCompleteforAdsCalling ();
			isGameComplete = true;
		}
		// The timer runs only while unpaused and stops on the first frame it reaches zero or
		// below; the next unpaused frame triggers the failure.
		if (isGameStarted && currentTime > 0f && !PauseMenuScript.isGamePaused) {
			if (mode == 0 || mode == 2) {
				currentTime -= Time.deltaTime;
				TimeTextCar.text = ToMinuteSeconds (currentTime);
			} else {
				currentTime -= Time.deltaTime;
				TimeTextBike.text = ToMinuteSeconds (currentTime);
			}
		}
		else if (isGameStarted && !isGameComplete && currentTime <= 0f && !PauseMenuScript.isGamePaused) {
			GameFailforAdsCalling ();
			isGameComplete = true;
		}

	}

    public void GameFailforAdsCalling()
    {
		// The banner appears now. At 2 s PleaseWaitImage swaps it for the please-wait image, at 3
		// s the interstitial is requested, and at 4 s the fail dialog opens.
		GameObject.Find ("LevelFailed").transform.GetComponent<Image> ().enabled = true;
		GameObject.Find ("LevelFailed").transform.GetChild (0).gameObject.SetActive (true);
		Invoke ("PleaseWaitImage", 2);
		Invoke ("AdsCalling", 3);
		Invoke ("ShowGameOver", 4);
	}

	public void GameCompleteforAdsCalling()
    {
		GameObject.Find ("LevelCompleted").transform.GetComponent<Image> ().enabled = true;
		GameObject.Find ("LevelCompleted").transform.GetChild (0).gameObject.SetActive (true);
		// Same schedule as the failure path, ending with the complete dialog at 4 s.
		Invoke ("PleaseWaitImage", 2);
		Invoke ("AdsCalling", 3);
		Invoke ("ShowGameComplete", 4);		
	}

	private void AdsCalling(){
		FindObjectOfType<GoogleMobileAdsDemoScript>().ShowInterstitial();
	}
	public void PleaseWaitImage()
	{
        // Clears whichever banner is showing, so one method serves both endings.
        if (GameObject.Find("LevelFailed").transform.GetComponent<Image>().enabled)
        {
            GameObject.Find("LevelFailed").transform.GetComponent<Image>().enabled = false;
            GameObject.Find("LevelFailed").transform.GetChild(0).gameObject.SetActive(false);
        }
        if (GameObject.Find("LevelCompleted").transform.GetComponent<Image>().enabled)
        {
            GameObject.Find("LevelCompleted").transform.GetComponent<Image>().enabled = false;
            GameObject.Find("LevelCompleted").transform.GetChild(0).gameObject.SetActive(false);
        }
        GameObject.Find ("PleaseWait").transform.GetComponent<Image> ().enabled = true;
	}

	public void ShowGameOver()
    {
		GameObject.Find ("PleaseWait").transform.GetComponent<Image> ().enabled = false;
        isGameComplete = true;
        HideGameButtons();
        GameFailDialog.SetActive(true);
        // Only the fail dialog pauses the game; the complete dialog leaves time running.
        Time.timeScale = 0;
    }
	public void ShowGameComplete()
	{
		GameObject.Find ("PleaseWait").transform.GetComponent<Image> ().enabled = false;
		int totalLevels = PlayerPrefs.GetInt ("totalLevels", 1);
		int currentLevel = PlayerPrefs.GetInt ("CurrentLevel", 1);
		int coins = PlayerPrefs.GetInt ("UsersCash");
		// The reward is 500 times the level number, so level 3 adds 1500 to UsersCash.
		coins = coins + (currentLevel * 500);
		RewardText.text = "" + (currentLevel * 500);
		PlayerPrefs.SetInt ("UsersCash", coins);
		// One more level unlocks only when the highest unlocked level is beaten: CurrentLevel 4
		// with totalLevels 4 saves 5, while replaying level 2 changes nothing.
		if (currentLevel == totalLevels) {
			totalLevels = totalLevels + 1;
			PlayerPrefs.SetInt ("totalLevels", totalLevels);
		}
		isGameComplete = true;
		HideGameButtons ();
		GameCompleteDialog.SetActive (true);
	}


	private string ToMinuteSeconds(float time)
    {
        // The time is cut to whole seconds, then split and padded: 125.7 becomes 125, shown as 2 :
        // 05.
        int minutes = ((int)time) / 60;
        int seconds = ((int)time) % 60;
        if (seconds < 10)
        {
            return minutes + " : 0" + seconds;
        }
        else
        {
            return minutes + " : " + seconds;
        }
    }
    public void playClick()
    {
        int soundControl = PlayerPrefs.GetInt("Sound",1);
        if (soundControl == 1)
        {
            print("Sound is wroking.");
            GameObject.Find("Click").GetComponent<AudioSource>().Play();
        }
    }
}
