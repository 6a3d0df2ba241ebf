/*
 * Holds the emitter state: three ray-type flags with their powers, and resultPower, which
 * RayCastLazer writes and DozimetrLogic reads. Each frame, any set ray flag shows the particle
 * object. The one-shot activateDisableRays flag clears all three flags and hides the particles.
 */
using UnityEngine;

public class GunLogic : MonoBehaviour
{
    public bool activateAlphaRay;
    public bool activateBetaRay;
    public bool activateGammaRay;
    public bool activateDisableRays;
    public float powerAlphaRay = 100.0f;
    public float powerBetaRay = 200.0f;
    public float powerGammaRay = 150.0f;

    //power ray of lazer
    public float resultPower;
    private float dist = 20.0f;
    public PaperLogic paperLogicObject;
    public GameObject particledObject;

    // Start is called before the first frame update
    void Start()
    {
        particledObject.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        // Nothing in Update hides the particles when a flag is cleared elsewhere; only DisableRays
        // does.
        if (activateAlphaRay)
        {
            particledObject.SetActive(true);
        }
        if (activateBetaRay)
        {
            particledObject.SetActive(true);
        }
        if (activateGammaRay)
        {
            particledObject.SetActive(true);
        }
        if (activateDisableRays)
        {
            DisableRays();
            activateDisableRays = false;
        }
    }
    public void DisableRays()
    {
        activateAlphaRay = false;
        activateBetaRay = false;
        activateGammaRay = false;
        particledObject.SetActive(false);
    }
}
