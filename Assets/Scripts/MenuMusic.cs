using UnityEngine;

public class MenuMusic : MonoBehaviour {

	public static MenuMusic instance { get; private set; }

	void Awake () {
		// Only the first instance is kept. A copy made when the menu scene loads again destroys
		// itself before playing, so the music does not restart.
		if (instance != null && instance != this)
		{
			Destroy (gameObject);
			return;
		} 
		else
		{
			instance = this;
		}

		GetComponent<AudioSource> ().Play ();
		// we don't want to loose this object during level loading.
		DontDestroyOnLoad(gameObject);
	}
}
