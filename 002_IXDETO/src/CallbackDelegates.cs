using System;
using UnityEngine;

/// <summary>
/// Passes the engine's level-loaded and LateUpdate messages on as events for plain classes.
/// Kept across scene loads so it is there to hear them.
/// </summary>
public class CallbackDelegates : MonoSingleton<CallbackDelegates>
{
    public event Action LevelWasLoadedEvent = () => { };
    public event Action LateUpgateEvent = () => { };

    /// <summary>
    /// Raised at the next LateUpdate, then cleared.
    /// </summary>
    public event Action LateUpdateSingleCallEvent = () => { };

    protected override void Init()
    {
        DontDestroyOnLoad(gameObject);
    }

    private void OnLevelWasLoaded(int level)
    {
        LevelWasLoadedEvent();
    }

    private void LateUpdate()
    {
        LateUpgateEvent();

        var singleCall = LateUpdateSingleCallEvent;
        LateUpdateSingleCallEvent = () => { };
        singleCall();
    }
}
