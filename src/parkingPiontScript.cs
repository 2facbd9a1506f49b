/*
 * Deactivates this trigger once a Player-tagged collider enters, incrementing the shared
 * GameplayScript counter.
 */
using UnityEngine;
public class parkingPiontScript : MonoBehaviour {
	// Use this for initialization
	void Start () {
	} 
	private void OnTriggerEnter(Collider other)
	{
		// Tests the tag of the first collider found on the entering object or its children.
		if(other.gameObject.GetComponentInChildren<Collider> ().tag.Equals("Player"))
		{
			gameObject.SetActive(false);
			GameplayScript.counter++;
		}
	}
}
