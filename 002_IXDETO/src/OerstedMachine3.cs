/*
 * Subscribes in Start to the switch, the battery and the clickable field objects, and turns the
 * switch state into visible effects. Switching on shows and plays the electron objects for the
 * battery's current polarity, shows the field circles rotated for that polarity, restores the
 * cylinder and turns the compass arrow. Switching off hides all of it and returns the arrow to its
 * standard position. While the switch is on, a battery change is wrapped in a stop and a start, so
 * the effects follow the new polarity. onRun fires once, on the first switch event.
 */
using UnityEngine;
using System;

public class OerstedMachine3 : MonoBehaviour {

    public GameObject plusWireElectrons;
    public GameObject plusConductorElectrons;

    public GameObject minusWireElectrons;
    public GameObject minusConductorElectrons;

    public OerstedMachine2Switcher switcher;
    public OerstedMachine2Battery battery;
    public OerstedMachine3Compass compass;

    public GameObject magneticFieldCircle1;
    public GameObject magneticFieldCircle2;

    public GameObject magneticFieldCilynder;

    public GameObject artificialNorth;

    /// <summary>
    /// Remembers whether the cylinder was shown, so StartAnimations brings it back after a stop; it
    /// is false by default, so the cylinder starts hidden.
    /// </summary>
    private bool magneticCilindrState;

    private Quaternion magneticCircleRotationPLUS = Quaternion.Euler(0,90,90);
    private Quaternion magneticCircleRotationMINUS = Quaternion.Euler(0, -90, 90);

    /// <summary>
    /// Raised once from CheckStarted, on the first switch event in either direction.
    /// </summary>
    public Action onRun = () => { };

    private bool isRunStarted = false;

	// Use this for initialization
	void Start () {
        switcher.onSwitch += (_switch) => { this.OnSwitch(_switch); };
        battery.onStartChange += () => { this.OnStartBatteryChange(); };
        battery.onEndChange += () => { this.OnEndBatteryChange(); };
        magneticFieldCircle1.GetComponent<ClickOnObject>().action += () => { this.ClickOnMagneticCircle(); };
        magneticFieldCircle2.GetComponent<ClickOnObject>().action += () => { this.ClickOnMagneticCircle(); };
        magneticFieldCilynder.GetComponent<ClickOnObject>().action += () => { this.ClickOnMagneticCircle(); };
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    private void OnSwitch(bool _switch)
    {
        if (_switch)
        {
            StartAnimations();
            
        }
        else
        {
            StopAnimations();
        }
        CheckStarted();
    }

    private void StartAnimations()
    {
        GameObject wireElectrons = GetWireElectronsGameObject();
        wireElectrons.GetComponent<Animation>().Play();
        wireElectrons.SetActive(true);
        GameObject conductorElectrons = GetConductorElectronsGameObject();
        conductorElectrons.GetComponent<Animation>().Play();
        conductorElectrons.SetActive(true);

        magneticFieldCircle1.SetActive(true);
        magneticFieldCircle2.SetActive(true);
        magneticFieldCircle1.transform.localRotation = this.GetMagneticCircleRotation();
        magneticFieldCircle2.transform.localRotation = this.GetMagneticCircleRotation();

        magneticFieldCilynder.SetActive(magneticCilindrState);

        // Arrow direction depends on both polarity and compass orientation: plus with the compass
        // down, or minus with it up, points north; the other two cases point south.
        if (battery.IsPlus)
        {
            if (compass.IsDown)
            {
                compass.ArrowToNorth();
            }
            else
            {
                compass.ArrowToSouth();
            }
            
        }
        else
        {
            if (compass.IsDown)
            {
                compass.ArrowToSouth();
            }
            else
            {
                compass.ArrowToNorth();
            }
        }
    }

    private void StopAnimations()
    {
        GameObject wireElectrons = GetWireElectronsGameObject();
        wireElectrons.GetComponent<Animation>().Stop();
        wireElectrons.SetActive(false);
        GameObject conductorElectrons = GetConductorElectronsGameObject();
        conductorElectrons.GetComponent<Animation>().Stop();
        conductorElectrons.SetActive(false);

        magneticFieldCircle1.SetActive(false);
        magneticFieldCircle2.SetActive(false);
        magneticFieldCilynder.SetActive(false);

        compass.ArrowToStandart();
    }

    /// <summary>
    /// StopAnimations reads battery.IsPlus when it runs, so it hides the objects for the polarity
    /// current at the start of the change.
    /// </summary>
    private void OnStartBatteryChange() {
        if (switcher.IsSwitched)
        {
            this.StopAnimations();
        }
    }

    /// <summary>
    /// Restarting after the change picks the objects, circle rotation and arrow for the new
    /// polarity; nothing happens while the switch is off.
    /// </summary>
    private void OnEndBatteryChange()
    {
        if (switcher.IsSwitched)
        {
            this.StartAnimations();
        }
        
    }

    private GameObject GetWireElectronsGameObject()
    {
        if (battery.IsPlus)
        {
            return plusWireElectrons;
        }
        else
        {
            return minusWireElectrons;
        }
    }

    private GameObject GetConductorElectronsGameObject()
    {
        if (battery.IsPlus)
        {
            return plusConductorElectrons;
        }
        else
        {
            return minusConductorElectrons;
        }
    }

    private Quaternion GetMagneticCircleRotation()
    {
        if (battery.IsPlus)
        {
            return magneticCircleRotationPLUS;
        }
        else
        {
            return magneticCircleRotationMINUS;
        }
    }

    private void ClickOnMagneticCircle()
    {
        // All three field objects share this toggle, and the result is saved so the state outlives
        // StopAnimations hiding the cylinder.
        magneticFieldCilynder.SetActive(!magneticFieldCilynder.active);
        magneticCilindrState = magneticFieldCilynder.active;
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
