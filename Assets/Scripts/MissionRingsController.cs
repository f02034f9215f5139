/*
 * Counts the rings under MissionRings at start and later counts the ones remaining to work out how
 * many were hit.
 */
using UnityEngine;

public class MissionRingsController : MonoBehaviour {

	public GameObject MissionRings;
	private int TotalRingsInitial;
	private int TotalRingsMissed;
	private int TotalRingsHit;
	
	// Use this for initialization
	void Start () {
		foreach (Transform child in MissionRings.transform)
		{
			TotalRingsInitial++;
		}
	}

	public int RingsFinalTotal()
	{
		foreach (Transform child in MissionRings.transform)
		{
			TotalRingsMissed++;
		}
		// Destroy takes effect at the end of the frame, so the final ring is still counted as
		// remaining when its trigger calls in, and the +1 makes up for it. For example, 10 rings
		// with 3 left gives 10 - 3 + 1 = 8.
		TotalRingsHit = TotalRingsInitial - TotalRingsMissed + 1;
		// The missed count resets so a repeat call counts again from zero.
		TotalRingsMissed = 0;
		return TotalRingsHit;
	}
	
	public void RingsComplete()
	{
		Debug.Log("You hit " + RingsFinalTotal () + " of " + TotalRingsInitial);
	}
}
