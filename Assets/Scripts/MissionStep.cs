/*
 * Runs one step of a mission under a MissionSequence found on this object or a parent. Start may
 * point both navigation compasses at a target, then either shows the step's instruction panels,
 * which calls AppControls.PauseGame, or starts listening at once. ClearInstruction hides the
 * panels, calls PauseGame again, shows the checklists and enables listening. While listening,
 * Update tests one trigger kind per frame (timed, collider, status or none) and calls NextStep on
 * the sequence when it passes. Each panel and checklist has a main copy and a FourThree copy,
 * which are switched together.
 */
using System.Collections;
using UnityEngine;

public class MissionStep : MonoBehaviour
{
    /// <summary>
    /// Becomes true once the step may advance; until then Update does nothing.
    /// </summary>
    private bool Listen;

    private MissionSequence MissionController;

    public AppControls AppController;
    public Aircraft X12;

    public GameObject StepInstructions;
    public GameObject StepChecklist;

    public GameObject FourThreeStepInstructions;
    public GameObject FourThreeStepChecklist;

    public NavigationCompass navCompass;

    public NavigationCompass fourThreeNavCompass;

    public bool TimedTrigger;
    public float TimetoWait;

    /// <summary>
    /// -1 leaves both compasses on their current target; a value of 0 or above is passed to
    /// CycleNavTargets.
    /// </summary>
    public int NavCompassIndex = -1;

    public bool ColliderTrigger;
    public MissionTrigger[] MissionTriggers;

    public bool StatusTrigger;

    public bool CheckAirspeedLessThan;
    public bool CheckAirspeedGreaterThan;
    public float StatusAirspeed;

    public bool CheckAltitudeLessThan;
    public bool CheckAltitudeGreaterThan;
    public float StatusAltitude;

    public bool CheckWheelsDown;
    public bool StatusWheelsDown;

    public bool CheckBurner;
    public bool StatusBurner;

    public bool CheckGear;
    public bool StatusGear;

    public bool CheckWings;
    public bool StatusWings;

    public bool CheckAttachedCat;
    public bool CheckLaunchedCat;
    public bool StatusAttachedCat;

    public bool CheckHookDown;
    public bool StatusHookDown;

    public CameraController CameraSettings;
    public bool CheckCamera;
    public int CameraIndex;

    public bool DelayStep;
    public int DelayTime;

    // Start is called before the first frame update
    void Start()
    {
        // GetComponentInParent also searches this object. Every NextStep call and the first-step
        // check rely on a sequence being found.
        MissionController = GetComponentInParent<MissionSequence>();

        if (NavCompassIndex > -1)
        {
            navCompass.CycleNavTargets(NavCompassIndex);
            fourThreeNavCompass.CycleNavTargets(NavCompassIndex);
        }

        if (StepInstructions != null)
        {
            if (CheckCamera)
            {
                // If the required camera is not active, the instructions are skipped and the step
                // listens straight away.
                if (CameraSettings.CurrentCameraIndex == CameraIndex)
                {
                    ShowInstruction();
                }
                else
                {
                    Listen = true;
                }

            }
            else
            {
                // The first step of a sequence shows its instructions after a 1 s wait; later
                // steps show them immediately.
                if (MissionController.GetStepsIndex() == 0)
                {
                    StartCoroutine(StepTimer(1.0f));
                }
                else
                {
                    ShowInstruction();
                }
            }

        }
        else
        {
            // With no instruction panel the step starts listening at once and shows both
            // checklists.
            if (StepChecklist != null)
            {
                StepChecklist.SetActive(true);
                FourThreeStepChecklist.SetActive(true);
            }
            Listen = true;
        }
    }

    void Update()
    {
        if (Listen)
        {
            // Trigger kinds are checked in this order, so TimedTrigger takes precedence over
            // ColliderTrigger, which takes precedence over StatusTrigger.
            if (TimedTrigger)
            {
                StartCoroutine(NextStepTimed(TimetoWait));
            }
            else if (ColliderTrigger)
            {
                // Any tripped trigger advances the step once; the loop ends at the first.
                foreach (MissionTrigger trigger in MissionTriggers)
                {
                    if (trigger.IsTriggered)
                    {
                        MissionController.NextStep();
                        return;
                    }
                }
            }
            else if (StatusTrigger)
            {
                // The status checks are alternatives: the first enabled check that passes advances
                // the step once.
                if (CheckAirspeedLessThan)
                {
                    // Both airspeed checks share StatusAirspeed. With a value of 150 and
                    // CheckAirspeedGreaterThan, 160 knots advances the step and 150 knots does
                    // not.
                    if (X12.GetAirspeedKnots() < StatusAirspeed)
                    {
                        MissionController.NextStep();
                        return;
                    }
                }

                if (CheckAirspeedGreaterThan)
                {
                    if (X12.GetAirspeedKnots() > StatusAirspeed)
                    {
                        MissionController.NextStep();
                        return;
                    }
                }

                if (CheckAltitudeLessThan)
                {
                    if (X12.GetAltitude() < StatusAltitude)
                    {
                        MissionController.NextStep();
                        return;
                    }
                }

                if (CheckAltitudeGreaterThan)
                {
                    if (X12.GetAltitude() > StatusAltitude)
                    {
                        MissionController.NextStep();
                        return;
                    }
                }

                // The wheels, burner and wings checks pass when the aircraft's flag equals the
                // wanted Status value, whether that is true or false.
                if (CheckWheelsDown)
                {
                    if (X12.WheelsContact == StatusWheelsDown)
                    {
                        MissionController.NextStep();
                        return;
                    }
                }

                if (CheckBurner)
                {
                    if (X12.BurnerActive == StatusBurner)
                    {
                        MissionController.NextStep();
                        return;
                    }
                }

                if (CheckGear)
                {
                    // StatusGear is not read. The gear check only tests that the main gear is down,
                    // then waits 2 s.
                    if (X12.MainGearActive) StartCoroutine(NextStepTimed(2.0f));
                }

                if (CheckWings)
                {
                    if (X12.WingsSwept == StatusWings)
                    {
                        MissionController.NextStep();
                        return;
                    }
                }

                if (CheckAttachedCat)
                {
                    if (X12.AttachedCat)
                    {
                        MissionController.NextStep();
                        return;
                    }
                }

                // Passes once the aircraft is no longer attached to the catapult. With DelayStep,
                // the step waits DelayTime seconds before advancing.
                if (CheckLaunchedCat)
                {
                    if (!X12.AttachedCat)
                    {
                        if (DelayStep)
                        {
                            StartCoroutine(NextStepTimed(DelayTime));
                        }
                        else
                        {
                            MissionController.NextStep();
                            return;
                        }
                    }                 
                }

                // Waits 1 s after the hook is down. Like the gear and delayed launch paths, this
                // path does not return, so any later check still runs in the same frame.
                if (CheckHookDown)
                {
                    if (X12.HookActive) StartCoroutine(NextStepTimed(1.0f));
                }

            }
            else
            {
                // No trigger kind is set, so the step advances on the first frame it listens.
                MissionController.NextStep();
            }
        }
    }

    public void ListenerActive()
    {
        Listen = true;
    }

    public void ShowInstruction()
    {
        AppController.PauseGame();
        StepInstructions.SetActive(true);
        FourThreeStepInstructions.SetActive(true);
    }

    public void ClearInstruction()
    {
        StepInstructions.SetActive(false);
        FourThreeStepInstructions.SetActive(false);

        AppController.PauseGame();

        if (StepChecklist != null)
        {
            StepChecklist.SetActive(true);
            FourThreeStepChecklist.SetActive(true);
        }

        ListenerActive();
    }

    IEnumerator StepTimer(float timetowait)
    {
        yield return new WaitForSeconds(timetowait);
        ShowInstruction();
    }

    IEnumerator NextStepTimed(float timetowait)
    {
        // Advances after the wait; the step keeps listening in the meantime.
        yield return new WaitForSeconds(timetowait);
        MissionController.NextStep();
    }
}
