using UnityEngine;

public class LoadingScreenIndex : MonoBehaviour {

	public int LoadingIndexNumber;

	// Use this for initialization
	void Start () {
		// Survives later scene loads, keeping LoadingIndexNumber with it.
		DontDestroyOnLoad(gameObject);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
