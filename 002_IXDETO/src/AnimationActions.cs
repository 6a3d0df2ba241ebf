/*
 * Plays a legacy Animation clip on a target object from a PlayMaker state, in one or both of two
 * modes picked through the ParentActions option list. PlayAnimation starts the clip and raises
 * finishEvent either at once or, through a polling coroutine, once the clip stops.
 * PlayAnimationByFrame seeks to startFrame, plays forward or backward toward endFrame, optionally
 * holds still for delay seconds, and raises finishEvent either at start or when playback is within
 * one frame of endFrame. Coroutines run on a DummyForCoroutines component added to the animated
 * object. A missing clip or a failed Play raises animationErrorEvent.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Helpers;
using HutongGames.PlayMaker;
using UnityEngine;

[ActionCategory("NEW GUI")]
public class AnimationActions : ParentActions {

    /// <summary>
    /// Seconds per frame at a fixed 30 frames per second, so frame 45 maps to 1.5 s and 1.5 s maps
    /// back to frame 45.
    /// </summary>
    public const float FRAME_TO_TIME = 1f / 30f;

    [RequiredField]
    [HutongGames.PlayMaker.Tooltip("Game Object to play the animation on.")]
    [CheckForComponent(typeof(Animation))]
    public FsmOwnerDefault gameObject;

    [UIHint(UIHint.Animation)]
    [HutongGames.PlayMaker.Tooltip("The name of the animation to play.")]
    public FsmString animName;
    public FsmEvent finishEvent;
    public FsmEvent animationErrorEvent;
    public FsmBool finishAfterStart;
    public FsmFloat delay;
    public FsmInt startFrame;
    public FsmInt endFrame;

    /// <summary>
    /// The order of options fixes what each index from GetChoicedIndexes means: 0 is PlayAnimation
    /// and 1 is PlayAnimationByFrame.
    /// </summary>
    string[] options;
    Dictionary<string, OptionInfo> optionsInfo;

    public AnimationActions() {
        options = new string[] {
            OptionList.PlayAnimation.ToString(),
            OptionList.PlayAnimationByFrame.ToString()
        };

        // Keyed by option name; the by-frame entry also carries the names of the startFrame and
        // endFrame fields that belong to that option.
        optionsInfo = new Dictionary<string, OptionInfo>() {
            {
                OptionList.PlayAnimation.ToString(), 
                new OptionInfo(OptionList.PlayAnimation.ToString())
            }, 
            {
                OptionList.PlayAnimationByFrame.ToString(), 
                new OptionInfo(OptionList.PlayAnimationByFrame.ToString(),
                        new string[]
                        {
                        "startFrame", "endFrame"
                        })
            }
            
        };
    }

    public override void OnEnter() {
        // Each chosen index runs its own option in turn, so both modes can run in a single entry.
        foreach (var item in GetChoicedIndexes()) {
            var curOption = options[item];

            if (curOption == OptionList.PlayAnimation.ToString()) {
                PlayAnimationOnEnter();
            }
            if (curOption == OptionList.PlayAnimationByFrame.ToString()) {
                PlayAnimationByFrameOnEnter();
            }
        }
    }

    public override void OnUpdate() {
        foreach (var item in GetChoicedIndexes()) {
            var curOption = options[item];

            if (curOption == OptionList.PlayAnimation.ToString()) {
            }
        }
    }

    private void PlayAnimationByFrameOnEnter() {
        if (gameObject.GameObject.IsNone) {
            return;
        }

        if (animName.IsNone) {
            return;
        }

        GameObject go = gameObject.GameObject.Value;
        string animationName = animName.Value;

        // The Animation indexer gives null for a clip name it doesn't hold, so an unknown name
        // raises the error event before speed, time or components are touched.
        if (go.GetComponent<Animation>()[animationName] == null) {
            Fsm.Event(animationErrorEvent);
            return;
        }

        // A new DummyForCoroutines is added on every call and hosts both coroutines below, so they
        // run on the animated object itself.
        var dummyCoroutineGO = go.AddComponent<DummyForCoroutines>();

        int sFrame = startFrame.Value;
        int eFrame = endFrame.Value;

        // Direction comes from the frame order: 10 to 40 gives speed 1, while 40 to 10, or equal
        // frames, give -1.
        if (sFrame < eFrame) {
            go.GetComponent<Animation>()[animationName].speed = 1;
        }
        else {
            go.GetComponent<Animation>()[animationName].speed = -1;
        }
        
        // Seeks to the start frame before Play; startFrame 10 becomes 10 / 30 ≈ 0.333 s.
        go.GetComponent<Animation>()[animationName].time = FrameToTime(sFrame);

        // When finishAfterStart is false, finishEvent fires here on arrival. Speed is then reset
        // to 1 so that later plays of this clip run forward again.
        Action callback = () => {

            if (!finishAfterStart.Value) {
                Fsm.Event(finishEvent);
            }
            go.GetComponent<Animation>().Stop(animationName);
            go.GetComponent<Animation>()[animationName].speed = 1;
        };

        var isPlayed = go.GetComponent<Animation>().Play(animationName);

        // Starts after Play and after speed is set, so AnimationDelay saves the ±1 speed, freezes
        // the clip at 0 for delay seconds and then restores it. This runs even when Play failed.
        dummyCoroutineGO.StartCoroutine(AnimationDelay(go, animationName, delay.Value));

        if (isPlayed) {

            // If startFrame is already within one frame of endFrame, the coroutine's first check
            // passes and the callback runs inside this StartCoroutine call, before the
            // finishAfterStart check below.
            dummyCoroutineGO.StartCoroutine(CheckAnimationPlayingByFrame(go, animationName, callback, eFrame));

            if (finishAfterStart.Value) {
                Fsm.Event(finishEvent);
            }
        }
        else {
            Fsm.Event(animationErrorEvent);
        }
    }

    void PlayAnimationOnEnter() {
        if (gameObject.GameObject.IsNone) {
            return;
        }
        if (animName.IsNone) {
            return;
        }

        GameObject go = gameObject.GameObject.Value;
        string animationName = animName.Value;

        if (go.GetComponent<Animation>()[animationName] == null) {
            Fsm.Event(animationErrorEvent);
            return;
        }

        var isPlayed = go.GetComponent<Animation>().Play(animationName);

        // With finishAfterStart the event fires as soon as the clip starts; otherwise a coroutine
        // waits for the clip to stop.
        if (isPlayed) {
            if (finishAfterStart.Value) {
                Fsm.Event(finishEvent);
            }
            else {
                var dummyCoroutineGO = go.AddComponent<DummyForCoroutines>();

                dummyCoroutineGO.StartCoroutine(CheckAnimationPlaying(go, animationName, () => {
                    Fsm.Event(finishEvent);
                }));
            }
        }
        else {
            Fsm.Event(animationErrorEvent);
        }
    }

    IEnumerator CheckAnimationPlaying(GameObject animSource, string _animName, Action executeOnFinish) {
        // IsPlaying is checked once at the end of each frame; executeOnFinish runs once, on the
        // first check that finds the clip stopped.
        while (animSource.GetComponent<Animation>().IsPlaying(_animName)) {
            yield return new WaitForEndOfFrame();
        }
        executeOnFinish();
    }

    IEnumerator CheckAnimationPlayingByFrame(GameObject animSource, string _animName, Action executeOnFinish, int frame) {

        // The loop ends when the current frame is within one of the target, for example with
        // endFrame 40 and time 1.30 s, which gives frame 39 and a difference of 1. This holds in
        // either playback direction.
        while (Mathf.Abs(TimeToFrame(animSource.GetComponent<Animation>()[_animName].time) - frame) > 1) {
            yield return new WaitForEndOfFrame();
        }
        executeOnFinish();
    }

    IEnumerator AnimationDelay(GameObject animSource, string _animName, float delay) {
        // The speed is saved before it is zeroed, so after delay seconds of scaled time the clip
        // resumes in the direction it had.
        var oldSpeed = animSource.GetComponent<Animation>()[_animName].speed;

        animSource.GetComponent<Animation>()[_animName].speed = 0;
        yield return new WaitForSeconds(delay);
        animSource.GetComponent<Animation>()[_animName].speed = oldSpeed;
    }

    /// <summary>
    /// Rounds to the nearest frame, so 0.34 s gives 0.34 × 30 = 10.2, which rounds to frame 10.
    /// </summary>
    int TimeToFrame(AnimationState state) {
        return Mathf.RoundToInt(state.time / FRAME_TO_TIME);
    }

    int TimeToFrame(float time) {
        return Mathf.RoundToInt(time / FRAME_TO_TIME);
    }

    float FrameToTime(int frame) {
        return frame * FRAME_TO_TIME;
    }

    /// <summary>
    /// Returns the stored array itself and not a copy; OptionsInfos below likewise returns the
    /// stored dictionary.
    /// </summary>
    public override string[] OPTIONS() {
        return options;
    }

    public override Dictionary<string, OptionInfo> OptionsInfos() {
        return optionsInfo;
    }
}
