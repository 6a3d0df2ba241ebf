/*
 * Base for GUI objects that show a hover tooltip: while isTooltipable is set, hovering registers
 * the object with the shared Tooltip and starts its TooltipHandle coroutine, which reads the hover
 * state, the delay in needTimeToFixed and the hint text through these getters.
 */
using UnityEngine;


public class GUIMonoBehaviour : MonoBehaviour, ITooltipable {

    public bool isTooltipable = false;
    public string hintText;


    private bool mouseOver = false;


    public float needTimeToFixed = 2.0f;


    public void OnMouseOver()
    {
        if (isTooltipable) 
        {
            mouseOver = true;
            GUIManager.Instance.Tooltip.SetCurrentTooltipableObject (this);
            StartCoroutine (GUIManager.Instance.Tooltip.TooltipHandle());
        }
    }

    public void OnMouseExit()
    {
        if (isTooltipable) 
        {
            mouseOver = false;  
        }
    }

    public bool IsMouseOver()
    {
        return mouseOver;
    } 

    public float GetNeedTimeToFixed()
    {
        return needTimeToFixed; 
    } 

    public string GetHintText()
    {
        return hintText; 
    }

    public GameObject GetTooltipableGameObject()
    {
        return gameObject;
    }

}
