/*
 * Base component for lab scenarios. Unity's Start, Update, OnEnable and OnDisable forward to
 * virtual Custom hooks that subclasses override. Shared helpers check parsed circuit segments
 * against expected element-name prefixes, read the ammeter, drive the voltmeter display and show
 * messages, with playground access through Playground.Instance.
 */
using System;
using System.Collections.Generic;
using CircuitLib;
using IXDETO.ThreeGenUI;
using UnityEngine;


public class PlaygroundCircuitLabController : MonoBehaviour
{
    protected const string VOLTMETER = "Voltmeter";
    protected const string RESISTOR = "Resistor";
    protected const string AMPERMETER = "Ammeter";
    protected const string LAMP = "Lamp";
    protected const string BATTERY = "Battery";
    protected const string SWITCHER = "Switcher";
    protected const string REOSTAT = "Reostat";

    protected enum BuildState
    {
        BuildFirst,
        BuildSecond,
        BuildThird,
        None
    }

    protected enum LabState
    {
        WaitMakeBuild,
        WaitFirstMeasure,
        WaitSecondMeasure,
        WaitThirdMeasure
    }


    protected BuildState currentBuildState = BuildState.BuildFirst;
    protected LabState currentLabState = LabState.WaitMakeBuild;

    /// <summary>
    /// These default to empty delegates, so they can be invoked without a null check.
    /// </summary>
    public Action OnFirstBuild = () => { };

    public Action OnSecondBuild = () => { };

    public Action OnThirdBuild = () => { };

    public void ActivatePlayground()
    {
        Playground.Instance.IsActived = true;
    }

    public void DeActivatePlayground()
    {
        Playground.Instance.IsActived = false;
    }

    public void Reset()
    {
        Playground.Instance.FullReset();
    }
    
    protected virtual void CustomStart()
    {
    }

    protected virtual void CustomUpdate()
    {
    }

    protected virtual void CustomOnDisable()
    {
    }

    protected virtual void CustomOnEnable()
    {
    }

    protected void SetCurrentVoltMeterToZero()
    {
        SetCurrentVoltMeterValue(0f);
    }

    /// <summary>
    /// Finds the first VoltmeterBehaviour in the scene and replaces its voltage source with a
    /// closure over value. Each read also writes the value, rounded to 2 decimals, to the second
    /// info label, so 3.14159 shows as "U = 3.14 В". UpdateIndicators then refreshes the display at
    /// once.
    /// </summary>
    protected void SetCurrentVoltMeterValue(float value)
    {
        VoltmeterBehaviour voltmeterBehaviour = FindObjectOfType<VoltmeterBehaviour>();
        voltmeterBehaviour.CustomVoltage = () =>
        {
            GUIManager.Instance.TextInfoSecond.label.text = string.Format("U = {0} В ", Math.Round(value, 2));
            return value;
        };
        voltmeterBehaviour.UpdateIndicators();
    }

    /// <summary>
    /// Order-independent: true when A meets the first condition and B the second, or the other way
    /// round.
    /// </summary>
    protected bool CheckSegmentPairWithConditions(Segment segmA, Segment segmB, string startWithA, string endWithA, string startWithB, string endWithB)
    {
        return (CheckSegmentWithCondition(segmA, startWithA, endWithA) && CheckSegmentWithCondition(segmB, startWithB, endWithB)) ||
               (CheckSegmentWithCondition(segmB, startWithA, endWithA) && CheckSegmentWithCondition(segmA, startWithB, endWithB));
    }

    /// <summary>
    /// Matches prefixes on both ends, so "Battery1" matches "Battery". Direction counts: Start is
    /// tested only against startWith.
    /// </summary>
    protected bool CheckSegmentWithCondition(Segment segm, string startWith, string endWith)
    {
        return segm.Start.StartsWith(startWith) && segm.End.StartsWith(endWith);
    }

    protected bool ExistSegmentsWithConditions(List<Segment> segments, string start_startWith, string end_startWith)
    {
        return (segments.Find((x) => CheckSegmentWithCondition(x, start_startWith, end_startWith)) != null);
    }

    /// <summary>
    /// Returns 0 when the scene has no ammeter or the ammeter has no calculable element yet.
    /// </summary>
    protected float AmValue()
    {
        AmpermeterBehaviour ammeter = FindObjectOfType<AmpermeterBehaviour>();

        if (ammeter != null)
        {
            CircuitLib.Element element = ammeter.GetCalculableElement();

            if (element != null)
            {
                return element.Amperage;
            }
        }

        return 0f;
    }


    /// <summary>
    /// Shows the ammeter reading, rounded to 2 decimals, in the first info label.
    /// </summary>
    protected void UpdateAmperageTextInfo()
    {
        GUIManager.Instance.TextInfoOne.label.text = string.Format("I = {0} A ", Math.Round(AmValue(), 2));
    }

    /// <summary>
    /// Shows a fixed mismatch message for 2 seconds.
    /// </summary>
    protected void ShowBuildDoesNotMatchToScheme()
    {
        InfoMessageTool.ShowSimpleInfoMessage("Сборка не соответствует схеме!", 2f);
    }

    void Start()
    {
        CustomStart();
    }


    void Update()
    {
        CustomUpdate();
    }

    void OnEnable()
    {
        CustomOnEnable();
    }

    void OnDisable()
    {
        CustomOnDisable();
    }


    public class Measure
    {
        public float Amperage;

        public float Voltage;

        public float Resistance;

        public float ReostatValue;

        /// <summary>
        /// Two measures are equal when amperage, voltage and resistance each differ by less than
        /// 0.01. ReostatValue is not compared, and an object of any other type is unequal.
        /// </summary>
        public override bool Equals(object obj)
        {
            Measure meas = obj as Measure;
            if (meas != null)
            {
                return Math.Abs(meas.Amperage - Amperage) < 0.01f && Math.Abs(meas.Voltage - Voltage) < 0.01f &&
                       Math.Abs(meas.Resistance - Resistance) < 0.01f;
            }
            return false;
        }

    }
}
