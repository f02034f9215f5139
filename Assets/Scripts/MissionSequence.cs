/*
 * Shows one MissionSteps object at a time, advancing forward through NextStep, and attaches the
 * catapult at start when InitCatapult is set. Every step object needs a MissionStep component,
 * because NextStep and RemoveInstruction fetch it without a null check. StepsIndex is private and
 * can be read through GetStepsIndex.
 */
using UnityEngine;

public class MissionSequence : MonoBehaviour {

	public GameObject [] MissionSteps;
	private int StepsIndex = 0;
	public bool InitBurnerActive;
	public bool InitWingsSwept;
	public bool InitGearUp;
	public bool InitHookDown;
	public int InitStartingAirspeed;
	public int InitStartingAltitude = 35;
	public int InitStartingHeading;
	public float InitThrottleSlider;
	public float InitNozzleSlider;
	public int InitStartingPoint;
	public bool InitCatapult;
	public CatapultOps catOps;

	void Start()
	{
		// Start needs at least one step and activates the first.
		MissionSteps[StepsIndex].SetActive(true);
		if(InitCatapult == true)
		{
			catOps.Attach();
		}
	}

	public void NextStep()
	{
		//Check to see if checklist exists
		MissionStep currentStep = MissionSteps[StepsIndex].GetComponent<MissionStep>();
		// Only StepChecklist is null-checked, and the 4:3 checklist is hidden under the same test.
		if(currentStep.StepChecklist != null)
		{
			currentStep.StepChecklist.SetActive(false);
			currentStep.FourThreeStepChecklist.SetActive(false);
		}

		MissionSteps[StepsIndex].SetActive(false);
		// On the last step the index stays and the step only closes.
		if(StepsIndex < MissionSteps.Length - 1)
		{
			StepsIndex++;
			MissionSteps [StepsIndex].SetActive (true);
		}
	}

	public void RemoveInstruction()
	{
		//Check to see if instruction exists
		MissionStep  currentStep = MissionSteps[StepsIndex].GetComponent<MissionStep>();
		// ClearInstruction is called only when the current step has StepInstructions set.
		if(currentStep.StepInstructions != null)
		{
			currentStep.ClearInstruction();
		}
	}

	public int GetStepsIndex()
	{
		return StepsIndex;
	}
}
