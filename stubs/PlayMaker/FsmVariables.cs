// Stand-in for PlayMaker (HutongGames.PlayMaker), which can't be had here: FsmVariables, an FSM's named variables.
using System.Collections.Generic;
using System.Linq;

namespace HutongGames.PlayMaker
{
    public class FsmVariables
    {
        private readonly List<NamedVariable> variables = new List<NamedVariable>();

        public FsmString[] StringVariables
        {
            get { return variables.OfType<FsmString>().ToArray(); }
        }

        // The GetFsm* lookups return the variable of that name, adding it first if the FSM has none yet:
        // a host that builds an FSM in code shares these objects between the actions of its states.
        public FsmFloat GetFsmFloat(string name)
        {
            return Get<FsmFloat>(name);
        }

        public FsmInt GetFsmInt(string name)
        {
            return Get<FsmInt>(name);
        }

        public FsmBool GetFsmBool(string name)
        {
            return Get<FsmBool>(name);
        }

        public FsmString GetFsmString(string name)
        {
            return Get<FsmString>(name);
        }

        public FsmGameObject GetFsmGameObject(string name)
        {
            return Get<FsmGameObject>(name);
        }

        public FsmObject GetFsmObject(string name)
        {
            return Get<FsmObject>(name);
        }

        private T Get<T>(string name) where T : NamedVariable, new()
        {
            var found = variables.OfType<T>().FirstOrDefault(v => v.Name == name);
            if (found == null)
            {
                found = new T { Name = name, UseVariable = true };
                variables.Add(found);
            }
            return found;
        }
    }
}
