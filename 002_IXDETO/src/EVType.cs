/*
 * Base for event components: EventOccurred runs every subscribed callback, then optionally
 * disables or destroys this component.
 */
using UnityEngine;
using System;

public class EVType : MonoBehaviour
{
    public bool DisableEventAfterExecution, DestroyEventAfterExecution;
    static private System.Action vk;
    public Action callBacks = () => { };
    protected void EventOccurred()
    {
        callBacks();
        if (DisableEventAfterExecution) enabled = false;
        if (DestroyEventAfterExecution) Destroy(this);
    }
}
