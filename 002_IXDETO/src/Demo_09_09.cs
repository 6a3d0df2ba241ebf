/*
 * Demo holding its extinguisher and jet-van objects and a stage dictionary.
 */
using UnityEngine;
using System.Collections.Generic;

public class Demo_09_09 : Demo
{
    Dictionary<string, Demo.Stage> stages;
    public Demo_09_09_Extinguisher extinguisher;
    public Demo_09_09_Jet_Van jetVan;
}
