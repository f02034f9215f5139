using UnityEngine;

/// <summary>
/// Loops the "run" clip, which must exist on this object's Animation component.
/// </summary>
public class WorkerAnimation : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        GetComponent<Animation>().Play("run");
    }

    // Update is called once per frame
    void Update()
    {

    }
}
