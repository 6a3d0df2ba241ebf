/*
 * PlayMaker action that switches Camera.main to deferred lighting on entering the state and
 * restores the saved rendering path on exit.
 */
using HutongGames.PlayMaker;
using UnityEngine;

  [ActionCategory("Camera")]
  public class EnableDefferedLightingOnMainCamera : FsmStateAction
  {
    private RenderingPath rp;
    public override void OnEnter()
    {
      this.rp = Camera.main.renderingPath;
      Camera.main.renderingPath = RenderingPath.DeferredLighting;
      this.Finish();
    }

    public override void OnExit()
    {
      Camera.main.renderingPath = this.rp;
    }
  }
