using UnityEngine;

/// <summary>
/// Holds the aircraft on the catapult once attached and launches it when the afterburner is lit;
/// the launch clears AttachedCat, which the mission's launched-catapult checks wait for.
/// </summary>
public class CatapultOps : MonoBehaviour
{
    public Aircraft X12B;

    public void Attach()
    {
        X12B.AttachedCat = true;
    }

    void FixedUpdate()
    {
        if (X12B.AttachedCat)
        {
            if (X12B.BurnerActive)
            {
                X12B.AttachedCat = false;
            }
            else
            {
                X12B.GetComponent<Rigidbody>().velocity = Vector3.zero;
            }
        }
    }
}
