/*
 * Runs the attached Animator only while the control is held. The pointer-down handler sets
 * playDown, the pointer-up handler clears it, and Update enables or disables the Animator each
 * frame from those flags.
 */
using UnityEngine;

public class ControlAnimation : MonoBehaviour
{

	public Animator craneAnim;
	bool playUp,playDown;
	// Use this for initialization
	void Start()
	{
		craneAnim = GetComponent<Animator>();
		craneAnim.enabled = false;
		playUp = false;
		playDown = false;
	}

	// Update is called once per frame
	void Update()
	{
		if (playDown == true)
		{
			craneAnim.enabled = true;
		}
		else if (playUp == true)
		{
			craneAnim.enabled = false;
		}
		else {
			craneAnim.enabled = false;
		}

	}
	public void pointerUpPlayUp()
	{
		playUp = true;
		playDown = false;
	}

	public void pointerDownPlayDown()
	{
		playDown = true;
		playUp = false;

	}
}
