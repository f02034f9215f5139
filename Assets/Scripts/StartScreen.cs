using UnityEngine;

/// <summary>
/// Pauses through the app controller as soon as the start screen loads.
/// </summary>
public class StartScreen : MonoBehaviour
{
    public AppControls AppController;

    // Start is called before the first frame update
    void Start()
    {
        AppController.PauseGame();
    }
}
