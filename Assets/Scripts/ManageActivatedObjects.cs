using UnityEngine;

public class ManageActivatedObjects : MonoBehaviour {

	public GameObject [] ActivateObjects;
	public GameObject [] DeactivateObjects;

	// Use this for initialization
	void Start () {
		foreach(GameObject SelectedObject in ActivateObjects)
		{
			SelectedObject.SetActive(true);
		}

		// Deactivation runs after activation, so an object listed in both arrays ends inactive.
		foreach(GameObject SelectedObject in DeactivateObjects)
		{
			SelectedObject.SetActive(false);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
