/*
 * Removes the ring's parent when the player aircraft enters it and, on the ring tagged FinalRing,
 * reports completion. A speed ring counts only after its MissionTrigger has fired.
 */
using UnityEngine;

public class MissionRingSuccess : MonoBehaviour {

	public MissionRingsController RingsController;
	public bool SpeedRing;
	public MissionTriggerGeneric MissionTrigger;

	void OnTriggerEnter(Collider col)
	{
		if((!SpeedRing) || (SpeedRing && MissionTrigger.IsTriggered))
		{
			if(col.gameObject.tag == "PlayerAircraft")
			{
				Destroy(transform.parent.gameObject);
			}
			
			if(col.gameObject.tag == "PlayerAircraft" && gameObject.tag == "FinalRing")
			{
				RingsController.RingsComplete();
			}
		}
	}
}
