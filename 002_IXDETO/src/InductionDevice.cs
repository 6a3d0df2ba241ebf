/*
 * Coordinates the induction demo. Start hooks the magnet's move-in and move-out events so that
 * each one also drives the magnetic field and whichever wire's electrons are current. NextStage,
 * PreviousStage and SetStage pick a Stage, freeze the magnet, silence the ammeter briefly, apply
 * that stage's setup and then release the magnet. Each stage setup resets the field and arrows,
 * then picks the active wire, the magnet count, the animation clip and the speed factors for the
 * field, the electrons and the ammeter.
 */
using UnityEngine;
using System;

public class InductionDevice : MonoBehaviour {

    public InductionDeviceElectrons firstWire;
    public InductionDeviceElectrons secondWire;
    public InductionDeviceMagnet magnet;
    public InductionDeviceAMMeter ammeter;
    public InductionDeviceMagneticField magneticField;
    public bool useSecondWire;
    /// <summary>
    /// The wire that receives magnet events; the stage setups switch it between firstWire and
    /// secondWire.
    /// </summary>
    private InductionDeviceElectrons currentElectrons;

    private Stage mStage;

	// Use this for initialization
	void Start () {
        // The delegates call methods that read currentElectrons at call time, so a later wire
        // switch takes effect without subscribing again.
        magnet.onStartMoveOut += delegate
        {
            StartMoveOut();
        };
        magnet.onStartMoveIn += delegate
        {
            StartMoveIn();
        };
        currentElectrons = firstWire;
	}

    private void StartMoveOut() {
        magneticField.StartMoveOut();
        currentElectrons.StartMoveOut();
    }

    private void StartMoveIn()
    {
        magneticField.StartMoveIn();
        currentElectrons.StartMoveIn();
    }
    

    public void NextStage() {

        // Steps forward with wrap-around: from ROTATE_MAGNET (4) the value becomes 5, which equals
        // the five Stage names, so it returns to BASE (0).
        int current = (int)mStage;
        current++;
        if (current >= Enum.GetNames(typeof(Stage)).Length)
            current = 0;
        mStage = (Stage)current;

        // Setting Stop clears the magnet's speed samples and re-reads its baseline distance, so
        // motion from the old stage does not carry into the new one; it is released only after the
        // setup.
        magnet.Stop = true;
        // The ammeter holds its needle at zero for the default 0.3 seconds across the switch.
        ammeter.DontReaction();
        switch (mStage)
        {
            case Stage.BASE: SetStageBase(); break;
            case Stage.TWO_MAGNETS: SetStageTwoBase(); break;
            case Stage.OTHER_COIL: SetStageOtherCoil(); break;
            case Stage.SPEED_MAGNET: SetStageSpeedMagnet(); break;
            case Stage.ROTATE_MAGNET: SetStageRotateMagnet(); break;
            default: break;
        }
        magnet.Stop = false;
    }

    public void SetStage(int number)
    {
        // Numbers at or above the Stage count fall back to BASE; for example, 7 selects BASE.
        int current = number;
        if (current >= Enum.GetNames(typeof(Stage)).Length)
            current = 0;
        mStage = (Stage)current;

        magnet.Stop = true;
        ammeter.DontReaction();
        switch (mStage)
        {
            case Stage.BASE: SetStageBase(); break;
            case Stage.TWO_MAGNETS: SetStageTwoBase(); break;
            case Stage.OTHER_COIL: SetStageOtherCoil(); break;
            case Stage.SPEED_MAGNET: SetStageSpeedMagnet(); break;
            case Stage.ROTATE_MAGNET: SetStageRotateMagnet(); break;
            default: break;
        }
        magnet.Stop = false;
    }

    public void PreviousStage()
    {
        // Steps back with wrap-around: from BASE, -1 becomes 4, which is ROTATE_MAGNET.
        int current = (int)mStage;
        current--;
        if (current < 0)
            current = Enum.GetNames(typeof(Stage)).Length - 1;
        mStage = (Stage)current;

        magnet.Stop = true;
        ammeter.DontReaction();
        switch (mStage)
        {
            case Stage.BASE: SetStageBase(); break;
            case Stage.TWO_MAGNETS: SetStageTwoBase(); break;
            case Stage.OTHER_COIL: SetStageOtherCoil(); break;
            case Stage.SPEED_MAGNET: SetStageSpeedMagnet(); break;
            case Stage.ROTATE_MAGNET: SetStageRotateMagnet(); break;
            default: break;
        }
        magnet.Stop = false;
    }

    private void SetStageBase() {
        // The resets run before currentElectrons is reassigned, so they clear the wire that was
        // active in the previous stage.
        magneticField.Reset();
        currentElectrons.Reset();
        firstWire.gameObject.SetActive(true);
        secondWire.gameObject.SetActive(false);
        currentElectrons = firstWire;
        magnet.SetOneMagnet();
        magnet.SetBaseAnimation();
        magneticField.Set1XScale();
        currentElectrons.Set1XSpeed();
        ammeter.Set1XSpeed();
    }
    private void SetStageTwoBase() {  
        magneticField.Reset();
        currentElectrons.Reset();
        firstWire.gameObject.SetActive(true);
        secondWire.gameObject.SetActive(false);
        currentElectrons = firstWire;
        magnet.SetTwoMagnet();
        magnet.SetBaseAnimation();
        // The two-magnet stage doubles the field scale and the electron speed, and raises the
        // ammeter factor from 3 to 5.
        magneticField.Set2XScale();
        currentElectrons.Set2XSpeed();
        ammeter.Set2XSpeed();
    }
    private void SetStageOtherCoil() {
        magneticField.Reset();
        currentElectrons.Reset();
        firstWire.gameObject.SetActive(false);
        secondWire.gameObject.SetActive(true);
        currentElectrons = secondWire;
        magnet.SetOneMagnet();
        magnet.SetBaseAnimation();
        magneticField.Set1XScale();
        currentElectrons.Set1XSpeed();
        ammeter.Set1XSpeed();
    }
    private void SetStageSpeedMagnet() {
        magneticField.Reset();
        currentElectrons.Reset();
        firstWire.gameObject.SetActive(true);
        secondWire.gameObject.SetActive(false);
        currentElectrons = firstWire;
        magnet.SetOneMagnet();
        magnet.SetChangingSpeedAnimation();
        magneticField.Set1XScale();
        currentElectrons.Set1XSpeed();
        ammeter.Set1XSpeed();
    }
    private void SetStageRotateMagnet() {
        magneticField.Reset();
        currentElectrons.Reset();
        firstWire.gameObject.SetActive(true);
        secondWire.gameObject.SetActive(false);
        currentElectrons = firstWire;
        magnet.SetOneMagnet();
        magnet.SetRotateAnimation();
        magneticField.Set1XScale();
        currentElectrons.Set1XSpeed();
        ammeter.Set1XSpeed();
    }

	// Update is called once per frame
	void Update () {
	
	}

    public enum Stage {
        BASE = 0,
        TWO_MAGNETS = 1,
        OTHER_COIL = 2,
        SPEED_MAGNET = 3,
        ROTATE_MAGNET = 4
    }
}
