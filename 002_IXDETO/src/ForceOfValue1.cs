/*
 * PlayMaker action that takes CollisionBox1's last time and sets a = 2S/t² and v = a·t, which
 * assumes motion from rest. For example, S = 2 and t = 1 give a = 4 and v = 4.
 */
using HutongGames.PlayMaker;
using UnityEngine;

[ActionCategory("Custom")]
public class ForceOfValue1 : FsmStateAction
{
    static CollisionBox1 collisinBox;
    public FsmFloat time;
    public FsmFloat a;
    public FsmFloat v;
    public FsmFloat S;

	public override void OnEnter ()
    {
        if (collisinBox == null)
        {
           collisinBox = FindObjectOfType<CollisionBox1>();
        }

        time.Value = collisinBox.time;
        a.Value = 2*S.Value /(time.Value * time.Value);
        v.Value = a.Value * time.Value;
        collisinBox = null;
        Finish();
    }
}
