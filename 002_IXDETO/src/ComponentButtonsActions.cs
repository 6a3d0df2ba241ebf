/*
 * A PlayMaker action that configures the graph, table and handbook buttons held by GUIManager. The
 * constructor builds a fixed option list and a matching dictionary of sub-options, and OPTIONS and
 * OptionsInfos hand both to the ParentActions base, which supplies the chosen option and
 * sub-option indexes. OnEnter walks the chosen options and sends each one to a handler that
 * applies visibility or binding to the matching GUIManager button, then finishes. Table binding
 * keeps its click delegate in a field, so a later unbind on the same action instance can tell that
 * a bind has already run.
 */
using HutongGames.PlayMaker;
using System;
using System.Collections.Generic;

[ActionCategory("NEW GUI")]
public class ComponentButtonsActions : ParentActions
{
    [Tooltip("Параметр видимости кнопки ГРАФИК")]
    public FsmBool graphButtonVisible;
    [Tooltip("GameObject, содержащий график, который необходимо привязать и отвязать")]
    public UnityEngine.GameObject graphGameObjectToBind;

    [Tooltip("Параметр видимости кнопки ТАБЛИЦА")]
    public FsmBool tableButtonVisible;
    [Tooltip("GameObject, содержащий компонент Table, который необходимо привязать и отвязать")]
    public FsmGameObject tableGameObjectToBind;

    [Tooltip("Параметр видимости кнопки СПРАВКА")]
    public FsmBool handbookButtonVisible;
    [Tooltip("GameObject, содержащий справочный материал, который необходимо привязать и отвязать")]
    public FsmGameObject handbookGameObjectToBind;

    /// <summary>
    /// Last click handler given to the table button by BindeTable(true). It stays null until a bind
    /// has run on this instance, and the unbind branch acts only when it is set.
    /// </summary>
    private Action clickOnTable;


    //options
    private string[] options;
    private Dictionary<string, OptionInfo> optionsInfo;

    public ComponentButtonsActions()
    {
        // OnEnter uses indexes from GetChoicedIndexes directly into this array, so each entry here
        // must also be a key in optionsInfo below.
        this.options = new string[]
        {
            "Graph",
            "Table",
            "Handbook",
            "VisibleAll"
        };


        Dictionary<string, OptionInfo> info = new Dictionary<string, OptionInfo>();

        // Sub-option order matters because the handlers index subInfos by the chosen position.
        // With this layout, 0 is Visible, 1 is BindContent and 2 is UnbindContent.
        info.Add("Graph", new OptionInfo("Graph", new SubOptionsInfo[]
        {
            new SubOptionsInfo("Visible", new string[] { "graphButtonVisible" }),
            new SubOptionsInfo("BindContent", new string[] { "graphGameObjectToBind" }),
            new SubOptionsInfo("UnbindContent", new string[] { "graphGameObjectToBind" })
        }));
        info.Add("Table", new OptionInfo("Table", new SubOptionsInfo[]
        {
            new SubOptionsInfo("Visible", new string[] { "tableButtonVisible" }),
            new SubOptionsInfo("BindContent", new string[] { "tableGameObjectToBind" }),
            new SubOptionsInfo("UnbindContent", new string[] { "tableGameObjectToBind" })
        }));
        info.Add("Handbook", new OptionInfo("Handbook", new SubOptionsInfo[]
        {
            new SubOptionsInfo("Visible", new string[] { "handbookButtonVisible" }),
            new SubOptionsInfo("BindContent", new string[] { "handbookGameObjectToBind" }),
            new SubOptionsInfo("UnbindContent", new string[] { "handbookGameObjectToBind" })
        }));
        // VisibleAll has no sub-options and goes straight to VisibleAll() with no further choices.
        info.Add("VisibleAll", new OptionInfo("VisibleAll", new string[0]));


        this.optionsInfo = info;
    }

    public override void OnEnter()
    {
        // Each chosen index selects one option. The checks below are separate ifs, but only one
        // can match a given name.
        int[] indexes = GetChoicedIndexes();

        foreach (int index in indexes)
        {
            string option = options[index];
            if (option == "Graph")
            {
                HandleGraphButtonActions(index, optionsInfo["Graph"]);
            }
            if (option == "Table")
            {
                HandleTableButtonAction(index, optionsInfo["Table"]);
            }
            if (option == "Handbook")
            {
                HandleHandbookButtonAction(index, optionsInfo["Handbook"]);
            }
            if (option == "VisibleAll")
            { 
                VisibleAll();
            }
        }

        // Finish is called once after the loop, so every chosen option is applied before the
        // action completes for this state entry.
        Finish();
    }


    

    //------------------------


    private void HandleGraphButtonActions(int optionIndex, OptionInfo optionInfo)
    {
        // These indexes are looked up in optionInfo.subInfos, so they must fall within the three
        // entries built in the constructor.
        int[] indexes = GetChoicedSubOptions(optionIndex);

        foreach (var subOptIndex in indexes)
        {
            var subInfo = optionInfo.subInfos[subOptIndex];
            if (subInfo.subOption == "Visible")
            {
                // Copies the FsmBool's current value, so a later change to the variable does not
                // reach the button until this action runs again.
                GUIManager.Instance.GraphButtonObject.Visible = graphButtonVisible.Value;
            }
            if (subInfo.subOption == "BindContent")
            {
            }
            if (subInfo.subOption == "UnbindContent")
            {
            }
        }
    }
    
    /// <summary>
    /// Shows the graph, handbook, table and help buttons. The help button can only be changed
    /// through this option.
    /// </summary>
    private void VisibleAll()
    {
        GUIManager.Instance.GraphButtonObject.Visible = true;
        GUIManager.Instance.HandbookButtonObject.Visible = true;
        GUIManager.Instance.TableButtonObject.Visible = true;
        GUIManager.Instance.HelpButtonObject.Visible = true;
    }

    private void HandleTableButtonAction(int optionIndex, OptionInfo optionInfo)
    {
        int[] indexes = GetChoicedSubOptions(optionIndex);

        foreach (int subOptIndex in indexes)
        {
            SubOptionsInfo subInfo = optionInfo.subInfos[subOptIndex];
            if (subInfo.subOption == "Visible")
            {
                GUIManager.Instance.TableButtonObject.Visible = tableButtonVisible.Value;
            }
            // If both BindContent and UnbindContent are chosen, they run in the order of the
            // returned indexes. With bind first, the button ends up with the empty handler.
            if (subInfo.subOption == "BindContent")
            {
                BindeTable(true);
            }
            if (subInfo.subOption == "UnbindContent")
            {
                BindeTable(false);
            }
        }
    }
    

    private void HandleHandbookButtonAction(int optionIndex, OptionInfo optionInfo)
    {
        int[] indexes = GetChoicedSubOptions(optionIndex);

        foreach (var subOptIndex in indexes)
        {
            var subInfo = optionInfo.subInfos[subOptIndex];
            if (subInfo.subOption == "Visible")
            {
                GUIManager.Instance.HandbookButtonObject.Visible = handbookButtonVisible.Value;
            }
            if (subInfo.subOption == "BindContent")
            {
            }
            if (subInfo.subOption == "UnbindContent")
            {
            }
        }
    }


    /// <summary>
    /// Does nothing when no GameObject is assigned or it has no Table component. Otherwise the
    /// table is registered with TableNotificator for both bind and unbind.
    /// </summary>
    private void BindeTable(bool bind)
    {
        if (tableGameObjectToBind.Value != null)
        {
            Table table = tableGameObjectToBind.Value.GetComponent<Table>();
            if (table != null)
            {
                TableNotificator.Table = table;
                if (bind)
                {
                    // The closure captures this table instance, so each click flips its visibility
                    // based on IsVisible at that moment. For example, a hidden table is shown on
                    // the first click and hidden again on the second.
                    clickOnTable = new Action(() =>
                    {
                        if (table.IsVisible())
                        {
                            table.SetVisible(false);
                        }
                        else
                        {                            
                            table.SetVisible(true);
                        }
                    });
                    GUIManager.Instance.TableButtonObject.ClickOn = clickOnTable;
                }
                else
                {
                    // Unbinding happens only if this instance bound earlier. The click is then
                    // replaced with a do-nothing delegate rather than set to null.
                    if (clickOnTable != null)
                    {
                        GUIManager.Instance.TableButtonObject.ClickOn = new Action(() => { 
                            //empty
                        });
                    }
                }
            }
        }
    }
    

    //------------------------
    public override string[] OPTIONS()
    {
        // Returns the same array instance on every call, so all callers share it.
        return options;
    }

    public override Dictionary<string, OptionInfo> OptionsInfos()
    {
        return optionsInfo;
    }
}
