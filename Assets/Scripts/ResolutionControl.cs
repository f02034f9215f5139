using UnityEngine;

/// <summary>
/// Shows one of the two UI canvases based on the main camera's aspect ratio at startup only.
/// </summary>
public class ResolutionControl : MonoBehaviour
{
    public GameObject FourThreeCanvas;
    public GameObject SixteenNineCanvas;

    // Start is called before the first frame update
    void Start()
    {
        // Any aspect of 1.5 or more, for example 16:10 at 1.6, uses the 16:9 canvas. The 1.7 test
        // is already covered by the 1.5 test.
        if (Camera.main.aspect >= 1.7 || Camera.main.aspect >= 1.5)
        {
            // SixteenNineResolution
            SixteenNineCanvas.SetActive(true);
            FourThreeCanvas.SetActive(false);
        }
        else
        { // FourThreeResolution
            FourThreeCanvas.SetActive(true);
            SixteenNineCanvas.SetActive(false);
        }
    }
    
    // Update is called once per frame
    void Update()
    {
        
    }
}
