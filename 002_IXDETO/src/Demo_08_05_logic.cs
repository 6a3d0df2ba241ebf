/*
 * Steps through stages of an ObjectSwitcher: a stage whose active object has an Animation plays
 * it, any other is revealed piece by piece through Water_Dynamic, and nextStage advances only once
 * ready is set.
 */
using UnityEngine;

public class Demo_08_05_logic : MonoBehaviour
{
    public ObjectSwitcher s;
    public GameObject waterObject;
    public Water_Dynamic waterController;
    public bool ready = false;

    public void init()
    {
        // Only non-animated stages hand their "Dummy001" child to the water controller and hide
        // its pieces until StartWater reveals them.
        if (!this.s.GetActiveGameObject().GetComponent<Animation>())
        {
            waterController.setWater(this.s.GetActiveGameObject().GetComponentInChildren<Transform>().Find("Dummy001"));
            waterController.HideWater();
        }
    }

    public void startScene()
    {
        if (this.s.GetActiveGameObject().GetComponent<Animation>())
        {
            foreach (MeshRenderer t in this.s.GetComponentsInChildren<MeshRenderer>())
            {
                t.enabled = true;
            }
            this.s.GetActiveGameObject().GetComponent<Animation>().Play();
        }
        else
        {
            waterController.StartWater();
        }
        waterObject.GetComponent<Animation>().Play("baloon");
    }
    public void nextStage()
    {
        // ready is set true by Water_Dynamic when its reveal ends; until then this call does
        // nothing.
        if (ready)
        {
            waterObject.GetComponent<Animation>().Play("idle", PlayMode.StopAll);
            this.s.ActivateNext();
            init();
        }
    }
}
