using System;
using UnityEngine;

public class ResistorBehaviourChangeButton : MonoBehaviour
{
    /// <summary>
    /// Empty default delegate lets OnClick() run with no subscribers.
    /// </summary>
    public Action OnClick = delegate () { };

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnMouseDown()
    {
        // Clicks do nothing while resistors are disabled on the playground.
        if (!Playground.Instance.IsResistorEnable)
        {
            return;
        }

        OnClick();
    }
}
