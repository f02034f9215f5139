/*
 * Spawns ordnance from a prefab on request and tracks how many releases remain, showing the count
 * in the release button labels of both layouts. Drop releases one only while neither wheel touches
 * anything. Rearm, called from the reload zone, refills the count and re-enables both buttons.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;

public class DropOrdnance : MonoBehaviour
{    
    public GameObject OrdnanceAttach;
    public GameObject OrdnancePrefab;
    GameObject NewOrdnance;

    public int OrdnanceAmount;
    public int OrdnanceRemaining;
    public AudioSource OrdnanceAudio;

    public Text ordnanceIndicator;
    public Button ordnanceRelease;

    public Text fourThreeOrdnanceIndicator;
    public Button fourThreeOrdnanceRelease;

    public Aircraft X12;
    void Start()
    {
        // Replaces any inspector value with the Aircraft found on this object or a parent; Drop
        // reads its wheel sensors.
        X12 = GetComponentInParent<Aircraft>();
        OrdnanceRemaining = OrdnanceAmount;
        ordnanceIndicator.text = "RELEASE (" + OrdnanceRemaining + ")";
        ordnanceRelease.interactable = true;
        fourThreeOrdnanceIndicator.text = "RELEASE (" + OrdnanceRemaining + ")";
        fourThreeOrdnanceRelease.interactable = true;
    }

    void Update()
    {
        
    }

    public void Drop()
    {
        // Nothing happens when no ordnance is left or while either wheel sensor reports touching.
        if(OrdnanceRemaining > 0 && !X12.LeftWheelTouching.IsTouching && !X12.RightWheelTouching.IsTouching)
        {
            OrdnanceAudio.Play();
            NewOrdnance = Instantiate(OrdnancePrefab, OrdnanceAttach.transform.position, Quaternion.identity);
            NewOrdnance.SetActive(true);
            // Parenting after Instantiate keeps the world position at the attach point.
            NewOrdnance.transform.parent = gameObject.transform;
            OrdnanceRemaining--;
            ordnanceIndicator.text = "RELEASE (" + OrdnanceRemaining + ")";
            fourThreeOrdnanceIndicator.text = "RELEASE (" + OrdnanceRemaining + ")";
            Rigidbody rb = NewOrdnance.GetComponent<Rigidbody>();
            // The ordnance was spawned with identity rotation, so its relative down is world down
            // at release.
            rb.AddRelativeForce(Vector3.down * 12000000);
            // Example: OrdnanceAmount 2 gives the labels RELEASE (1) and then RELEASE (0), at
            // which point both buttons are disabled.
            if(OrdnanceRemaining == 0)
            {
                ordnanceRelease.interactable = false;
                fourThreeOrdnanceRelease.interactable = false;
            }
        }
    }

    public void Rearm()
    {
        OrdnanceRemaining = OrdnanceAmount;
        ordnanceIndicator.text = "RELEASE (" + OrdnanceRemaining + ")";
        ordnanceRelease.interactable = true;
        fourThreeOrdnanceIndicator.text = "RELEASE (" + OrdnanceRemaining + ")";
        fourThreeOrdnanceRelease.interactable = true;
    }
}
