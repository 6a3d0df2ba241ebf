/*
 * Inspector-edited list of the elements a lab provides: one array per element kind, each entry
 * carrying that element's settings. Counts are taken from the array lengths, so every array must
 * be non-null when a count property is read.
 */
using System;
using CircuitLib;
using UnityEngine;



public class PlaygroundConfigurator : MonoBehaviour
{

    public AmpermeterConfig[] AmpermeterConf;

    public BatteryConfig[] BatteryConf;

    public LampConfig[] LampConf;

    public ResistorConfig[] ResistorConf;

    public SwitcherConfig[] SwitcherConf;

    public VoltmeterConfig[] VoltmeterConf;

    public ReostatConfig[] ReostatConf;

    public int Ampermeters
    {
        get
        {
            return AmpermeterConf.Length;
        }
    }

    public int Batteries
    {
        get
        {
            return BatteryConf.Length;
        }
    }

    public int Lamps
    {
        get
        {
            return LampConf.Length;
        }
    }

    public int Resistors
    {
        get
        {
            return ResistorConf.Length;
        }
    }

    public int Switchers
    {
        get
        {
            return SwitcherConf.Length;
        }
    }

    public int Voltmeters
    {
        get
        {
            return VoltmeterConf.Length;
        }
    }

    public int Reostats {
        get
        {
            return ReostatConf.Length;
        }
    }

    /// <summary>
    /// Number of kinds with at least one entry, from 0 to 7; one battery and two lamps give 2.
    /// </summary>
    public int CountOfTypes
    {
        get
        {
            int count = 0;
            if (Ampermeters > 0)
            {
                count++;
            }
            if (Batteries > 0)
            {
                count++;
            }
            if (Lamps > 0)
            {
                count++;
            }
            if (Resistors > 0)
            {
                count++;
            }
            if (Switchers > 0)
            {
                count++;
            }
            if (Voltmeters > 0)
            {
                count++;
            }
            if (Reostats > 0)
            {
                count++;
            }
            return count;
        }
    }

    /// <summary>
    /// Total number of entries over all kinds; one battery and two lamps give 3.
    /// </summary>
    public int AllElementsSize
    {
        get
        {
            int res = 0;

            res += Ampermeters;
            res += Batteries;
            res += Lamps;
            res += Resistors;
            res += Switchers;
            res += Voltmeters;
            res += Reostats;

            return res;
        }
    }

    /// <summary>
    /// The nested config types are marked Serializable so that Unity shows and saves them inside
    /// the arrays.
    /// </summary>
    [Serializable]
    public class AmpermeterConfig : BaseConfig
    {

    }

    [Serializable]
    public class BatteryConfig : BaseConfig
    {
        public float Voltage;

        public float Amperage;

        public bool ShowVoltage;

        public bool ShowAmperage;

    }

    [Serializable]
    public class LampConfig : BaseConfig
    {
        public float Resistance;

        public float RatedPower;

        public bool ShowRatedPower;

        public bool ShowResistance;
    }

    [Serializable]
    public class ResistorConfig : BaseConfig
    {
        public float Resistance;

        /// <summary>
        /// Extra resistance values; a non-empty array makes the resistor multi-variant.
        /// </summary>
        public float[] OtherResistance;

        public bool ShowResistance;

        /// <summary>
        /// False both for a null array and for an empty one.
        /// </summary>
        public bool IsMultiVariantResistor
        {
            get
            {
                return (OtherResistance != null) && (OtherResistance.Length > 0);
            }
        }
    }

    [Serializable]
    public class SwitcherConfig : BaseConfig
    {
    }

    [Serializable]
    public class VoltmeterConfig : BaseConfig
    {
    }

    [Serializable]
    public class ReostatConfig : BaseConfig
    {
        /// <summary>
        /// Each of the three resistance values below has its own Show flag.
        /// </summary>
        public float MinResistance;

        public float MaxResistance;

        public float Resistance;

        public bool ShowMinResistance;

        public bool ShowMaxResistance;

        public bool ShowCurrentResistance;
    }

    /// <summary>
    /// Common base that gives every config an initial rotation.
    /// </summary>
    public class BaseConfig
    {
        public Vector3 InitRotation;

    }

}
