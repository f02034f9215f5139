/*
 * Stores the chosen mission in static fields that survive the scene change, shows the loading
 * screen and loads scene 2, where AppControls.Start reads MissionID.
 */
using UnityEngine;

public class SceneManager : MonoBehaviour {

	public static bool MissionSelected = false;
	public static int MissionID;
	public GameObject LoadingScreen;

	public void LoadScene (int SelectedMission) {
		MissionSelected = true;
		MissionID = SelectedMission;
		LoadingScreen.SetActive (true);
		Application.LoadLevel(2);
	}
}
