/*
 * Only holds a terrain effect object, a private attached flag and a sound source; it defines no
 * methods.
 */
using UnityEngine;

public class TerrainCollision : MonoBehaviour
{

    public GameObject TerrainEffect;
    bool TerrainEffectAttached;

    public AudioSource TerrainSound;
}
