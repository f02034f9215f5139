/*
 * Turns this ring red with the RedRing material when the player aircraft leaves its trigger.
 */
using UnityEngine;

public class MissionRingFail : MonoBehaviour {

	public Material RedRing;

	void OnTriggerExit(Collider col)
	{
		if (col.gameObject.tag == "PlayerAircraft")
		{
			GetComponent<Renderer>().material = RedRing;
		}
	}
}
