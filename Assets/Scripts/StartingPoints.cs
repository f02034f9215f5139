/*
 * Holds an Inspector-filled array of starting point objects and has no logic.
 */
using UnityEngine;

public class StartingPoints : MonoBehaviour
{
    public GameObject[] StartingPointsList;
}
