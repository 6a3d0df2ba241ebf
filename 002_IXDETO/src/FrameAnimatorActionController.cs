/*
 * Starts frame-range playback of the anim Animation through a FrameAnimator hosted on a new
 * GameObject, which is created on each entry. PlayByInterval copies the frame range, optional clip
 * name and pause flag into it, and sets ANIMATE last.
 */
using System;
using Helpers;
using UnityEngine;
using HutongGames.PlayMaker;

[ActionCategory("Custom")]
public class FrameAnimatorActionController : FsmStateAction
{

    public enum Action
    {
        PlayAnimationFromInterval = 0
    }

    [RequiredField]
    public Action currentAction;

    [RequiredField]
    public Animation anim;
    [RequiredField]
    public FsmInt START_FRAME;
    [RequiredField]
    public FsmInt END_FRAME;
    public FsmBool withPause;
    public FsmEvent fsmEvent;
    public string animationName;
    public PlayMakerFSM fsm;

    public FrameAnimatorActionController()
        : base()
    {
    }

    public override void OnEnter()
    {
        switch (currentAction)
        {
            case Action.PlayAnimationFromInterval:
                PlayByInterval();
                break;
        }
    }

    void PlayByInterval()
    {
        GameObject go = new GameObject();

        FrameAnimator anim2D = go.AddComponent<FrameAnimator>();

        anim2D.ANIM = anim;
        anim2D.START_FRAME = START_FRAME.Value;
        anim2D.END_FRAME = END_FRAME.Value;
        // When both fsm and fsmEvent are set, this code only sends the event and doesn't call
        // Finish, so the sent event has to move the FSM on. If either is unset, the action
        // finishes instead.
        anim2D.END_FUCTION += () => {
            if (fsm != null && fsmEvent != null)
            {
                fsm.SendEvent(fsmEvent.Name);
            }
            else
            {
                Finish();
            }
        };

        // Only a non-empty name is passed on; with an empty name FrameAnimator keeps whatever
        // ANIMATION_NAME it already has.
        if (animationName != string.Empty)
        {
            anim2D.ANIMATION_NAME = animationName;
        }

        anim2D.WITH_PAUSE = withPause.Value;
        anim2D.ANIMATE = true;
    }
}
