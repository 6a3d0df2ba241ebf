// Stand-in for PlayMaker (HutongGames.PlayMaker), which can't be had here: FsmEvent, an event that FSM transitions wait for.
namespace HutongGames.PlayMaker
{
    public class FsmEvent
    {
        // Sent by an FSM when every action of its active state has finished.
        public static readonly FsmEvent Finished = new FsmEvent("FINISHED");

        public string Name { get; private set; }

        public FsmEvent(string name)
        {
            Name = name;
        }
    }
}
