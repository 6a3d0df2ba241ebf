// Stand-in for NGUI (the UI asset the legacy GUI is built with), which can't be had here: EventDelegate, the callbacks that widgets keep in lists.
using System.Collections.Generic;

public class EventDelegate
{
    public delegate void Callback();

    readonly Callback mCallback;

    public EventDelegate(Callback call)
    {
        mCallback = call;
    }

    public void Execute()
    {
        if (mCallback != null)
            mCallback();
    }

    /// <summary>Runs every delegate of the list; a callback may add to the list while it runs.</summary>
    public static void Execute(List<EventDelegate> list)
    {
        for (int i = 0; i < list.Count; i++)
            list[i].Execute();
    }
}
