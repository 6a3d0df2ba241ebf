/*
 * Relays UI actions: stage switching and scene start go through the sibling ObjectSwitcher, while
 * SlowMotion runs global time at one fifth and ReturnScale restores it.
 */
using UnityEngine;

public class Demo_09_18_Logic :Demo
{
    public void NextStage() {
        GetComponent<ObjectSwitcher>().ActivateNext();
    }
    public void StartScene() {
        GetComponent<ObjectSwitcher>().GetActiveGameObject().GetComponent<Demo_09_18_Basic_all>().StartScene();
    }
    public void SlowMotion() {
        Time.timeScale = .2f;
    }
    public void ReturnScale() {
        Time.timeScale = 1f;
    }

   
}
