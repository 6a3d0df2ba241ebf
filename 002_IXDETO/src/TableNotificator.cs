/*
 * Shows the number of wrong values in one Table as a badge that is hidden when the count is zero.
 * Static access goes to the first TableNotificator found under the "GUI" object, inactive ones
 * included. Assigning Table subscribes to that table's change event and recounts at once. While
 * enabled, the Ctrl+Shift+Alt+F key handler, and in the Windows editor also a click, fill in all
 * correct values.
 */
using UnityEngine;

public class TableNotificator : MonoBehaviour
{
    public UILabel label;
    public GameObject notificator;

    Table table;
    public static Table Table
    {
        get 
        {
            return Instance.table;
        }
        set
        {
            // Assigning subscribes the single instance to the given table.
            Instance.SubscribeToTable(value);
        }
    }

    static TableNotificator instance;
    static TableNotificator Instance
    {
        get
        {
            if (instance == null)
            {
                GameObject guiObj = GameObject.Find("GUI");
                // Passing true includes inactive children, so the badge object can be found while
                // hidden.
                instance = guiObj.GetComponentsInChildren<TableNotificator>(true)[0];
            }
            return instance;
        }
    }

    public static void UnSubscribeFromTable()
    {
    }

    public void OnEnable()
    {
        // The OnEnable and OnDisable pair keep the key subscription only while this component is
        // enabled.
        GUIManager.Instance.KeyHandler.OnCTRLShiftAltF += FillTable;
    }
    public void OnDisable()
    {
        GUIManager.Instance.KeyHandler.OnCTRLShiftAltF -= FillTable;
    }

    public void ClickOnNotificator()
    {
        if (Application.platform == RuntimePlatform.WindowsEditor)
            FillTable();
    }

    void FillTable()
    {
        if (table != null)
            table.FillAllRightValues(true);
    }

    void SubscribeToTable(Table tbl)
    {
        table = tbl;
        table.changeValuesEvent += ChangeValueInTable;

        ChangeValueInTable();
    }

    void ChangeValueInTable()
    {
        // The badge shows the count from GetWrongValues(true); zero hides it.
        int wrongValueCount = table.GetWrongValues(true);

        if (wrongValueCount > 0)
        {
            if (!notificator.active)
                notificator.SetActive(true);
            label.text = wrongValueCount.ToString();
        }
        else
        {
            notificator.SetActive(false);
        }
    }
}
