/*
 * Builds a table input cell by hand, a TableInput joined to an NGUI input field with its label and
 * background plus up and down buttons under a UI root, then drives it through EngineHost's
 * simulated clicks, keys and frame steps. MakeCell sets the widget, back, input and button
 * references on TableInput and steps one frame after Initialization, so the cell is set up before
 * a test touches it. Each test calls EngineHost.Reset first so objects and input state from
 * earlier tests do not carry over.
 */
using NewModelData;
using UnityEngine;
using Xunit;

// Job 13 (data tables): a table input cell (TableInput) joined to NGUI widgets, run on the engine loop.
public class NGUITableInputTests
{
    /// <summary>
    /// Holds the pieces a test needs to click or assert on after MakeCell returns.
    /// </summary>
    class Cell
    {
        public TableInput Input;
        public UIInput Field;
        public UILabel Label;
        public UIImageButton Up;
    }

    // A float cell: reference 2.5 +- 0.1, step 0.05 (two decimals), as a table row under the GUI's root would hold it.
    static Cell MakeCell()
    {
        var go = new GameObject("Cell");
        go.transform.parent = new GameObject("UI Root").AddComponent<UIRoot>().transform;
        var cell = new Cell();
        cell.Input = go.AddComponent<TableInput>();
        cell.Input.widget = go.AddComponent<UIWidget>();
        cell.Input.back = new GameObject("Back").AddComponent<UISprite>();
        cell.Input.back.transform.parent = go.transform;

        var field = new GameObject("Input");
        field.transform.parent = go.transform;
        cell.Field = field.AddComponent<UIInput>();
        var label = new GameObject("Label");
        label.transform.parent = field.transform;
        cell.Label = label.AddComponent<UILabel>();
        // The field's label is the same UILabel the tests read, so the formatted value is asserted
        // on it.
        cell.Field.label = cell.Label;
        var fieldBack = new GameObject("Background");
        fieldBack.transform.parent = field.transform;
        fieldBack.AddComponent<UISprite>();
        cell.Input.input = cell.Field;

        cell.Up = new GameObject("Up").AddComponent<UIImageButton>();
        cell.Up.transform.parent = go.transform;
        cell.Input.upButton = cell.Up;
        cell.Input.downButton = new GameObject("Down").AddComponent<UIImageButton>();
        cell.Input.downButton.transform.parent = go.transform;

        cell.Input.Initialization(new Input<float>(1, 1, "Float", "white", "red",
            new Value<float>("init", "init", 0f), new Value<float>("ref", "ref", 2.5f), true, true,
            new Value<float>("dev", "dev", 0.1f), new Value<float>("delta", "delta", 0.05f)));
        // One step lets the components run their first frame before the test starts clicking.
        EngineHost.Step();
        return cell;
    }

    [Fact]
    public void EnterSubmitsTheTypedValueAndTheCellShowsItFormattedInItsLabel()
    {
        EngineHost.Reset();
        Cell cell = MakeCell();

        EngineHost.Click(cell.Field.gameObject);
        cell.Field.value = "2.456";
        EngineHost.Step();
        // Clicking and typing put the cell into its Input state before Enter is pressed.
        Assert.Equal(TableInputParentAddingState.State.Input, cell.Input.state);

        // Down, step, up: the key is held across one frame so the press is seen on that frame.
        EngineHost.KeyDown(KeyCode.Return);
        EngineHost.Step();
        EngineHost.KeyUp(KeyCode.Return);

        // The typed 2.456 comes back as 2.46. It is compared through ToString("F2") so the decimal
        // separator matches the current culture.
        Assert.Equal(2.46f.ToString("F2"), cell.Label.text);
        Assert.Equal(cell.Label.text, cell.Input.GetValue());
        Assert.True(cell.Input.Check(false));

        // a lone minus sign submitted counts as 0
        EngineHost.Click(cell.Field.gameObject);
        cell.Field.value = "-";
        EngineHost.Step();
        EngineHost.KeyDown(KeyCode.Return);
        EngineHost.Step();
        EngineHost.KeyUp(KeyCode.Return);
        Assert.Equal(0f.ToString("F2"), cell.Label.text);
    }

    [Fact]
    public void ClickingTheUpButtonStepsTheValueAndGivesTheFocusBackToTheField()
    {
        EngineHost.Reset();
        Cell cell = MakeCell();
        // Starting at 2.40, one up step of 0.05 gives the 2.45 asserted below.
        cell.Field.value = 2.4f.ToString("F2");
        EngineHost.Click(cell.Field.gameObject);
        // Two frames after the field is clicked, the up button is expected to be active.
        EngineHost.Run(2);
        Assert.True(cell.Up.gameObject.activeSelf);

        EngineHost.Click(cell.Up.gameObject);
        EngineHost.Step();

        Assert.Equal(2.45f.ToString("F2"), cell.Label.text);
        // After the button click, the selection must return to the field, both in UICamera and in
        // UIInput.
        Assert.Equal(cell.Field.gameObject, UICamera.selectedObject);
        Assert.True(cell.Field.isSelected);
    }
}
