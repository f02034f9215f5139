/*
 * Measures the player aircraft's distance from centerPoint, then shows a warning or calls Crash
 * when that distance crosses the set limits. In normal mode, both tests fire when the player is
 * farther than the limits. With proximity set, the tests invert and fire when the player is closer
 * than the limits. Both warning texts are switched together, with warningText's state used as the
 * record of which is showing.
 */
using UnityEngine;

public class WorldBoundary : MonoBehaviour
{
    private GameObject playerAircraft;
    private AppControls appController;

    public GameObject centerPoint;
    public GameObject warningText;
    public GameObject fourThreeWarningText;

    public int warningDistance = 92000;
    public int boundaryDistance = 100000;

    public bool proximity;

    private void Start()
    {
        playerAircraft = GameObject.FindGameObjectWithTag("PlayerAircraft");
        appController = GameObject.FindGameObjectWithTag("AppController").GetComponent<AppControls>();
    }

    void FixedUpdate()
    {
        // Checked only in physics steps where AppControls.TimeIndex equals 60.
        if(AppControls.TimeIndex == 60)
        {
            UpdateDistance();
        }
    }

    public void UpdateDistance()
    {

        float distanceToBoundary = Vector3.Distance(playerAircraft.transform.position, centerPoint.transform.position);

        if (!proximity)
        {
            // With the defaults, a distance of 95000 shows the warning and anything beyond 100000
            // calls Crash. A distance exactly at warningDistance leaves the text as it is.
            if (distanceToBoundary > warningDistance && !warningText.activeInHierarchy)
            {
                warningText.SetActive(true);
                fourThreeWarningText.SetActive(true);
            }

            if (distanceToBoundary < warningDistance && warningText.activeInHierarchy)
            {
                warningText.SetActive(false);
                fourThreeWarningText.SetActive(false);
            }

            if (distanceToBoundary > boundaryDistance)
            {
                appController.Crash();
            }
        }
        else
        {
            if (distanceToBoundary < warningDistance && !warningText.activeInHierarchy)
            {
                warningText.SetActive(true);
                fourThreeWarningText.SetActive(true);
            }

            if (distanceToBoundary > warningDistance && warningText.activeInHierarchy)
            {
                warningText.SetActive(false);
                fourThreeWarningText.SetActive(false);
            }

            // With the defaults, any distance under 92000 also crashes. A warning therefore comes
            // first only if boundaryDistance is below warningDistance.
            if (distanceToBoundary < boundaryDistance)
            {
                appController.Crash();
            }
        }

    }

}
