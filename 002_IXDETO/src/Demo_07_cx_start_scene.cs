/*
 * Holds animation names and a scene field for a Demo; Start does nothing.
 */
using UnityEngine;

public class Demo_07_cx_start_scene:Demo {
    public string startAnimation = "start";
    public string[] byLoopAnim;
    public string animName="Take 001";
private GameObject scene;
    void Start()
    {

    }
}
