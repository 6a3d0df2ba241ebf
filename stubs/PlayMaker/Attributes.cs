// Stand-in for PlayMaker (HutongGames.PlayMaker), which can't be had here: the attributes and enums that actions carry.
using System;

namespace HutongGames.PlayMaker
{
    /// <summary>
    /// PlayMaker defines many more categories, such as Audio and Camera.
    /// </summary>
    public enum ActionCategory
    {
        Animation,
        Device,
        Math
    }

    public class ActionCategoryAttribute : Attribute
    {
        public string Category { get; private set; }

        public ActionCategoryAttribute(string category)
        {
            Category = category;
        }

        public ActionCategoryAttribute(ActionCategory category)
        {
            Category = category.ToString();
        }
    }

    public class TooltipAttribute : Attribute
    {
        public string Text { get; private set; }

        public TooltipAttribute(string text)
        {
            Text = text;
        }
    }

    /// <summary>
    /// PlayMaker's UIHint also has many more hints, such as Tag and Layer.
    /// </summary>
    public enum UIHint
    {
        Variable,
        Animation
    }

    public class UIHintAttribute : Attribute
    {
        public UIHint Hint { get; private set; }

        public UIHintAttribute(UIHint hint)
        {
            Hint = hint;
        }
    }

    public class RequiredFieldAttribute : Attribute
    {
    }

    public class CheckForComponentAttribute : Attribute
    {
        public Type Type { get; private set; }

        public CheckForComponentAttribute(Type type)
        {
            Type = type;
        }
    }
}
