/*
 * PlayMaker state action that, on entering its state, calls the chosen method on the L0703_Main
 * singleton and then finishes at once.
 */
using HutongGames.PlayMaker;
using UnityEngine;

[ActionCategory("L0703")]
public class L0703_Actions : FsmStateAction 
{
	public enum ActionList
	{
		StartMeasure=0,
		StopMeasure=1,
		PauseMeasure=2,
		ClearCurrentMeasure=3,
		CreateMeasure=4,
		TimeIsUp = 5
	};
	
	public ActionList action;
	
	public override void OnEnter()
	{
		L0703_Main m = MonoSingleton<L0703_Main>.instance;
		
		switch (action) 
		{
			case ActionList.StartMeasure:			
				m.StartMeasure();
				break;
			case ActionList.StopMeasure:
				m.StopMeasure();
				break;
			case ActionList.ClearCurrentMeasure:
				m.ClearCurrentMeasure();
				break;
			case ActionList.CreateMeasure:
				m.CreateMeasure();
				break;
			case ActionList.TimeIsUp:
				m.TimeIsUp();
				break;
		}

		// Finish runs for every value, including PauseMeasure, which has no case of its own.
		Finish();
	}
}
