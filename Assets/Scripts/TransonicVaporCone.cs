/*
 * Shows a brief vapor cone while the parent aircraft flies above Mach 0.95 and below 1.00 at an
 * altitude below 30000, both bounds exclusive. HasVaporCone lets only one cone exist at a time.
 * The coroutine destroys the cone after 0.1 seconds and clears the flag, so while the conditions
 * hold a new cone spawns about ten times a second.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;

public class TransonicVaporCone : MonoBehaviour
{
    public GameObject VaporConeAttach;
    public GameObject VaporConePrefab;
    GameObject NewVaporCone;
    public bool HasVaporCone;

    public Aircraft X12;
    void Start()
    {
        X12 = GetComponentInParent<Aircraft>();
    }

    void Update()
    {
        if(X12.CurrentMachNumber > 0.95f && X12.CurrentMachNumber < 1.00f && X12.CurrentAltitude < 30000 && HasVaporCone == false)
        {
            HasVaporCone = true;
            NewVaporCone = Instantiate(VaporConePrefab, VaporConeAttach.transform.position, Quaternion.identity);
            NewVaporCone.SetActive(true);
            NewVaporCone.transform.parent = gameObject.transform;
            StartCoroutine(DestroyVaporCone());
        }
    }

    IEnumerator DestroyVaporCone()
    {
        yield return new WaitForSeconds(0.1f);
        Destroy(NewVaporCone);
        HasVaporCone = false;
    }
}
