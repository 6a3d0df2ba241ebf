/*
 * Runs an interactive Oersted experiment: Start subscribes to the battery, switch, rheostat, field
 * detector and clickable field objects, and the handlers then drive the electron and field
 * animations, field rings, compass needle and iron-filing sheet. The handlers read shared state
 * (switch position, battery polarity, rheostat factor and whether the compass is in the field) to
 * choose plus, minus or natural pointing. A battery turn stops the effects at its start and
 * restarts them with the new polarity at its end, and the first switch-on raises onRun once.
 */
using UnityEngine;
using System;
using System.Linq;

public class OerstedMachine2 : MonoBehaviour
{
    public OerstedMachine2Battery battery;
    public OerstedMachine2Switcher switcher;
    public OerstedMachine2MagneticField magneticField;
    public OerstedMachine2Rheostat rheostat;
    public OerstedMachine2Compass compass;
    public GameObject sysntheticPolar;
    public GameObject magneticFieldAnimObject;
    public GameObject plusElectrons;
    public GameObject minusEletrons;
    public OerstedMachine2FieldCircle magneticFieldCircle1;
    public OerstedMachine2FieldCircle magneticFieldCircle2;
    public GameObject magneticFieldCilinders;
    public OerstedMachine2SawSheet sawSheet;

    /// <summary>
    /// Set from the field detector's in and out events and read when the switch or battery changes,
    /// to decide whether the compass follows the synthetic pole.
    /// </summary>
    private bool compassInField = false;

    /// <summary>
    /// The empty default lets CheckStarted invoke it without a null check.
    /// </summary>
    public System.Action onRun = () => { };
    private bool isRunStarted = false;
    // Use this for initialization
    void Start()
    {
        battery.onChange += () => OnBatteryChange();
        battery.onStartChange += () => OnBatteryStartChange();
        battery.onEndChange += () => OnBatteryEndChange();

        switcher.onSwitch += (bool obj) => onSwitcherChange(obj);

        rheostat.onChange += (float obj) => OnRheostatChange(obj);

        magneticField.onCompassMoveInField += () => OnCompassFieldTrigger(true);
        magneticField.onCompassMoveOutField += () => OnCompassFieldTrigger(false);
        magneticField.compass = compass;

        // All three clickable field objects share one handler that toggles the cylinder view.
        magneticFieldCircle1.gameObject.GetComponent<ClickOnObject>().action += () => ClickOnMagneticCircle();
        magneticFieldCircle2.gameObject.GetComponent<ClickOnObject>().action += () => ClickOnMagneticCircle();
        magneticFieldCilinders.gameObject.GetComponent<ClickOnObject>().action += () => ClickOnMagneticCircle();
    }

    void ClickOnMagneticCircle()
    {
        if (magneticFieldCilinders.active)
            magneticFieldCilinders.SetActive(false);
        else
            magneticFieldCilinders.SetActive(true);


    }
    // Update is called once per frame
    void Update()
    {

    }

    void OnBatteryChange()
    {

    }

    void OnBatteryStartChange()
    {
        // The needle goes back to natural pointing during the turn even while current flows;
        // OnBatteryEndChange then sets the new polarity.
        if (switcher.IsSwitched)
        {
            StopElectrons();
        }

        compass.naturalPolar = true;
        compass.syntheticPolar = null;
        compass.SetStandart();
    }

    void OnBatteryEndChange()
    {
        if (switcher.IsSwitched)
        {
            StartElectrons();
        }

        // By now the battery has already flipped IsPlus, so the compass takes the new polarity.
        if (compassInField)
        {
            compass.naturalPolar = false;
            compass.syntheticPolar = sysntheticPolar;
            if (battery.IsPlus)
                compass.SetPlus();
            else
                compass.SetMinus();
        }
    }

    void onSwitcherChange(bool _switch)
    {
        if (_switch)
        {
            StartElectrons();
            if (compassInField)
            {
                compass.naturalPolar = false;
                compass.syntheticPolar = sysntheticPolar;
                if (battery.IsPlus)
                    compass.SetPlus();
                else
                    compass.SetMinus();
            }

            sawSheet.isWorking = true;

            // Each pass moves a different share of filings onto rings, and filings that the final
            // rheostat-based pass leaves alone keep positions from these earlier passes.
            sawSheet.FORCE = 12;
            sawSheet.ForceReposition();
            sawSheet.FORCE = 11;
            sawSheet.ForceReposition();
            sawSheet.FORCE = 10;
            sawSheet.ForceReposition();
            sawSheet.FORCE = 9;
            sawSheet.ForceReposition();
            // Lerp maps the factor 0..1 to FORCE 12..3: factor 0.5 gives 7.5, cast to 7.
            sawSheet.FORCE = (int)Mathf.Lerp(12f, 3f, rheostat.FACTOR);
            sawSheet.ForceReposition();

            CheckStarted();
        }
        else
        {
            StopElectrons();
            if (compassInField)
            {
                compass.naturalPolar = true;
                compass.syntheticPolar = null;
                compass.SetStandart();
            }

            // Reset puts the filings back at fresh random positions; isWorking false then stops
            // the sheet's Update from re-laying them.
            sawSheet.Reset();
            sawSheet.isWorking = false;
        }
    }

    void StartElectrons()
    {
        GameObject electrons = GetElectronsGameObject();
        electrons.SetActive(true);
        electrons.GetComponent<Animation>().Play();
        // Speed rises with the rheostat: 0.75 at factor 0, 1.75 at factor 1.
        electrons.GetComponent<Animation>()["Take 001"].speed = 0.75f + rheostat.FACTOR;

        magneticFieldAnimObject.SetActive(true);
        magneticFieldAnimObject.GetComponent<Animation>().Play();
        float speed = 1;
        // A plus battery plays the field animation backwards, reversing its shown direction.
        if (battery.IsPlus)
            speed = -1;
        magneticFieldAnimObject.GetComponent<Animation>()["Take 001"].speed = speed * (0.75f + rheostat.FACTOR);

        magneticFieldCircle1.gameObject.SetActive(true);
        // Set through the field rather than SetScaleRate, so the ring applies it in its own next
        // Update.
        magneticFieldCircle1.SCALE_RATE = 1f + rheostat.FACTOR;
        if (battery.IsPlus)
            magneticFieldCircle1.SetPlus();
        else
            magneticFieldCircle1.SetMinus();

        magneticFieldCircle2.gameObject.SetActive(true);
        magneticFieldCircle2.SCALE_RATE = 1f + rheostat.FACTOR;
        if (battery.IsPlus)
            magneticFieldCircle2.SetPlus();
        else
            magneticFieldCircle2.SetMinus();
    }

    void StopElectrons()
    {
        GameObject electrons = GetElectronsGameObject();
        electrons.SetActive(false);
        electrons.GetComponent<Animation>().Stop();

        magneticFieldAnimObject.SetActive(false);
        magneticFieldAnimObject.GetComponent<Animation>().Stop();

        magneticFieldCircle1.gameObject.SetActive(false);
        magneticFieldCircle2.gameObject.SetActive(false);

        // The cylinders are hidden here but not shown by StartElectrons; only a click brings them
        // back.
        magneticFieldCilinders.SetActive(false);
    }

    void OnRheostatChange(float factor)
    {
        GameObject electrons = GetElectronsGameObject();
        // The handle moves before raising its change, so rheostat.FACTOR used below equals factor.
        electrons.GetComponent<Animation>()["Take 001"].speed = 0.75f + factor;

        float speed = 1;
        if (battery.IsPlus)
            speed = -1;
        magneticFieldAnimObject.GetComponent<Animation>()["Take 001"].speed = speed * (0.75f + rheostat.FACTOR);

        magneticFieldCircle1.SetScaleRate(1f + rheostat.FACTOR);
        if (battery.IsPlus)
            magneticFieldCircle1.SetPlus();
        else
            magneticFieldCircle1.SetMinus();

        magneticFieldCircle2.SetScaleRate(1f + rheostat.FACTOR);
        if (battery.IsPlus)
            magneticFieldCircle2.SetPlus();
        else
            magneticFieldCircle2.SetMinus();

        // Only FORCE changes here; the sheet's Update re-lays the filings on its next frame if
        // isWorking is set.
        sawSheet.FORCE = (int)Mathf.Lerp(12f, 3f, factor);

        // Cylinder width grows from 2.3 to 4.6 as the factor goes from 0 to 1, while the height
        // stays 3.73.
        magneticFieldCilinders.transform.localScale = new Vector3(2.3f * (1 + factor), 3.73f, 2.3f * (1 + factor));
    }

    void OnCompassFieldTrigger(bool isIn)
    {
        // Entering changes the needle only while current flows; leaving always returns it to
        // natural pointing.
        if (isIn)
        {
            if (switcher.IsSwitched)
            {
                compass.naturalPolar = false;
                compass.syntheticPolar = sysntheticPolar;
                if (battery.IsPlus)
                    compass.SetPlus();
                else
                    compass.SetMinus();
            }
            compassInField = true;
        }
        else
        {
            compass.naturalPolar = true;
            compass.syntheticPolar = null;
            compass.SetStandart();
            compassInField = false;
        }
    }

    /// <summary>
    /// Plus and minus polarity use separate electron objects, chosen by the polarity at call time;
    /// during a battery turn IsPlus still holds the old value, so StopElectrons stops the old set.
    /// </summary>
    private GameObject GetElectronsGameObject()
    {
        if (battery.IsPlus)
            return plusElectrons;
        else
            return minusEletrons;
    }

    public void Active(bool val)
    {
        // GetComponentsInChildren without arguments covers this object and its active descendants.
        GetComponentsInChildren<Collider>().ToList().ForEach(x =>
        {
            x.enabled = val;
        });
    }

    private void CheckStarted()
    {
        if (!isRunStarted)
        {
            onRun();
            isRunStarted = true;
        }
    }
}
