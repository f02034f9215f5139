/*
 * On its first collision the ordnance stops colliding with every child of the parent recorded at
 * Start, then destroys itself.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;

public class OrdnanceCollision : MonoBehaviour
{
    private Transform parentTransform;

    void Start()
    {
        parentTransform = transform.parent;
    }

    public void OnCollisionEnter(Collision col)
    {
        foreach (Transform child in parentTransform)
        {
            Physics.IgnoreCollision(GetComponent<Collider>(), child.GetComponent<Collider>());
        }
        Destroy(gameObject);
    }
}
