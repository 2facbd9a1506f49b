/*
 * Quits the application from a UI button handler.
 */
using UnityEngine;

public class ExitOnclickScript : MonoBehaviour
{

	public void quitOnClick()
	{
		Application.Quit();
	}
}
