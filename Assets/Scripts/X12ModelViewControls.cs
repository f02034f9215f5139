/*
 * Handles the model viewer's wing, gear and hook buttons. Each button flips a bool, calls the
 * matching X12Animations method and swaps its sprite, but only while a guard clip on X12Model is
 * at rest. The guards read the normalizedTime of ExtendWings, LowerMainGear or LowerTailhook: the
 * clip must be at or before 0 to extend or lower, and past 1 to sweep or raise. A gear change also
 * swaps GearIndicator and the sweep text after 2 seconds.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class X12ModelViewControls : MonoBehaviour {
	
	public GameObject X12Model;
	public InitializeX12Animations X12Animations;
	public bool WingsSwept;
	public bool StartWingsSwept = true;
	public bool HookActive;
	public bool MainGearActive;
	public Image WingsSprite;
	public Sprite WingsSweptSprite;
	public Sprite WingsExtendedSprite;
	public GameObject SweepInstTextObj;
	public Text SweepInstText;
	public Image GearSprite;
	public Sprite GearActiveSprite;
	public Sprite GearInactiveSprite;
	public GameObject GearIndicator;
	public Image HookSprite;
	public Sprite HookActiveSprite;
	public Sprite HookInactiveSprite;

	void Start () {
		// When StartWingsSwept is false, WingsSwept keeps its Inspector value.
		if(StartWingsSwept == true)
		{
			X12Animations.QuickSweep ();
			WingsSwept = true;
		}
	}

	//Sweep wings button
	public void SweepWings()
	{
		if (WingsSwept == true)
		{
			// Extending is allowed only when ExtendWings' normalizedTime is 0 or less. A value of
			// 0.5 mid-play blocks both directions.
			if (!(X12Model.GetComponent<Animation>()["ExtendWings"].normalizedTime > 0))
			{
				X12Animations.extendWings ();
				WingsSwept = false;
				WingsSprite.sprite = WingsExtendedSprite;
				SweepInstText.text = "TAP TO SWEEP WINGS";
			}
		}
		else
		{
			// Sweeping needs normalizedTime above 1, so a value of exactly 1 still blocks it.
			if (!(X12Model.GetComponent<Animation>()["ExtendWings"].normalizedTime <= 1))
			{
				X12Animations.sweepWings ();
				WingsSwept = true;
				WingsSprite.sprite = WingsSweptSprite;
				SweepInstText.text = "TAP TO EXTEND WINGS";
			}
		}
	}

	//Extend/retract landing gear button
	public void ToggleGear()
	{
		if (MainGearActive == true)
		{
			// Raising needs LowerMainGear past 1, and lowering needs it at 0 or below, the same
			// pattern the wing guard uses.
			if (!(X12Model.GetComponent<Animation>()["LowerMainGear"].normalizedTime <= 1))
			{
				X12Animations.raiseMainGear();
				MainGearActive = false;
				X12Animations.raiseOuterGear();
				GearSprite.sprite = GearInactiveSprite;
				// The coroutine reads MainGearActive when it resumes, so the indicator shows the
				// state at that moment rather than at the tap.
				StartCoroutine(ToggleGearIndicator());
			}
		}
		else
		{
			if (!(X12Model.GetComponent<Animation>()["LowerMainGear"].normalizedTime > 0))
			{
				X12Animations.lowerMainGear();
				MainGearActive = true;
				X12Animations.lowerOuterGear();
				GearSprite.sprite = GearActiveSprite;
				StartCoroutine(ToggleGearIndicator());
			}
		}
	}
	//Extend/retract landing hook button
	public void ToggleHook()
	{
		if (HookActive == true)
		{
			// The hook uses the same guard pattern with the LowerTailhook clip.
			if (!(X12Model.GetComponent<Animation>()["LowerTailhook"].normalizedTime <= 1))
			{
				X12Animations.raiseTailhook();
				HookActive = false;
				HookSprite.sprite = HookInactiveSprite;
			}
		}
		else
		{
			if (!(X12Model.GetComponent<Animation>()["LowerTailhook"].normalizedTime > 0))
			{
				X12Animations.lowerTailhook();
				HookActive = true;
				HookSprite.sprite = HookActiveSprite;
			}
		}
	}

	IEnumerator ToggleGearIndicator()
	{
		// WaitForSeconds counts scaled time, so this wait stalls while timeScale is 0.
		yield return new WaitForSeconds (2.0F);
		if (MainGearActive)
		{
			GearIndicator.SetActive(true);
			SweepInstTextObj.SetActive(false);
		}
		else
		{
			GearIndicator.SetActive(false);
			SweepInstTextObj.SetActive(true);
		}
	}
}
