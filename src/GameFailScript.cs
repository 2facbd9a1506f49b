/*
 * Handles the level-failed buttons. Each plays the buttonclick sound and resets the global time
 * scale to 1 so the loaded scene runs. It then either reloads the current scene, or shows a ready
 * Unity ad and opens MainMenu.
 */
using UnityEngine;

public class GameFailScript : MonoBehaviour
{
	// Use this for initialization
	void Start()
	{
	}

	// Update is called once per frame
	void Update()
	{

	}

    public void RestartButtonClicked()
    {
		GameObject.Find ("buttonclick").GetComponent<AudioSource> ().Play();
        Time.timeScale = 1;
        Application.LoadLevel(Application.loadedLevel);
    }

    public void HomeButtonClicked()
    {
		GameObject.Find ("buttonclick").GetComponent<AudioSource> ().Play ();
        Time.timeScale = 1;
        if (UnityEngine.Advertisements.Advertisement.IsReady())
        {
            UnityEngine.Advertisements.Advertisement.Show();
        }
        Application.LoadLevel("MainMenu");
    }

}
