/*
 * Handles the buttons of the level-complete screen. Each navigation first resets Time.timeScale to
 * 1, because that setting is global and survives scene loads; it then loads a scene by name or
 * opens a store page. playClick plays the shared Click sound only when the Sound preference is 1.
 */
using UnityEngine;

public class GameCompleteScript : MonoBehaviour
{
	void Start()
    {      
	}


    public void NextButtonClicked()
    {
		playClick ();
        Time.timeScale = 1;
        // Advances and saves CurrentLevel before loading. For example, 10 becomes 11, which is
        // over the cap of 10, so BusSelection loads instead of a level.
        int levelNo = PlayerPrefs.GetInt("CurrentLevel",1);
        levelNo = levelNo + 1;
        print("currentLevel = " + levelNo);
        PlayerPrefs.SetInt("CurrentLevel", levelNo);
        if (levelNo <= 10)
        {
            Application.LoadLevel("Level " + levelNo);
        }
        else
        {
            Application.LoadLevel("BusSelection");
        }
    }

	public void HomeButtonClicked()
    {
		playClick ();
        Time.timeScale = 1;
        Application.LoadLevel("MainMenu");
    }

    public void restartButtonClicked()
    {
        Time.timeScale = 1;
        Application.LoadLevel(Application.loadedLevel);
    }

	public void rateusbutton()
	{
		Application.OpenURL("https://store.example/app/rate");
	}	

	public void moreapps()
	{
		Application.OpenURL("https://store.example/developer/more-apps");
	}

    public void missionbuttonclicked()
    {
        Time.timeScale = 1;
        Application.LoadLevel("LevelSelection");
    }

    public void garageButtonClicked()
    {
        Time.timeScale = 1;
        Application.LoadLevel("BusSelection");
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
