/*
 * Lets a PlayMaker state drive the shared header GUI. The constructor pairs each option name with
 * the fields it exposes, and the inherited GetChoicedIndexes picks which options are active.
 * OnEnter applies the chosen options through GUIManager.Instance.Header. Visibility is applied
 * once on entry, while the top and bottom texts are also re-sent every frame from OnUpdate as long
 * as the action stays active.
 */
using System.Collections.Generic;
using HutongGames.PlayMaker;
using Newtonsoft.Json;

namespace Assets.PRO3.Scripts.FsmActions
{
    [ActionCategory("NEW GUI")]
    public class HeaderActions : ParentActions
    {
        [Tooltip("Параметр видимости заголовка")]
        public FsmBool visible;

        [Tooltip("Текст, который зададим метке")]
        public FsmString topText;

        [Tooltip("Текст, который зададим метке")]
        public FsmString bottomText;

        private string[] options;

        private Dictionary<string, OptionInfo> optionsInfo;


        public HeaderActions()
        {
            // GetChoicedIndexes returns positions in this array, so reordering it changes which
            // option a saved index selects. Each name must also match a key in optionsInfo and a
            // literal tested in OnEnter and OnUpdate.
            options = new string[] { "Visible", "SetTopText", "SetBottomText" };
            optionsInfo = new Dictionary<string, OptionInfo>()
            {
                {"Visible", new OptionInfo("Visible", new[] {"visible"})},
                {"SetTopText", new OptionInfo("SetTopText", new [] {"topText"}, true)},
                {"SetBottomText", new OptionInfo("SetBottomText", new [] {"bottomText"}, true)},
            };
        }

        public override void OnEnter()
        {
            foreach (int index in GetChoicedIndexes())
            {
                var option = options[index];
                if (option == "Visible")
                {
                    GUIManager.Instance.Header.SetVisible(visible.Value);
                }

                if (option == "SetTopText")
                {
                    GUIManager.Instance.Header.SetText(Header.Label.TOP, topText.Value);
                }

                if (option == "SetBottomText")
                {
                    GUIManager.Instance.Header.SetText(Header.Label.BOTTOM, bottomText.Value);
                }
            }
            // With everyFrame false the action finishes here, so OnUpdate never runs and the texts
            // are set only once.
            if(!everyFrame.Value) Finish();
        }

        public override void OnUpdate()
        {
            // Only the two text options are repeated; visibility is not re-applied per frame.
            foreach (int index in GetChoicedIndexes())
            {
                var option = options[index];

                if (option == "SetTopText")
                {
                    GUIManager.Instance.Header.SetText(Header.Label.TOP, topText.Value);
                }

                if (option == "SetBottomText")
                {
                    GUIManager.Instance.Header.SetText(Header.Label.BOTTOM, bottomText.Value);
                }
            }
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
