/*
 * Holds only a static pause flag, which the tests set to stop the level timer.
 */
using UnityEngine;

public class PauseMenuScript : MonoBehaviour
{
	public static bool isGamePaused;
}
