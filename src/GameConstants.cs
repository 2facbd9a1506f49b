/*
 * Keeps a static flag so store initialization runs once per app session.
 */
using UnityEngine;

public class GameConstants : MonoBehaviour
{

	public static bool soomlaInit = false;

	void Start()
	{

	}



}
