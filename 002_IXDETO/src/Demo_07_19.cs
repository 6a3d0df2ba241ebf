using UnityEngine;
using System.Collections.Generic;

public class Demo_07_19 : Demo
{
    public Demo_07_19_Controller controller;
    List<Stage> stages;


    /// <summary>
    /// Creates the list on first call and returns that same empty list on every call.
    /// </summary>
    protected override List<Stage> GetStages()
    {
        if (stages == null)
        {

            stages = new List<Stage>();
            
        }
        return stages;
    }


}
