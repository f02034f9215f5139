/*
 * Reports a crash to AppController when this object's trigger meets a collider tagged Terrain,
 * Structure or Vehicle. With both Consider flags false, any such contact crashes. With either flag
 * set, a contact crashes only while the aircraft's WheelsContact is false and a chosen limit is
 * broken, so a contact with wheels down never crashes in that mode.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;

public class CrashDetection : MonoBehaviour
{
    public AppControls AppController;
    public Aircraft X12B;

    /// <summary>
    /// VertSpeed is a lower bound: with VertSpeed -500, a GetRateOfClimbFPM of -700 crashes and
    /// -300 does not. Airspeed is an upper bound on GetAirspeedKnots.
    /// </summary>
    public bool ConsiderVertSpeed = false;
    public int VertSpeed = 0;
    public bool ConsiderAirspeed = false;
    public int Airspeed = 0;

    public AudioSource TerrainCollisionSound;
    public GameObject TerrainEffect;
    bool TerrainEffectAttached;

    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.tag == "Terrain" || col.gameObject.tag == "Structure" || ((col.gameObject.tag == "Vehicle") && (col.gameObject.tag != "MissionTrigger")))
        {
            
            if(ConsiderVertSpeed || ConsiderAirspeed)
            {
                if(X12B.WheelsContact == false)
                {
                    if (ConsiderVertSpeed && X12B.GetRateOfClimbFPM() < VertSpeed)
                    {
                        AppController.Crash();
                    }
                    // One contact reports one crash: the airspeed check runs only when the vertical
                    // speed check did not crash.
                    else if (ConsiderAirspeed && X12B.GetAirspeedKnots() > Airspeed)
                    {
                        AppController.Crash();
                    }
                }
            }
            else
            {
                AppController.Crash();
            }
        }
    }

    IEnumerator DestroyTerrainEffect()
    {
        yield return new WaitForSeconds(1);
        Destroy(TerrainEffect);
        TerrainEffectAttached = false;
    }
}
