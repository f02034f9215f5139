/*
 * Flags whether this wheel trigger overlaps a Vehicle, Terrain or Structure collider; any trigger
 * exit clears the flag, whatever the other collider's tag.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;

public class WheelTouchingGround : MonoBehaviour
{
    public bool IsTouching;
    void OnTriggerStay(Collider col)
    {
        if(col.tag == "Vehicle" || col.tag == "Terrain" || col.tag == "Structure")
        {
            IsTouching = true;
        }
    }

    void OnTriggerExit(Collider col)
    {
        IsTouching = false;
    }
}
