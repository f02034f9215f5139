using UnityEngine;

public class LoadSim : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Loads build index 3 as soon as this scene starts.
		Application.LoadLevel (3);
	}
}
