/*
 * Each frame, turns the gun's state into an integer dose and shows it on a TextMesh. If neither
 * the live-stream flag nor the normal-background flag is set, it shows GunLogic.resultPower, the
 * power after the plate. Otherwise it shows the raw power of whichever ray types are active.
 * Background mode then puts in a random reading. While L09_17Engine has paper or plumbum selected,
 * the current reading is also copied into that plate's slot.
 */
using UnityEngine;

public class DozimetrLogic : MonoBehaviour
{
    public GunLogic gunLogicObject;
    public TextMesh textDoseRadiation;
    public L09_17Engine mainEngine;
    public bool activateLiveStream;
    public bool activateMeasurementNormalBackground;
    public int dozimetrValue;
    public int paperDozimerValue;
    public int plumbumDozimetrValue;
    float time;
    float _Time;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (!activateLiveStream && !activateMeasurementNormalBackground)
        {
            dozimetrValue = (int)gunLogicObject.resultPower;
            textDoseRadiation.text = dozimetrValue.ToString();
        }
        else
        {
            // These checks are not exclusive. When several ray flags are set, gamma beats beta and
            // beta beats alpha, because each later block overwrites dozimetrValue.
            if (gunLogicObject.activateAlphaRay)
            {
                dozimetrValue = (int)gunLogicObject.powerAlphaRay;
                textDoseRadiation.text = dozimetrValue.ToString();
                Debug.Log("pizdec");
            }
            if (gunLogicObject.activateBetaRay)
            {
                dozimetrValue = (int)gunLogicObject.powerBetaRay;
                textDoseRadiation.text = dozimetrValue.ToString();
            }
            if (gunLogicObject.activateGammaRay)
            {
                dozimetrValue = (int)gunLogicObject.powerGammaRay;
                textDoseRadiation.text = dozimetrValue.ToString();
            }
        }

        // Runs after the ray branch, so a random background reading replaces the value once more
        // than 0.05 s has built up. On the frames in between, the ray branch may still rewrite the
        // text.
        if (activateMeasurementNormalBackground)
        {
            _Time += Time.deltaTime;
            if(_Time > 0.05f)
            {
                _Time = 0f;
                // The cast truncates the float, so for example 37.8 is shown as 37.
                dozimetrValue = (int)Random.Range(20f, 50f);
                textDoseRadiation.text = dozimetrValue.ToString();
            }
        }

        // Copies the current reading every frame while a plate is selected.
        // L09_17Engine.ResetObject sets both slots back to 0.
        if (mainEngine.activatePaper)
        {
            paperDozimerValue = dozimetrValue;
        }
        if (mainEngine.activatePlumbum)
        {
            plumbumDozimetrValue = dozimetrValue;
        }
    }
}
