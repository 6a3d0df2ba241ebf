/*
 * Static helpers for the PlayMaker actions: resizing an array while keeping its leading items, and
 * wrapping an FSM event send in a plain callback.
 */
using System;
using HutongGames.PlayMaker;

namespace IXDETO.ThreeGenUI.Actions
{
	public class ThreeGenUIPlayMakerTools
	{
		public static T[] Resize<T>(T[] current, int size)
		{
			T[] result = new T[size];

			// Copies min(current.Length, size) items; e.g. [a,b,c] resized to 2 gives [a,b], and
			// to 5 gives [a,b,c] plus two default values.
			if (current.Length <= size)
			{
				for (int i = 0; i < current.Length; i++)
				{
					result[i] = current[i];
				}
			}
			else
			{
				for (int i = 0; i < size; i++)
				{
					result[i] = current[i];
				}
			}

			return result;
		}

	    public static Action CreateActionWithEvent(Fsm fsm, FsmEvent fsmEvent, Action onEventFinish = null)
	    {
	        return () =>
	        {
	            fsm.Event(fsmEvent);

	            if (onEventFinish != null) onEventFinish();
	        };
	    }
	}
}
