/*
 * Steps through a guided tour. Index selects the one entry of Locations and Text that is shown.
 * Next and Previous move it by one while playing a camera pan on AnimationAxis, and ResetView
 * jumps back to entry 0. Locations and Text are indexed in parallel, so Text needs at least as
 * many entries as Locations. Moving off entry 0 freezes TouchInterface so free rotation is blocked
 * during the tour, and returning to 0 unfreezes it. Each pan clip is the move from step i to step
 * i+1: Next plays it forward from time 0, and Previous plays it backwards from time 1.0.
 */
using UnityEngine;
using UnityEngine.UI;

public class ExploreAmbition : MonoBehaviour {

	public GameObject[] Text;
	public GameObject[] Locations;
	public GameObject NextButton;
	public GameObject PreviousButton;
	public TouchModelInteraction TouchInterface;
	public GameObject HorizontalAxis;
	public GameObject VerticalAxis;
	public GameObject AnimationAxis;
	public int Index;
	public ScrollRect ScrollArea;
	
	// Use this for initialization
	void Start () {
		// Start only resets Index and does not activate entry 0, so the scene must start with
		// entry 0 shown and the rest hidden.
		Index = 0;
		PreviousButton.SetActive (false);
		AnimationAxis.GetComponent<Animation> () ["PanIntro"].time = 0.0F;
		AnimationAxis.GetComponent<Animation> () ["PanIntro"].speed = 1;
		AnimationAxis.GetComponent<Animation> ().Play ("PanIntro");
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	//Next button
	public void Next()
	{
		// With 8 locations, Next acts while Index is 0 to 6 and the last press reaches 7.
		if (Index < Locations.Length-1) {
			Locations [Index].SetActive (false);
			Text [Index].SetActive (false);

			// Before the first pan, the axes lose any rotation and vertical scale left over from
			// free viewing.
			if (Index == 0) {
				TouchInterface.Freeze = true;
				HorizontalAxis.transform.eulerAngles = Vector3.zero;
				VerticalAxis.transform.eulerAngles = Vector3.zero;
				VerticalAxis.transform.localScale = new Vector3 (1.0F, 1.0F, 1.0F);
				AnimationAxis.GetComponent<Animation> () ["PanToQuarterdeck"].time = 0.0F;
				AnimationAxis.GetComponent<Animation> () ["PanToQuarterdeck"].speed = 1;
				AnimationAxis.GetComponent<Animation> ().Play ("PanToQuarterdeck");
			} else if (Index == 1) {
				AnimationAxis.GetComponent<Animation> () ["PanToReadyRoom"].time = 0.0F;
				AnimationAxis.GetComponent<Animation> () ["PanToReadyRoom"].speed = 1;
				AnimationAxis.GetComponent<Animation> ().Play ("PanToReadyRoom");
			} else if (Index == 2) {
				AnimationAxis.GetComponent<Animation> () ["PanToJIC"].time = 0.0F;
				AnimationAxis.GetComponent<Animation> () ["PanToJIC"].speed = 1;
				AnimationAxis.GetComponent<Animation> ().Play ("PanToJIC");
			} else if (Index == 3) {
				AnimationAxis.GetComponent<Animation> () ["PanToJOC"].time = 0.0F;
				AnimationAxis.GetComponent<Animation> () ["PanToJOC"].speed = 1;
				AnimationAxis.GetComponent<Animation> ().Play ("PanToJOC");
			} else if (Index == 4) {
				AnimationAxis.GetComponent<Animation> () ["PanToHangarBays"].time = 0.0F;
				AnimationAxis.GetComponent<Animation> () ["PanToHangarBays"].speed = 1;
				AnimationAxis.GetComponent<Animation> ().Play ("PanToHangarBays");
			} else if (Index == 5) {
				AnimationAxis.GetComponent<Animation> () ["PanToMessDeck"].time = 0.0F;
				AnimationAxis.GetComponent<Animation> () ["PanToMessDeck"].speed = 1;
				AnimationAxis.GetComponent<Animation> ().Play ("PanToMessDeck");
			} else if (Index == 6) {
				AnimationAxis.GetComponent<Animation> () ["PanToBerthing"].time = 0.0F;
				AnimationAxis.GetComponent<Animation> () ["PanToBerthing"].speed = 1;
				AnimationAxis.GetComponent<Animation> ().Play ("PanToBerthing");
			}

			// Index advances only after the clip is chosen, so the clip is picked by the step
			// being left.
			Index += 1;
			Locations [Index].SetActive (true);
			Text [Index].SetActive (true);
			// ScrollArea is pointed at the visible text so scrolling acts on the current panel.
			ScrollArea.content = Text [Index].GetComponent<RectTransform> ();
			if (Index == Locations.Length - 1) {
				NextButton.SetActive (false);
			}

			PreviousButton.SetActive (true);

		}
	}

	//Previous button
	public void Previous()
	{
		if (Index > 0) {
			Locations [Index].SetActive (false);
			Text [Index].SetActive (false);
				// Index drops before the clip is chosen, so the clip is the same one Next played
				// to leave this step, now run in reverse.
				Index -= 1;
			Locations [Index].SetActive (true);
			Text [Index].SetActive (true);
			ScrollArea.content = Text [Index].GetComponent<RectTransform> ();

			if (Index == 0) {
				TouchInterface.Freeze = false;
				PreviousButton.SetActive (false);
				AnimationAxis.GetComponent<Animation> () ["PanToQuarterdeck"].time = 1.0F;
				AnimationAxis.GetComponent<Animation> () ["PanToQuarterdeck"].speed = -1;
				AnimationAxis.GetComponent<Animation> ().Play ("PanToQuarterdeck");
			} else if (Index == 1) {
				AnimationAxis.GetComponent<Animation> () ["PanToReadyRoom"].time = 1.0F;
				AnimationAxis.GetComponent<Animation> () ["PanToReadyRoom"].speed = -1;
				AnimationAxis.GetComponent<Animation> ().Play ("PanToReadyRoom");
			} else if (Index == 2) {
				AnimationAxis.GetComponent<Animation> () ["PanToJIC"].time = 1.0F;
				AnimationAxis.GetComponent<Animation> () ["PanToJIC"].speed = -1;
				AnimationAxis.GetComponent<Animation> ().Play ("PanToJIC");
			} else if (Index == 3) {
				AnimationAxis.GetComponent<Animation> () ["PanToJOC"].time = 1.0F;
				AnimationAxis.GetComponent<Animation> () ["PanToJOC"].speed = -1;
				AnimationAxis.GetComponent<Animation> ().Play ("PanToJOC");
			} else if (Index == 4) {
				AnimationAxis.GetComponent<Animation> () ["PanToHangarBays"].time = 1.0F;
				AnimationAxis.GetComponent<Animation> () ["PanToHangarBays"].speed = -1;
				AnimationAxis.GetComponent<Animation> ().Play ("PanToHangarBays");
			} else if (Index == 5) {
				AnimationAxis.GetComponent<Animation> () ["PanToMessDeck"].time = 1.0F;
				AnimationAxis.GetComponent<Animation> () ["PanToMessDeck"].speed = -1;
				AnimationAxis.GetComponent<Animation> ().Play ("PanToMessDeck");
			} else if (Index == 6) {
				AnimationAxis.GetComponent<Animation> () ["PanToBerthing"].time = 1.0F;
				AnimationAxis.GetComponent<Animation> () ["PanToBerthing"].speed = -1;
				AnimationAxis.GetComponent<Animation> ().Play ("PanToBerthing");
			}
			// After stepping back there is always a later entry, so Next is shown again.
			NextButton.SetActive (true);
		}
	}

	//Reset animation and text
	public void ResetView()
	{
		// ResetView can be called from any step. It does not undo each pan but plays PanToStart
		// backwards from time 1.0.
		TouchInterface.Freeze = false;
		Locations [Index].SetActive (false);
		Text [Index].SetActive (false);
		Index = 0;
		Locations [Index].SetActive (true);
		Text [Index].SetActive (true);
		ScrollArea.content = Text [Index].GetComponent<RectTransform> ();
		PreviousButton.SetActive (false);
		NextButton.SetActive (true);
		AnimationAxis.GetComponent<Animation> () ["PanToStart"].time = 1.0F;
		AnimationAxis.GetComponent<Animation> () ["PanToStart"].speed = -1;
		AnimationAxis.GetComponent<Animation> ().Play ("PanToStart");
	}
}
