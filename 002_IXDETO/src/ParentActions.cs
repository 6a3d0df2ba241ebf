/*
 * Base for the NEW GUI PlayMaker actions; it holds the selection state that subclasses share and
 * decodes it. SEQUENCE lists which options to run and is parsed into option indexes.
 * SUB_OPTIONS_MASKS holds one integer mask per option index, decoded into sub-option indexes over
 * as many bits as that option has sub-options. The helpers reach the option tables only through
 * the virtual OPTIONS and OptionsInfos, so a subclass overriding both gets decoding against its
 * own tables. OptionInfo and SubOptionsInfo describe an option, its sub-options and the names of
 * the fields they use.
 */
using UnityEngine;
using HutongGames.PlayMaker;
using TooltipAttribute = HutongGames.PlayMaker.TooltipAttribute;

using System;
using System.Collections.Generic;

[ActionCategory("NEW GUI")]
public class ParentActions : FsmStateAction
{
    [Tooltip("Параметр показывает, что изменения нужно производить каждый фрейм")]
    public FsmBool everyFrame;

    public FsmInt MASK = new FsmInt();
    public FsmInt[] SUB_OPTIONS_MASKS;
    public FsmString SEQUENCE = new FsmString();
    public FsmString content;

    private readonly String[] options;
    private readonly Dictionary<String, OptionInfo> optionsInfo;

    public ParentActions()
    {
        options = new String[] { "A", "B", "C" };
        optionsInfo = new Dictionary<string, OptionInfo>
        {
            { "A", new OptionInfo("Sample", new String[] { "sdf", "sdfs" }) },
            { "B", new OptionInfo("Sample", new String[] { "sdf", "sdfs" }) },
            { "C", new OptionInfo("Sample", new String[] { "sdf", "sdfs" }) }
        };
    }

    /// <summary>
    /// Copies the parsed SEQUENCE into an array in list order; the values are indexes into
    /// OPTIONS().
    /// </summary>
    protected Int32[] GetChoicedIndexes()
    {
        LinkedList<Int32> result = OtherUtils.ParseSequence(SEQUENCE.Value);
        return new List<Int32>(result).ToArray();
    }

    /// <summary>
    /// Requires SUB_OPTIONS_MASKS to have an entry at optionIndex and the option to have subInfos;
    /// an option built without subInfos throws here. For an option with 5 sub-options, only 5 bits
    /// of its mask are decoded.
    /// </summary>
    public Int32[] GetChoicedSubOptions(Int32 optionIndex)
    {
        Int32 optionBitLength = OptionsInfos()[OPTIONS()[optionIndex]].subInfos.Length;
        return OtherUtils.CalculateMaskIndexes(SUB_OPTIONS_MASKS[optionIndex].Value, optionBitLength).ToArray();
    }

    public virtual String[] OPTIONS()
    {
        return options;
    }

    /// <summary>
    /// Only logs the index; subclasses may override it.
    /// </summary>
    public virtual void ClearField(Int32 optionIndex)
    {
        Debug.Log("Clear field : " + optionIndex);
    }


    public virtual Dictionary<String, OptionInfo> OptionsInfos()
    {
        return optionsInfo;
    }

    public OptionInfo GetInfo(String info)
    {
        return OptionsInfos()[info];
    }

    /// <summary>
    /// Adds or replaces an entry in whichever dictionary OptionsInfos returns, so on a subclass it
    /// changes that subclass's table.
    /// </summary>
    public void SetInfo(String infoName, OptionInfo info)
    {
        OptionsInfos()[infoName] = info;
    }

    /// <summary>
    /// All constructors chain to the one taking only the name; members the chosen constructor does
    /// not set stay null or false.
    /// </summary>
    public class OptionInfo
    {
        public Boolean everyFrame;
        public String option;
        public String[] fields;
        public Action paintAction;

        public SubOptionsInfo[] subInfos;

        public Boolean isMultiple;
        public Dictionary<String, object> multipleFields = new Dictionary<string, object>
        {
            { "sdfsf", 1 },
            { "sdfsdf", "sdfsdf" },
        };

        public OptionInfo(String option, String[] fields, Boolean _everyFrame)
            : this(option, fields)
        {
            this.everyFrame = _everyFrame;
        }

        public OptionInfo(String option, String[] fields)
            : this(option)
        {
            this.fields = fields;
        }

        public OptionInfo(String option)
        {
            this.option = option;
        }

        public OptionInfo(String option, String[] fields, Action paintAction)
            : this(option, fields)
        {
            this.paintAction = paintAction;
        }

        public OptionInfo(String option, Action paintAction)
            : this(option)
        {
            this.paintAction = paintAction;
        }

        public OptionInfo(String option, SubOptionsInfo[] _subInfos)
            : this(option)
        {
            this.subInfos = _subInfos;
        }

        public OptionInfo(String option, SubOptionsInfo[] _subInfos, Boolean _everyFrame)
            : this(option, _subInfos)
        {
            everyFrame = _everyFrame;
        }

        public OptionInfo(String option, SubOptionsInfo[] _subInfos, String[] _fields)
            : this(option, _subInfos)
        {
            this.fields = _fields;
        }

        public OptionInfo() { }

        /// <summary>
        /// Returns names in subInfos order; throws if subInfos was never set.
        /// </summary>
        public String[] GetSubOptions()
        {
            List<String> result = new List<String>();
            foreach (SubOptionsInfo subInfo in subInfos)
            {
                result.Add(subInfo.subOption);
            }
            return result.ToArray();
        }
    }

    public class SubOptionsInfo
    {
        public String subOption;
        public String[] fields;

        public SubOptionsInfo(String _subOption, String[] _fields)
        {
            subOption = _subOption;
            fields = _fields;
        }
    }
}
