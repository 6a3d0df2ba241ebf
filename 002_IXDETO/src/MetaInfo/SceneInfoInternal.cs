/*
 * Serializable enums for scene type, availability status and subject section. Each Section member
 * except None carries a Russian Description attribute naming a physics topic.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using UnityEngine;

namespace MetaInfo
{
    [Serializable]
    public enum SceneType { None, Lab, Demo };
    [Serializable]
    public enum AvailableStatus { None, Release, Beta };
    [Serializable]
    public enum Section
    {
        /// <summary>
        /// None has no Description attribute, so a lookup for it finds no text.
        /// </summary>
        None = 0, [Description("Физические измерения")]
        PhysicalMeasures = 1,
        [Description("Механические явления")]
        MechanicalPhenomena = 2,
        [Description("Тепловые явления")]
        ThermalPhenomena = 3,
        [Description("Электрические явления")]
        ElectricalPhenomena = 4,
        [Description("Электромагнитные явления")]
        ElectromagneticPhenomena = 5,
        [Description("Световые явления")]
        LightPhenomena = 6,
        [Description("Квантовые явления")]
        QuantumPhenomena = 7,
        /// <summary>
        /// No member uses 8, so the numbers jump from 7 to 9, and a cast from 8 gives a Section
        /// with no name and no Description.
        /// </summary>
        [Description("Строение вещества")]
        StructureOfMatter = 9,
        [Description("Магнитные явления")]
        MagneticPhenomena = 10,
        [Description("Колебания и волны")]
        OscillationsandWaves = 11
    };
}
