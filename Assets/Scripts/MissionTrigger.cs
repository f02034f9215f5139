using System.Collections;
using UnityEngine;

/// <summary>
/// A trigger flag that is set only through DelayedTrigger. The aircraft reference is not read here.
/// </summary>
public class MissionTrigger : MonoBehaviour
{
    public bool IsTriggered;

    public Aircraft X12;

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Sets IsTriggered after the given number of seconds; nothing here clears it again.
    /// </summary>
    public IEnumerator DelayedTrigger(float timetowait)
    {
        yield return new WaitForSeconds(timetowait);
        IsTriggered = true;
    }
}
