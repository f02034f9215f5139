/*
 * Holds an Inspector-filled array of mission objects and has no behaviour of its own.
 */
using UnityEngine;

public class MissionsList : MonoBehaviour
{
    public GameObject[] MissionsArray;
}
