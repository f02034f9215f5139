using UnityEngine;

public class KillMusic : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Needs an object tagged MenuMusic with an AudioSource.
		GameObject.FindGameObjectWithTag ("MenuMusic").GetComponent<AudioSource> ().Stop ();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void StartMusic()
	{
		// AudioListener.pause is global, so it is cleared first or the restarted music stays
		// silent.
		AudioListener.pause = false;
		GameObject.FindGameObjectWithTag ("MenuMusic").GetComponent<AudioSource> ().Play ();
	}
}
