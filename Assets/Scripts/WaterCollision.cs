/*
 * Only holds a water effect object, a private attached flag and a sound source; it defines no
 * methods.
 */
using UnityEngine;

public class WaterCollision : MonoBehaviour
{

    public GameObject WaterEffect;
    bool WaterEffectAttached;

    public AudioSource WaterSound;
}
