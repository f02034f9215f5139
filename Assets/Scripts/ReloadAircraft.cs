/*
 * A trigger zone that rearms the player aircraft and refills its fuel to 100 when the object
 * tagged PlayerAircraft enters; the DropOrdnance must sit on the same object as the entering
 * collider.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;

public class ReloadAircraft : MonoBehaviour
{
    private Aircraft playerAircraft;

    void Start()
    {
        playerAircraft = GameObject.FindGameObjectWithTag("PlayerAircraft").GetComponent<Aircraft>();
    }

    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.tag == "PlayerAircraft")
        {
            col.gameObject.GetComponent<DropOrdnance>().Rearm();
            playerAircraft.FuelLevel = 100;
        }
        
    }
}
