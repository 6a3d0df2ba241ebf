/*
 * Each frame, casts a 20-unit ray from this object and acts on whatever it hits, identified by
 * GameObject name. Hitting "Paper" or "Plumbum" writes the reduced power of each active ray into
 * GunLogic.resultPower and turns the dosimeter's live stream off. Hitting "dosimetr" turns the
 * live stream on, so DozimetrLogic shows raw ray power instead. A miss changes nothing, so
 * resultPower and the live-stream flag keep their last values.
 */
using UnityEngine;

public class RayCastLazer : MonoBehaviour
{
    public GunLogic gunLogicObject;
    public PaperLogic paperLogicObject;
    public PlumbumLogic plumbumLogicObject;
    public DozimetrLogic dozimetrLogicObject;
    private float dist = 20.0f;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // The direction is fixed to world +X rather than this object's own axis, so rotating the
        // object does not aim the ray.
        Ray r = new Ray(transform.position, new Vector3(1, 0, 0));
        RaycastHit hit;

        if (Physics.Raycast(r, out hit, dist))
        {
            // If several ray flags are set, each one overwrites resultPower in turn, and gamma's
            // value is the one that stays.
            if(hit.collider.gameObject.name == "Paper")
            {
                if (gunLogicObject.activateAlphaRay)
                {
                    gunLogicObject.resultPower = paperLogicObject.CalculatingPowerRays(gunLogicObject.powerAlphaRay);
                }
                if (gunLogicObject.activateBetaRay)
                {
                    gunLogicObject.resultPower = paperLogicObject.CalculatingPowerRays(gunLogicObject.powerBetaRay);
                }
                if (gunLogicObject.activateGammaRay)
                {
                    gunLogicObject.resultPower = paperLogicObject.CalculatingPowerRays(gunLogicObject.powerGammaRay);
                }
                dozimetrLogicObject.activateLiveStream = false;
            }
            if (hit.collider.gameObject.name == "Plumbum")
            {
                if (gunLogicObject.activateAlphaRay)
                {
                    gunLogicObject.resultPower = plumbumLogicObject.CalculatingPowerRays(gunLogicObject.powerAlphaRay);
                }
                if (gunLogicObject.activateBetaRay)
                {
                    gunLogicObject.resultPower = plumbumLogicObject.CalculatingPowerRays(gunLogicObject.powerBetaRay);
                }
                if (gunLogicObject.activateGammaRay)
                {
                    gunLogicObject.resultPower = plumbumLogicObject.CalculatingPowerRays(gunLogicObject.powerGammaRay);
                }
                dozimetrLogicObject.activateLiveStream = false;
            }
            // The name must match exactly, including case, or the live stream is never switched
            // on.
            if(hit.collider.gameObject.name == "dosimetr")
            {
                dozimetrLogicObject.activateLiveStream = true;
            }
        }
    }
}
