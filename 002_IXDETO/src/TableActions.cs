/*
 * Drives Table components from a PlayMaker state: one action instance offers nineteen named
 * options, and each option the designer selects runs its own helper against the GameObject set for
 * it. The constructor builds the option list and a map from each option name to the fields it
 * uses, and OPTIONS and OptionsInfos hand both to the ParentActions base. OnEnter walks the
 * indexes returned by GetChoicedIndexes and dispatches each one by its name. CheckCells,
 * CheckCollumns and FullCheck are flagged to repeat from OnUpdate, so the action finishes at once
 * only when none of them is selected. Button Setting is the one option with exit work: OnExit
 * restores the button states that OnEnter saved.
 */
using UnityEngine;

using HutongGames.PlayMaker;
using TooltipAttribute = HutongGames.PlayMaker.TooltipAttribute;
using System.Collections.Generic;

/// <summary>
/// Places the action under the NEW GUI category in the PlayMaker action browser.
/// </summary>
[ActionCategory("NEW GUI")]
public class TableActions : ParentActions {
    /// <summary>
    /// Receives the GameObject that the table loader returns for the xml below; the Load option
    /// only writes it and never reads it.
    /// </summary>
    [TooltipAttribute ("GameObject, куда сохраняется таблица")]
    public FsmGameObject storageTable;
    [TooltipAttribute ("Xml, из которой загружается таблица")]
    public TextAsset xml;
    [TooltipAttribute ("Флаг задания видимости")]
    public FsmBool visible;
    [TooltipAttribute ("Таблица, которой необходимо задать видимость")]
    public FsmGameObject visibleTable;
    /// <summary>
    /// Each value is copied into a List&lt;int&gt; before it is passed to the table, so an empty
    /// array still produces a call with an empty list.
    /// </summary>
    [TooltipAttribute("Индексы, которые необходимо добавить в открытые")]
    public FsmInt[] indexesForAdd;
    [TooltipAttribute("Таблица, которой необходимо добавить индексы")]
    public FsmGameObject indexesForAddTable;
    [TooltipAttribute("Индексы, которые необходимо удалить из открытых")]
    public FsmInt[] indexesForRemove;
    [TooltipAttribute("Таблица, из которой необходимо удалить индексы")]
    public FsmGameObject indexesForRemoveTable;
    [TooltipAttribute("Таблица, кнопки которой планируется редактировать")]
    public FsmGameObject settingButtonTable;
    [TooltipAttribute("Параметр видимости первой кнопки таблицы")]
    public FsmBool firstButtonVisible;
    [TooltipAttribute("Имя первой кнопки таблицы")]
    public FsmString firstButtonName;
    [TooltipAttribute("Флаг, очищать или не очищать присвоенный эвент первой кнопке")]
    public FsmBool firstButtonClearEvent;
    [TooltipAttribute("Event, посылаемый при клике на первую кнопку")]
    public FsmEvent firstButtonEvent;
    /// <summary>
    /// When true, the button's state is saved before this action changes it and restored when the
    /// state exits.
    /// </summary>
    [TooltipAttribute("Флаг, показывающий, что кнопка работает на ожидание клика")]
    public FsmBool firstButtonWaitClick;
    [TooltipAttribute ("Параметр видимости второй кнопки таблицы")]
    public FsmBool secondButtonVisible;
    [TooltipAttribute ("Имя второй кнопки таблицы")]
    public FsmString secondButtonName;
    [TooltipAttribute("Флаг, очищать или не очищать присвоенный эвент второй кнопке")]
    public FsmBool secondButtonClearEvent;
    [TooltipAttribute("Event, посылаемый при клике на вторую кнопку")]
    public FsmEvent secondButtonEvent;
    [TooltipAttribute("Флаг, показывающий, что кнопка работает на ожидание клика")]
    public FsmBool secondButtonWaitClick;
    [TooltipAttribute ("Параметр видимости третьей кнопки таблицы")]
    public FsmBool thirdButtonVisible;
    [TooltipAttribute ("Имя третьей кнопки таблицы")]
    public FsmString thirdButtonName;
    [TooltipAttribute("Флаг, очищать или не очищать присвоенный эвент третьей кнопке")]
    public FsmBool thirdButtonClearEvent;
    [TooltipAttribute("Event, посылаемый при клике на третью кнопку")]
    public FsmEvent thirdButtonEvent;
    [TooltipAttribute("Флаг, показывающий, что кнопка работает на ожидание клика")]
    public FsmBool thirdButtonWaitClick;
    /// <summary>
    /// If left empty, the table's close callback becomes an empty delegate instead of firing an
    /// event.
    /// </summary>
    [TooltipAttribute("Эвент который вызывается при закрытии таблицы")]
    public FsmEvent closeTableEvent;
    [TooltipAttribute("Таблица, которой присваивается эвент реагирующий на зыкрытие")]
    public FsmGameObject closeTableEventTable;
    [TooltipAttribute("Переменная, куда сохраним состояние видимости таблицы")]
    public FsmBool getVisibleStore;
    [TooltipAttribute("Таблица, состояние видимости которой нужно взять")]
    public FsmGameObject getVisibleStoreTable;
    [TooltipAttribute("Таблица, строки которой необходимо поменять местами")]
    public FsmGameObject swapTable;
    [TooltipAttribute("Строка, место которйо нужно поменять")]
    public FsmInt indexAToSwap;
    [TooltipAttribute("СТрока, место которйо нужно поменять")]
    public FsmInt indexBToSwap;

    [Tooltip("Таблица, значения ячееек которой необходимо получить")]
    public FsmGameObject getValuesTable;
    /// <summary>
    /// The X, Y and value arrays are read by index together and must have equal lengths, or
    /// GetValues does nothing.
    /// </summary>
    [Tooltip("Позиции целевых ячеек по X")]
    public FsmInt[] posXToGetValues;
    [Tooltip("Позиции целевых ячеек по Y")]
    public FsmInt[] posYToGetValues;
    [Tooltip("Массив, в который сохранятся полученные значения")]
    public FsmString[] getValues;

    [Tooltip("Таблица, значения ячейкам которой, необходимо задать")]
    public FsmGameObject setValuesTable;
    /// <summary>
    /// Element i of the X array, the Y array and setValues together describe one write, so the
    /// three arrays must have equal lengths or no cell is written.
    /// </summary>
    [Tooltip("Позиции целевых ячеек по X")]
    public FsmInt[] posXToSetValues;
    [Tooltip("Позиции целевых ячеек по Y")]
    public FsmInt[] posYToSetValues;
    [Tooltip("Значения, которые необходимо задать")]
    public FsmString[] setValues;

    [Tooltip("Таблица, ячейкам которой нужно задать формулы")]
    public FsmGameObject formulaTable;
    /// <summary>
    /// Paired by index with posYtoFormula and formulas; a length mismatch skips the whole option.
    /// </summary>
    [Tooltip("Позиции целевых ячеек по X")]
    public FsmInt[] posXtoFormula;
    [Tooltip("Позиции целевых ячеек по Y")]
    public FsmInt[] posYtoFormula;
    [Tooltip("Формулы, которые необходимо задать целевым ячейкам")]
    public FsmString[] formulas;

    [Tooltip("Таблица, ячейки которой необходимо проверить")]
    public FsmGameObject checkCellTable;
    [Tooltip("Позиции целевых ячеек по X")]
    public FsmInt[] posXToCheckCell;
    [Tooltip("Позиции целевых ячеек по Y")]
    public FsmInt[] posYToCheckCell;
    [Tooltip("Event, посылаемый, если все верно")]
    public FsmEvent checkCellRightEvent;
    [Tooltip("Event, посылаемый, если не все верно")]
    public FsmEvent checkСellWrongEvent;
    /// <summary>
    /// Rewritten on every run of CheckCells, including each frame while the action stays active.
    /// </summary>
    [Tooltip("Переменная, хранящая результат выполненной операции")]
    public FsmBool checkCellsResult;

    [Tooltip("Таблица, столбцы которой необходимо проверить")]
    public FsmGameObject checkCollumnTable;
    [Tooltip("Индексы столбцов, которые необходимо проверить")]
    public FsmInt[] collunmIndexes;
    [Tooltip("Event, посылаемый, если все верно")]
    public FsmEvent checkCollumnRightEvent;
    [Tooltip("Event, посылаемый, если не все верно")]
    public FsmEvent checkCollumnWrongEvent;
    [Tooltip("Переменная, хранящая результат выполненной операции")]
    public FsmBool checkCollumnsResult;

    /// <summary>
    /// Fields for FillRightValues: the table is common to all sub-options, fillOnlyOpened is passed
    /// unchanged to every fill call, and the coordinate, column and row arrays belong to the
    /// Concrete Cells, Collumns and Rows sub-options.
    /// </summary>
    public FsmGameObject tableForFillRightValues;
    public FsmBool fillOnlyOpened;
    public FsmInt[] posXtoFill;
    public FsmInt[] posYtoFill;
    public FsmInt[] collumnIndexesToFill;
    public FsmInt[] rowIndexesToFill;

    /// <summary>
    /// Fields for SetRightValues: rightValuesToSet is shared by all three sub-options, while the
    /// coordinate arrays, the single column id and the single row id each belong to one sub-option.
    /// </summary>
    public FsmGameObject tableForSetRightValues;
    public FsmInt[] posXToSetRightValues;
    public FsmInt[] posYToSetRightValues;
    public FsmInt collumnIdToSetRightValues;
    public FsmInt rowIdToSetRightValues;
    public FsmString[] rightValuesToSet;

    /// <summary>
    /// Fields for FullCheck; fullCkeckStoreResult is overwritten each time the check runs.
    /// </summary>
    public FsmGameObject tableForFullCheck;
    public FsmBool fullCheckOnlyOpened;
    public FsmEvent fullCheckSuccessEvent;
    public FsmEvent fullCheckFailureEvent;
    public FsmBool fullCkeckStoreResult;

    /// <summary>
    /// Each of these three GameObjects is used by exactly one of the Show options.
    /// </summary>
    public FsmGameObject showHeaderTable;
    public FsmGameObject showFirstClosedRowTable;
    public FsmGameObject showAllTable;
    
    /// <summary>
    /// Option names by position: an index from GetChoicedIndexes means options[index], and each
    /// name must equal both a key in optionsInfo and a string tested in OnEnter.
    /// </summary>
    string[] options;
    /// <summary>
    /// Maps each option name to its OptionInfo, which lists the names of the fields that option
    /// uses, and for some options sub-options and the everyFrame flag.
    /// </summary>
    Dictionary<string, OptionInfo> optionsInfo;
    /// <summary>
    /// Builds the option list and its descriptions once for each action instance.
    /// </summary>
    public TableActions()
    {
        options = new string[] {
                "Load",
                "SetVisible",
                "AddIndexesToOpen",
                "RemoveIndexesFromOpen",
                "SwapIndexes",
                "GetVisible",
                "Set Close Table Event",
                "Button Setting",
                "SetValues",
                "GetValues",
                "Formula",
                "CheckCells",
                "CheckCollumns",
                "FillRightValues",
                "SetRightValues",
                "FullCheck",
                "ShowHeader",
                "ShowFirstClosedRow",
                "ShowAll"
        };
        // Filled through a local variable that has the same name as the field, then stored in the
        // field once every entry has been added.
        Dictionary<string, OptionInfo> optionsInfo = new Dictionary<string, OptionInfo>();
        // Each string names a field declared above, so the entry has to change whenever one of
        // those fields is renamed.
        optionsInfo.Add("Load", new OptionInfo("Load", new string[] { "storageTable", "xml" }));
        optionsInfo.Add("SetVisible", new OptionInfo("SetVisible", new string[] { "visibleTable", "visible" }));
        optionsInfo.Add("GetVisible", new OptionInfo("GetVisible", new string[] { "getVisibleStoreTable", "getVisibleStore" }));
        optionsInfo.Add("AddIndexesToOpen", new OptionInfo("AddIndexesToOpen", new string[] { "indexesForAddTable", "indexesForAdd" }));
        optionsInfo.Add("RemoveIndexesFromOpen", new OptionInfo("RemoveIndexesFromOpen", new string[] { "indexesForRemoveTable", "indexesForRemove" }));
        optionsInfo.Add("SwapIndexes", new OptionInfo("SwapIndexes", new string[] { "swapTable", "indexAToSwap", "indexBToSwap" }));
        optionsInfo.Add("Set Close Table Event", new OptionInfo("Set Close Table Event", new string[] { "closeTableEventTable", "closeTableEvent" }));
        // Button Setting has one sub-option per table button, each with its own five fields;
        // settingButtonTable is listed separately because every button sub-option shares it.
        optionsInfo.Add("Button Setting", new OptionInfo("Button Setting", new SubOptionsInfo[] {
            new SubOptionsInfo("First", new string[] { "firstButtonVisible", "firstButtonName", "firstButtonClearEvent", "firstButtonEvent", "firstButtonWaitClick" }),
            new SubOptionsInfo("Second", new string[] { "secondButtonVisible", "secondButtonName", "secondButtonClearEvent", "secondButtonEvent", "secondButtonWaitClick" }),
            new SubOptionsInfo("Third", new string[] { "thirdButtonVisible", "thirdButtonName", "thirdButtonClearEvent", "thirdButtonEvent", "thirdButtonWaitClick" })
        }, new string[] { "settingButtonTable" }));
        optionsInfo.Add("SetValues", new OptionInfo("SetValues", new string[] { "setValuesTable", "posXToSetValues", "posYToSetValues", "setValues" }));
        optionsInfo.Add("GetValues", new OptionInfo("GetValues", new string[] { "getValuesTable", "posXToGetValues", "posYToGetValues", "getValues" }));
        optionsInfo.Add("Formula", new OptionInfo("Formula", new string[] { "formulaTable", "posXtoFormula", "posYtoFormula", "formulas" }));
        // The trailing true marks CheckCells as an everyFrame option; OnEnter reads that flag to
        // decide whether to call Finish.
        optionsInfo.Add("CheckCells", new OptionInfo("CheckCells", new string[] { "checkCellTable", "posXToCheckCell", "posYToCheckCell", "checkCellRightEvent", "checkСellWrongEvent", "checkCellsResult" }, true));
        optionsInfo.Add("CheckCollumns", new OptionInfo("CheckCollumns", new string[] { "checkCollumnTable", "collunmIndexes", "checkCollumnRightEvent", "checkCollumnWrongEvent", "checkCollumnsResult" }, true));
        // FillRightValues offers four sub-options; All lists no fields because it fills the whole
        // table, and the table and fillOnlyOpened are shared by all four.
        optionsInfo.Add("FillRightValues", new OptionInfo("FillRightValues", new SubOptionsInfo[] { new SubOptionsInfo("Concrete Cells", new string[] { "posXtoFill", "posYtoFill" }),
                                                                                                    new SubOptionsInfo("Collumns", new string[]{ "collumnIndexesToFill" }),
                                                                                                    new SubOptionsInfo("Rows", new string[] { "rowIndexesToFill" }),
                                                                                                    new SubOptionsInfo("All", new string[]{}) },
                                                                                                   new string[] { "tableForFillRightValues", "fillOnlyOpened" }));
        // SetRightValues has no All sub-option; the shared fields are the table and the values to
        // write.
        optionsInfo.Add("SetRightValues", new OptionInfo("SetRightValues", new SubOptionsInfo[] { new SubOptionsInfo("Concrete Cells", new string[] { "posXToSetRightValues", "posYToSetRightValues" }),
                                                                                                    new SubOptionsInfo("Collumns", new string[]{ "collumnIdToSetRightValues" }),
                                                                                                    new SubOptionsInfo("Rows", new string[] { "rowIdToSetRightValues" }) },
                                                                                                   new string[] { "tableForSetRightValues", "rightValuesToSet" }));

        // FullCheck is the third option marked everyFrame, so OnUpdate repeats it as well.
        optionsInfo.Add("FullCheck", new OptionInfo("FullCheck", new string[] { "tableForFullCheck", "fullCheckOnlyOpened", "fullCkeckStoreResult", "fullCheckSuccessEvent", "fullCheckFailureEvent" }, true));
        optionsInfo.Add("ShowHeader", new OptionInfo("ShowHeader", new string[] { "showHeaderTable" }));
        optionsInfo.Add("ShowFirstClosedRow", new OptionInfo("ShowFirstClosedRow", new string[] { "showFirstClosedRowTable" }));
        optionsInfo.Add("ShowAll", new OptionInfo("ShowAll", new string[] { "showAllTable" }));
        this.optionsInfo = optionsInfo;
    }

    /// <summary>
    /// Runs each selected option once, in the order the indexes arrive, then finishes unless a
    /// repeating check is selected.
    /// </summary>
    public override void OnEnter()
    {
        string choice = string.Empty;
        foreach (int item in GetChoicedIndexes())
        {
            // Each index is turned back into a name, so indexes must keep pointing at the same
            // positions in options.
            choice = options[item];
            // The tests are separate ifs rather than else-ifs, but a name equals only one string,
            // so each index runs exactly one helper.
            if (choice == "Load")
            {
                LoadTable();
            }
            if (choice == "SetVisible")
            {
                SetVisible();
            }
            if (choice == "GetVisible")
            {
                GetVisible();
            }
            if (choice == "AddIndexesToOpen")
            {
                AddIndexesToOpen();
            }
            if (choice == "RemoveIndexesFromOpen")
            {
                RemoveIndexesFromOpen();
            }
            if (choice == "SetValues")
            {
                SetValues();
            }
            if (choice == "GetValues")
            {
                GetValues();
            }
            if (choice == "SwapIndexes")
            {
                SwapIndexes();
            }
            if (choice == "Set Close Table Event")
            {
                SetCloseTableEvent();
            }
            if (choice == "Button Setting")
            {
                // Button Setting gets its own index and OptionInfo so the helper can look up which
                // buttons were chosen as sub-options.
                ButtonSettingOnEnter(item, optionsInfo["Button Setting"]);
            }
            if (choice == "Formula")
            {
                Formulas();
            }
            if (choice == "CheckCells")
            {
                CheckCells();
            }
            if (choice == "CheckCollumns")
            {
                CheckCollumns();
            }
            if (choice == "FillRightValues")
            {
                // FillRightValues and SetRightValues also receive the index and OptionInfo,
                // because their work depends on the selected sub-options.
                FillRightValues(item, optionsInfo["FillRightValues"]);
            }
            if (choice == "SetRightValues")
            {
                SetRightValues(item, optionsInfo["SetRightValues"]);
            }
            if (choice == "FullCheck")
            {
                TableFullCheck();
            }
            if (choice == "ShowHeader")
            {
                ShowHeader();
            }
            if (choice == "ShowFirstClosedRow")
            {
                ShowFirstClosedRow();
            }
            if (choice == "ShowAll")
            {
                ShowAllTable();
            }
        }
        // If an everyFrame option (CheckCells, CheckCollumns or FullCheck) is among the options, the
        // action stays active and OnUpdate repeats the checks every frame until a fired event moves
        // the state machine on.
        if (!System.Array.Exists(GetChoicedIndexes(), item => optionsInfo[options[item]].everyFrame))
        {
            Finish();
        }
    }

    /// <summary>
    /// Only reached when OnEnter did not finish. It repeats just the three checks, so one-shot
    /// options chosen with them, such as SetValues, run only once in OnEnter.
    /// </summary>
    public override void OnUpdate()
    {
        foreach (int item in GetChoicedIndexes())
        {
            string choice = options[item];
            if (choice == "CheckCells")
            {
                CheckCells();
            }
            if (choice == "CheckCollumns")
            {
                CheckCollumns();
            }
            if(choice == "FullCheck")
            {
                TableFullCheck();
            }
        }
    }

    /// <summary>
    /// The base handles the general clearing for the option first; after that, only FillRightValues
    /// resets fields of its own here.
    /// </summary>
    public override void ClearField(int optionIndex)
    {
        base.ClearField(optionIndex);
        string choice = options[optionIndex];
        if (choice == "Load")
        {
        }
        if (choice == "SetVisible")
        {
        }
        if (choice == "GetVisible")
        {
        }
        if (choice == "AddIndexesToOpen")
        {
        }
        if (choice == "RemoveIndexesFromOpen")
        {
        }
        if (choice == "SetValues")
        {
        }
        if (choice == "GetValues")
        {
        }
        if (choice == "SwapIndexes")
        {
        }
        if (choice == "Set Close Table Event")
        {
        }
        if (choice == "Button Setting")
        {
        }
        if (choice == "Formula")
        {
        }
        if (choice == "CheckCells")
        {
        }
        if (choice == "CheckCollumns")
        {
        }
        // Sets every field that FillRightValues uses, both shared and per sub-option, to null.
        if (choice == "FillRightValues")
        {
            tableForFillRightValues = null;
            fillOnlyOpened = null;

            posXtoFill = null;
            posYtoFill = null;

            collumnIndexesToFill = null;
            rowIndexesToFill = null;
        }
    }

    /// <summary>
    /// Calls the base exit first, then undoes button changes; no other option leaves anything to
    /// restore.
    /// </summary>
    public override void OnExit()
    {
        base.OnExit();
        foreach (int item in GetChoicedIndexes())
        {
            string choice = options[item];
            if (choice == "Button Setting")
            {
                ButtonSettingOnExit(item, optionsInfo["Button Setting"]);
            }
        }
    }

    /// <summary>
    /// Like the other Show helpers, this expects its GameObject variable to be set and skips the
    /// call only when the GameObject has no Table component.
    /// </summary>
    void ShowAllTable()
    {
        Table table = showAllTable.Value.GetComponent<Table>();
        if (table == null)
        {
            return;
        }
        table.ShowAllTable();
    }
    
    void ShowHeader()
    {
        Table table = showHeaderTable.Value.GetComponent<Table>();
        if (table != null)
        {
            table.ShowHeader();
        }
    }

    void ShowFirstClosedRow()
    {
        Table table = showFirstClosedRowTable.Value.GetComponent<Table>();
        if (table != null)
        {
            table.ShowFirstClosedRow();
        }
    }

    /// <summary>
    /// Called from OnEnter and then every frame. It stores the table's verdict and fires the
    /// success or failure event when that event is set.
    /// </summary>
    void TableFullCheck()
    {
        // Unlike the other helpers, a missing Table component does not make this a no-op.
        Table table = tableForFullCheck.Value.GetComponent<Table>();
        if (table != null)
        {
            // fullCheckOnlyOpened is passed straight to CheckFull.
            fullCkeckStoreResult.Value = table.CheckFull(fullCheckOnlyOpened.Value);
            if (fullCkeckStoreResult.Value)
            {
                if (fullCheckSuccessEvent != null)
                {
                    Fsm.Event(fullCheckSuccessEvent);
                }
            }
            else
            {
                if (fullCheckFailureEvent != null)
                {
                    Fsm.Event(fullCheckFailureEvent);
                }
            }
        }
        else
        {
            // Throws a SystemException instead of returning quietly.
            throw new System.SystemException("МУДИЛА, Поправь таблицу");
        }
    }

    /// <summary>
    /// Runs each selected sub-option in turn against one table. For example, Collumns with
    /// collumnIdToSetRightValues = 2 and rightValuesToSet = {"a","b"} calls
    /// SetCollumnRightValuesByCollumnId(2, {"a","b"}). Selecting both Collumns and Rows writes the
    /// same value list into a column and into a row.
    /// </summary>
    void SetRightValues(int optionIndex, OptionInfo optionInfo)
    {
        Table table = tableForSetRightValues.Value.GetComponent<Table>();
        if (table != null)
        {
            // These are indexes into optionInfo.subInfos, the list built for this option in the
            // constructor.
            int[] choices = GetChoicedSubOptions(optionIndex);
            foreach (int choice in choices)
            {
                SubOptionsInfo currentSubOption = optionInfo.subInfos[choice];
                if (currentSubOption.subOption == "Concrete Cells")
                {
                    // Table takes plain arrays, so each FsmInt or FsmString array is converted
                    // through OtherUtils first.
                    int[] posXToSetRigthValuesCommonIntArray = OtherUtils.FsmIntArrayToCommonIntArray(posXToSetRightValues);
                    int[] posYToSetRightValuesCommonIntArray = OtherUtils.FsmIntArrayToCommonIntArray(posYToSetRightValues);
                    string[] rightValuesToSetCommonStringArray = OtherUtils.FsmStringArrayToCommonStringArray(rightValuesToSet);
                    table.SetCellsRightValuesByCoor(posXToSetRigthValuesCommonIntArray, posYToSetRightValuesCommonIntArray, rightValuesToSetCommonStringArray);
                }
                if (currentSubOption.subOption == "Collumns")
                {
                    string[] rightValuesToSetCommonStringArray = OtherUtils.FsmStringArrayToCommonStringArray(rightValuesToSet);
                    table.SetCollumnRightValuesByCollumnId(collumnIdToSetRightValues.Value, rightValuesToSetCommonStringArray);
                }
                if (currentSubOption.subOption == "Rows")
                {
                    string[] rightValuesToSetCommonStringArray = OtherUtils.FsmStringArrayToCommonStringArray(rightValuesToSet);
                    table.SetRowRightValuesByRowId(rowIdToSetRightValues.Value, rightValuesToSetCommonStringArray);
                }
            }
        }
    }

    /// <summary>
    /// Runs each selected fill sub-option against one table, passing fillOnlyOpened to every call;
    /// All needs no extra fields and fills the whole table.
    /// </summary>
    void FillRightValues(int optionIndex, OptionInfo optionInfo)
    {
        Table table = tableForFillRightValues.Value.GetComponent<Table>();
        if (table != null)
        {
            int[] choices = GetChoicedSubOptions(optionIndex);
            foreach (int choice in choices)
            {
                SubOptionsInfo currentSubOption = optionInfo.subInfos[choice];
                if (currentSubOption.subOption == "Concrete Cells")
                {
                    // Concrete Cells pairs posXtoFill[i] with posYtoFill[i]; the X and Y arrays
                    // are converted separately and handed over together.
                    int[] posXtoFillCommonIntArray = OtherUtils.FsmIntArrayToCommonIntArray(posXtoFill);
                    int[] posYToFillCommonIntArray = OtherUtils.FsmIntArrayToCommonIntArray(posYtoFill);
                    table.FillCellsRightValuesByCoor(posXtoFillCommonIntArray, posYToFillCommonIntArray, fillOnlyOpened.Value);
                }
                if (currentSubOption.subOption == "Collumns")
                {
                    int[] collumnIndexesToFillCommonIntArray = OtherUtils.FsmIntArrayToCommonIntArray(collumnIndexesToFill);
                    table.FillCollumnsRightValuesByCollumnsIds(collumnIndexesToFillCommonIntArray, fillOnlyOpened.Value);
                }
                if (currentSubOption.subOption == "Rows")
                {
                    int[] rowIndexesToFillCommonIntArray = OtherUtils.FsmIntArrayToCommonIntArray(rowIndexesToFill);
                    table.FillRowsRightValuesByRowsId(rowIndexesToFillCommonIntArray, fillOnlyOpened.Value);
                }
                if (currentSubOption.subOption == "All")
                {
                    table.FillAllRightValues(fillOnlyOpened.Value);
                }
            }
        }
    }

    /// <summary>
    /// Runs once from OnEnter and then every frame. Each run overwrites checkCellsResult and fires
    /// the right or wrong event only if that event is set. The third argument to Table.CheckCells
    /// is always true.
    /// </summary>
    void CheckCells()
    {
        Table table = checkCellTable.Value.GetComponent<Table>();
        if (table != null)
        {
            int[] posXToCheckCellCommnoIntArray = OtherUtils.FsmIntArrayToCommonIntArray(posXToCheckCell);
            int[] posYToCheckCellCommnoIntArray = OtherUtils.FsmIntArrayToCommonIntArray(posYToCheckCell);
            checkCellsResult.Value = table.CheckCells(posXToCheckCellCommnoIntArray, posYToCheckCellCommnoIntArray, true);
            if (checkCellsResult.Value)
            {
                if (checkCellRightEvent != null)
                {
                    Fsm.Event(checkCellRightEvent);
                }
            }
            else
            {
                if (checkСellWrongEvent != null)
                {
                    Fsm.Event(checkСellWrongEvent);
                }
            }
        }
    }

    /// <summary>
    /// The column indexes are copied out of the FsmInt array by hand. The returned bool picks which
    /// of the two events is passed to Fsm.Event, and this helper does not write the result to any
    /// variable.
    /// </summary>
    void CheckCollumns()
    {
        Table table = checkCollumnTable.Value.GetComponent<Table>();
        if (table != null)
        {
            int[] arr = new int[collunmIndexes.Length];
            for (int i = 0; i < collunmIndexes.Length; i++)
            {
                arr[i] = collunmIndexes[i].Value;
            }
            bool result = table.CheckCollumns(arr, true);
            if (result)
            {
                Fsm.Event(checkCollumnRightEvent);
            }
            else
            {
                Fsm.Event(checkCollumnWrongEvent);
            }
        }
    }

    /// <summary>
    /// Sets one formula per target cell. For example, three X values, three Y values and three
    /// formulas give three calls, with formulas[i] placed at (posXtoFormula[i], posYtoFormula[i]).
    /// If any of the three arrays has a different length, nothing is set.
    /// </summary>
    void Formulas()
    {
        Table table = formulaTable.Value.GetComponent<Table>();
        bool tableIsRigth = posXtoFormula.Length == posYtoFormula.Length && posXtoFormula.Length == formulas.Length;
        if (table != null && tableIsRigth)
        {
            for (int i = 0; i < formulas.Length; i++)
            {
                // Argument order is formula first, then X, then Y.
                table.SetFormulaToCellByCoord(formulas[i].Value, posXtoFormula[i].Value, posYtoFormula[i].Value);
            }
        }
    }

    /// <summary>
    /// Writes setValues[i] into cell (posXToSetValues[i], posYToSetValues[i]) for each i, but only
    /// when all three arrays have the same length.
    /// </summary>
    void SetValues()
    {
        Table table = setValuesTable.Value.GetComponent<Table>();
        bool tableIsRigth = posXToSetValues.Length == posYToSetValues.Length && posXToSetValues.Length == setValues.Length;
        if (table != null && tableIsRigth)
        { 
            for (int i = 0; i < setValues.Length; i++)
            {
                table.SetValueToCellByCoord(setValues[i].Value, posXToSetValues[i].Value, posYToSetValues[i].Value);
            }
        }
    }

    /// <summary>
    /// Reads cells into the FsmString variables in getValues. For example, X = {0,1} and Y = {2,2}
    /// fill getValues[0] from (0,2) and getValues[1] from (1,2). With a length mismatch, the
    /// variables keep their old values.
    /// </summary>
    void GetValues()
    {
        Table table = getValuesTable.Value.GetComponent<Table>();
        bool arrayLengthsIsTrue = posXToGetValues.Length == posYToGetValues.Length && posXToGetValues.Length == getValues.Length;
        if (table != null && arrayLengthsIsTrue)
        {
            for (int i = 0; i < getValues.Length; i++)
            {
                getValues[i].Value = table.GetValueFromCellByCoord(posXToGetValues[i].Value, posYToGetValues[i].Value);
            }
        }
    }

    /// <summary>
    /// Passes both indexes to the table unchanged; no range check happens here.
    /// </summary>
    void SwapIndexes()
    {
        Table table = swapTable.Value.GetComponent<Table>();
        if (table != null)
        {
            table.SwapIndexes(indexAToSwap.Value, indexBToSwap.Value);
        }
    }

    /// <summary>
    /// Each call replaces the table's close callback, so the most recent action to run wins.
    /// </summary>
    void SetCloseTableEvent()
    {
        Table table = closeTableEventTable.Value.GetComponent<Table>();
        if (table != null)
        {
            if (closeTableEvent != null)
            {
                // The lambda reads closeTableEvent when the table invokes it, not when it is
                // assigned.
                table.closeTableEvent = () => { Fsm.Event(closeTableEvent); };
            }
            else
            {
                // With no event set, any earlier handler is still overwritten and closing does
                // nothing here.
                table.closeTableEvent = () => { };
            }
        }
    }

    /// <summary>
    /// The loader's result is stored as returned, so storageTable holds whatever LoadTable produces
    /// from the xml asset.
    /// </summary>
    void LoadTable()
    {
        storageTable.Value = GUIManager.Instance.TableLoader.LoadTable(xml);
    }

    /// <summary>
    /// This is one of the few helpers that checks the GameObject variable for null before calling
    /// GetComponent.
    /// </summary>
    void SetVisible()
    {
        if (visibleTable.Value != null)
        {
            Table table = visibleTable.Value.GetComponent<Table>();
            if (table != null)
            {
                table.SetVisible(visible.Value);
            }
        }
    }

    void GetVisible()
    {
        Table table = getVisibleStoreTable.Value.GetComponent<Table>();
        if (table != null)
        {
            getVisibleStore.Value = table.IsVisible();
        }
    }

    /// <summary>
    /// Copies the selected indexes into a list and passes it to the table in one call; a null
    /// GameObject or a missing Table component skips the option.
    /// </summary>
    void AddIndexesToOpen()
    {
        if (indexesForAddTable.Value != null)
        {
            Table table = indexesForAddTable.Value.GetComponent<Table>();
            if (table != null)
            {
                List<int> indexlist = new List<int>();
                foreach (FsmInt item in indexesForAdd)
                {
                    indexlist.Add(item.Value);
                }
                table.AddIndexesToOpen(indexlist);
            }
        }
    }

    /// <summary>
    /// Here the guard is on the index array itself; the table variable is used without a null
    /// check.
    /// </summary>
    void RemoveIndexesFromOpen()
    {
        if (indexesForRemove != null)
        {
            Table table = indexesForRemoveTable.Value.GetComponent<Table>();
            if (table != null)
            {
                List<int> indexlist = new List<int>();
                foreach (FsmInt item in indexesForRemove)
                {
                    indexlist.Add(item.Value);
                }
                table.RemoveIndexesFromOpen(indexlist);
            }
        }
    }

    /// <summary>
    /// Configures each selected button on the chosen table. Saving comes first, so the saved state
    /// is the one from before this action and OnExit can put it back. The order clear-then-add
    /// means a cleared button ends up with only this state's event handler.
    /// </summary>
    void ButtonSettingOnEnter(int optionIndex, OptionInfo optionInfo)
    {
        Table table = settingButtonTable.Value.GetComponent<Table>();
        if (table != null)
        {
            int[] buttonChoices = GetChoicedSubOptions(optionIndex);
            foreach (int choice in buttonChoices)
            {
                SubOptionsInfo currentSubOption = optionInfo.subInfos[choice];
                if (currentSubOption.subOption == "First")
                {
                    // Must run before the visibility, name or handler changes below, or the saved
                    // state would already include them.
                    if (firstButtonWaitClick.Value)
                    {
                        table.SaveButtonState(Table.Buttons.First);
                    }
                    // Visibility is applied on every entry, even when no name or event is given.
                    table.SetButtonVisible(Table.Buttons.First, firstButtonVisible.Value);
                    // An empty or null name leaves the button's current label unchanged.
                    if (!string.IsNullOrEmpty(firstButtonName.Value))
                    {
                        table.SetButtonName(Table.Buttons.First, firstButtonName.Value);
                    }
                    // Clearing replaces the whole delegate with an empty one. Without it, each
                    // entry into the state appends another handler, and one click could fire the
                    // event several times.
                    if (firstButtonClearEvent.Value)
                    {
                        table.firstButtonClick = () => { };
                    }
                    if (firstButtonEvent != null)
                    {
                        // The lambda reads firstButtonEvent when the button is clicked and sends
                        // it through this action's Fsm.
                        table.firstButtonClick += () => { Fsm.Event(firstButtonEvent); };
                    }
                }
                else if (currentSubOption.subOption == "Second")
                {
                    if (secondButtonWaitClick.Value)
                    {
                        table.SaveButtonState(Table.Buttons.Second);
                    }
                    table.SetButtonVisible(Table.Buttons.Second, secondButtonVisible.Value);
                    if (!string.IsNullOrEmpty(secondButtonName.Value))
                    {
                        table.SetButtonName(Table.Buttons.Second, secondButtonName.Value);
                    }
                    if (secondButtonClearEvent.Value)
                    {
                        table.secondButtonClick = () => { };
                    }
                    if (secondButtonEvent != null)
                    {
                        // Same clear-then-append sequence as for the first button, applied to the
                        // second button's delegate.
                        table.secondButtonClick += () => { Fsm.Event(secondButtonEvent); };
                    }
                }
                else if (currentSubOption.subOption == "Third")
                {
                    if (thirdButtonWaitClick.Value)
                    {
                        table.SaveButtonState(Table.Buttons.Third);
                    }
                    table.SetButtonVisible(Table.Buttons.Third, thirdButtonVisible.Value);
                    if (!string.IsNullOrEmpty(thirdButtonName.Value))
                    {
                        table.SetButtonName(Table.Buttons.Third, thirdButtonName.Value);
                    }
                    if (thirdButtonClearEvent.Value)
                    {
                        table.thirdButtonClick = () => { };
                    }
                    if (thirdButtonEvent != null)
                    {
                        // Same clear-then-append sequence, for the third button.
                        table.thirdButtonClick += () => { Fsm.Event(thirdButtonEvent); };
                    }
                }
            }
        }
    }

    /// <summary>
    /// Restores only the buttons whose WaitClick flag is true, which are the same buttons whose
    /// state OnEnter saved, provided the sub-option choices and flags have not changed in between.
    /// </summary>
    void ButtonSettingOnExit(int optionIndex, OptionInfo optionInfo)
    {
        Table table = settingButtonTable.Value.GetComponent<Table>();
        if (table != null)
        {
            // Uses the same sub-option indexes as OnEnter, so both methods walk the same set of
            // buttons.
            int[] buttonChoices = GetChoicedSubOptions(optionIndex);
            foreach (int choice in buttonChoices)
            {
                SubOptionsInfo currentSubOption = optionInfo.subInfos[choice];
                if (currentSubOption.subOption == "First")
                {
                    if (firstButtonWaitClick.Value)
                    {
                        table.LoadSavedButtonState(Table.Buttons.First);
                    }
                }
                else if (currentSubOption.subOption == "Second")
                {
                    if (secondButtonWaitClick.Value)
                    {
                        table.LoadSavedButtonState(Table.Buttons.Second);
                    }
                }
                else if (currentSubOption.subOption == "Third")
                {
                    if (thirdButtonWaitClick.Value)
                    {
                        table.LoadSavedButtonState(Table.Buttons.Third);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Returns the array itself rather than a copy.
    /// </summary>
    public override string[] OPTIONS()
    {
        return options;
    }

    /// <summary>
    /// Returns the dictionary built in the constructor, keyed by the same names as options.
    /// </summary>
    public override Dictionary<string, OptionInfo> OptionsInfos()
    {
        return optionsInfo;
    }
}
