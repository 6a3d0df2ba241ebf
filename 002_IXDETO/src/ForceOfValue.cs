/*
 * PlayMaker action that reads the time stored by the scene's CollisionBox and, assuming motion
 * from rest over distance S, sets a = 2S/t² and v = a·t, then finishes. For example, S = 1 and t =
 * 0.5 give a = 8 and v = 4.
 */
using HutongGames.PlayMaker;
using UnityEngine;

[ActionCategory("Custom")]
public class ForceOfValue : FsmStateAction
{
    static CollisionBox collisinBox;
    public FsmFloat time;
    public FsmFloat a;
    public FsmFloat v;
    public FsmFloat S;

	public override void OnEnter ()
    {
        if (collisinBox == null)
        {
           collisinBox = FindObjectOfType<CollisionBox>();
        }

        Debug.Log(collisinBox.name); 

        time.Value = collisinBox.time;
        a.Value = 2*S.Value /(time.Value * time.Value);
        v.Value = a.Value * time.Value;
        collisinBox = null;
        Finish();
    }
}
