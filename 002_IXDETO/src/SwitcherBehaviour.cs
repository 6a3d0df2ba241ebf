/*
 * Switch element whose handle can be toggled only when both cleats have their own separate
 * connections. Connections are tracked as the connection manager adds and removes them, and
 * OnConnectionChange turns the handle's collider and the drag lock on or off. Clicking the handle
 * toggles between two shared states, animates the rotation and updates the Switcher model before
 * notifying the connection manager.
 */
using System;
using System.Collections.Generic;
using CircuitLib;
using DG.Tweening;
using UnityEngine;

public class SwitcherBehaviour : ElementBehaviour
{
    public Transform Handle;
    public ClickOnObject ClickOnHandle;

    /// <summary>
    /// True while the switch is wired on both sides, which locks it in place.
    /// </summary>
    private bool disableDrag = false;
    
    private Switcher switcher;

    /// <summary>
    /// Compared by reference against the two shared instances.
    /// </summary>
    HandleState CurrentState = HandleState.OFF;

    /// <summary>
    /// ON and OFF are created lazily and shared, so reference comparison identifies the state.
    /// </summary>
    private class HandleState
    {
        public static HandleState ON => on ?? (on = new HandleState
            {IsSwitched = true, Rotation = Quaternion.Euler(0, 90, 90)});

        public static HandleState OFF => off ?? (off = new HandleState
            {IsSwitched = false, Rotation = Quaternion.Euler(0, 45, 90)});

        public bool IsSwitched { get; set; }
        public Quaternion Rotation { get; set; }

        private static HandleState on;
        private static HandleState off;
    }

    private List<PlaygroundConnection> conns = new List<PlaygroundConnection>();

    public override void OnCreateConnectionWithElement(PlaygroundConnection connection)
    {
        conns.Add(connection);
        OnConnectionChange();
    }

    public override void OnDestroyConnectionWithElement(PlaygroundConnection connection)
    {
        conns.Remove(connection);
        OnConnectionChange();
    }

    public override Element GetCalculableElement()
    {
        return switcher;
    }

    protected override int SamplesCount()
    {
        return FindObjectsOfType<SwitcherBehaviour>().Length;
    }

    protected override int MaxSamplesCount()
    {
        return Playground.Instance.Configurator.Switchers;
    }

    protected override bool DisableDrag()
    {
        var baseDisable = base.DisableDrag();

        return baseDisable || disableDrag;
    }

    protected override string PrefabName()
    {
        return "Switcher";
    }

    protected override bool HaveNoSampleInPalette()
    {
        return CheckHaveNoSampleInPalette<SwitcherBehaviour>();
    }

    public override void CustomStart()
    {
        
        // The handle can't be clicked until OnConnectionChange finds both cleats wired.
        Handle.GetComponent<Collider>().enabled = false;
        
        ClickOnHandle.action += () =>
        {
            // Clicks are ignored while the playground disables switchers.
            if (!Playground.Instance.IsSwitcherEnable)
                return;
            if (CurrentState == HandleState.ON)
            {
                CurrentState = HandleState.OFF;
            }
            else if (CurrentState == HandleState.OFF)
            {
                CurrentState = HandleState.ON;
            }

            ApplyCurrentState();

        };
        
        var config = Playground.Instance.Configurator.SwitcherConf[SamplesCount()-1];
        CheckConfig(config);
        // The config supplies only rotation; the model starts from a fixed 0.
        switcher = new Switcher(0f) {Name = gameObject.name};
    }

    void ApplyCurrentState()
    {
        // Stops a running tween so quick repeat clicks don't stack rotations. The rotation takes
        // one second, but the model and the notification update at once.
        Handle.DOKill();
        Handle.DOLocalRotate(CurrentState.Rotation.eulerAngles, 1);
        switcher.IsSwitched = CurrentState.IsSwitched;
        Playground.Instance.PlaygroundConnectionManager.OnSwitcherSwitch(this);
    }

    /// <summary>
    /// Enabled only when one connection touches CleatA and a different one touches CleatB. A single
    /// connection joining A to B finds the same object twice and leaves the handle disabled. Find
    /// returns the first match.
    /// </summary>
    void OnConnectionChange()
    {
        if (conns.Count < 2)
        {
            Handle.GetComponent<Collider>().enabled = false;
            disableDrag = false;
        }
        else
        {
            var aPlaygroundConnection =
                conns.Find(x => x.ACleat == CleatA || x.BCleat == CleatA);
            var bPlaygroundConnection =
                conns.Find(x => x.ACleat == CleatB || x.BCleat == CleatB);
            
            if (aPlaygroundConnection == null || bPlaygroundConnection == null)
            {
                Handle.GetComponent<Collider>().enabled = false;
                disableDrag = false;
            }
            else
            {
                if (aPlaygroundConnection == bPlaygroundConnection)
                {
                    Handle.GetComponent<Collider>().enabled = false;
                    disableDrag = false;
                }
                else
                {
                    Handle.GetComponent<Collider>().enabled = true;
                    disableDrag = true;
                }
            }
        }
    }

}
