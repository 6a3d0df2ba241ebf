/*
 * Wraps a scene load as a PlayMaker action: when LoadScene is chosen, OnEnter passes the
 * SceneToLoad value to GUIManager.Instance.SceneLoaderGui.LoadLevel and then finishes unless
 * everyFrame is set.
 */
using System.Collections.Generic;
using HutongGames.PlayMaker;

namespace Assets.PRO3.Scripts.FsmActions
{
    [ActionCategory("NEW GUI")]
    public class LoaderActions : ParentActions
    {
        public FsmString SceneToLoad;

        private string[] options;
        private Dictionary<string, OptionInfo> optionsInfo;

        public LoaderActions()
        {
            options = new string[] { "LoadScene" };
            optionsInfo = new Dictionary<string, OptionInfo>()
            {
                { "LoadScene", new OptionInfo("LoadScene", new[] { "SceneToLoad" })} ,
            };
        }

        public override void OnEnter()
        {
            foreach (int index in GetChoicedIndexes())
            {
                var option = options[index];
                if (option == "LoadScene")
                {
                    GUIManager.Instance.SceneLoaderGui.LoadLevel(SceneToLoad.Value);
                }
            }

            // The class defines no OnUpdate, so keeping the action alive with everyFrame does not
            // repeat the load; the scene is requested once per entry.
            if (!everyFrame.Value) Finish();
        }

        public override string[] OPTIONS()
        {
            return options;
        }

        public override Dictionary<string, OptionInfo> OptionsInfos()
        {
            return optionsInfo;
        }
    }
}
