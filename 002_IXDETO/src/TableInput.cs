/*
 * Drives one editable numeric or text cell of a table, which a model item of type Input<int>,
 * Input<float> or Input<string> configures. Initialization copies the model's start value, its
 * validation kind, its auto-check flags and the text of its standard value. Edits, arrow steps and
 * wheel steps all change input.value, and CustomUpdate checks that value each frame against the
 * standard value and its allowed deviation, painting the background if enabled. On submit, or when
 * the parent switches to Label state, float text is re-rendered with a precision taken from the
 * model's step size.
 */
using System;
using System.Linq;
using UnityEngine;

public class TableInput : TableInputParentAddingState, TableComponentParent.Checkable, TableComponentParent.TableCell
{
    /// <summary>
    /// The runtime type of this model decides every type branch below through InputType, and each
    /// cast in those branches relies on that match.
    /// </summary>
    NewModelData.ModelItemParent inputModel = null;

    private string formatTemplate;
    /// <summary>
    /// Built on first read and then cached, so the precision follows the step value seen at that
    /// moment. It counts the digits after "." in the step's text: 0.05 gives "0.05", the dot at
    /// index 1 and "05", so "F2"; 0.125 gives "F3"; a whole step such as 1 has no dot and falls
    /// back to "F2". Only float models may reach this getter, because of the cast.
    /// </summary>
    protected string FormatTemplate
    {
        get
        {
            if (String.IsNullOrEmpty(formatTemplate))
            {
                NewModelData.Input<float> floatInputModel = (NewModelData.Input<float>)inputModel;

                float deltaValue = floatInputModel.DeltaChangeValue.mValue;
                
                string deltaValueStr = deltaValue.ToString();

                int resultFormatCount = deltaValueStr.IndexOf(".");
                if (resultFormatCount == -1)
                    formatTemplate = "F2";
                else
                {
                    int rightPartCount = deltaValueStr.Substring(resultFormatCount + 1).Length;
                    formatTemplate = "F" + rightPartCount;
                }
            }
                

            return formatTemplate;
        }
    }

    /// <summary>
    /// Both flags stay true until Initialization copies them from the model.
    /// </summary>
    bool autoCheck = true;
    bool autoChangeColor = true;

    /// <summary>
    /// Text of the model's StandartValue, kept so that RevertToRightValue can write it back without
    /// a type switch; SetRightValue refreshes it.
    /// </summary>
    string rightValue = String.Empty;

    /// <summary>
    /// The base start runs first, then edits and submits of the NGUI input are routed to
    /// InputChange and OnInputSubmit.
    /// </summary>
    protected override void CustomStart()
    {
        base.CustomStart();

        input.onChange.Add(new EventDelegate(InputChange));
        input.onSubmit.Add(new EventDelegate(OnInputSubmit));
    }

    /// <summary>
    /// The check runs every frame, even in Label state, so the background colour follows values set
    /// from code too. Wheel steps apply only while editing, and only when the ray under the mouse
    /// hits this input's collider.
    /// </summary>
    protected override void CustomUpdate()
    {
        base.CustomUpdate();

        if (autoCheck)
            Check(autoChangeColor);

        if (state == State.Label)
            return;

        if (Input.GetAxis("Mouse ScrollWheel") < 0 && MouseScrollOverWidget())
            DownButtonClick();
        if (Input.GetAxis("Mouse ScrollWheel") > 0 && MouseScrollOverWidget())
            UpButtonClick();
    }

    /// <summary>
    /// A model whose type is none of the three leaves validation, text, flags and rightValue
    /// unchanged.
    /// </summary>
    public void Initialization(NewModelData.ModelItemParent _inputModel)
    {
        inputModel = _inputModel;

        if (InputType == NewModelData.InputType.Float)
        {
            input.validation = UIInput.Validation.Float;
            NewModelData.Input<float> floatInputModel = (NewModelData.Input<float>)inputModel;
            input.value = floatInputModel.InitValue.mValue.ToString();

            autoCheck = floatInputModel.AutoCheck;
            autoChangeColor = floatInputModel.AutoCheckBackgroundChange;
            rightValue = floatInputModel.StandartValue.mValue.ToString();
        }

        if (InputType == NewModelData.InputType.Integer)
        {
            input.validation = UIInput.Validation.Integer;
            NewModelData.Input<int> intInputModel = (NewModelData.Input<int>)inputModel;
            input.value = intInputModel.InitValue.mValue.ToString();

            autoCheck = intInputModel.AutoCheck;
            autoChangeColor = intInputModel.AutoCheckBackgroundChange;
            rightValue = intInputModel.StandartValue.mValue.ToString();
        }

        if (InputType == NewModelData.InputType.String)
        {
            input.validation = UIInput.Validation.Name;
            NewModelData.Input<string> stringInputModel = (NewModelData.Input<string>)inputModel;
            input.value = stringInputModel.InitValue.mValue.ToString();

            autoCheck = stringInputModel.AutoCheck;
            autoChangeColor = stringInputModel.AutoCheckBackgroundChange;
            rightValue = stringInputModel.StandartValue.mValue.ToString();
        }
    }

    /// <summary>
    /// Trims leading zeros while typing: "007" first loses one zero to "07" and then the other to
    /// "7"; "000" reduces to "0" and stays, because a single character is skipped; "00.5" becomes
    /// "0.5", and text with a "." keeps its one leading zero.
    /// </summary>
    void InputChange()
    {
        while (input.value.StartsWith("00"))
            input.value = input.value.Substring(1);

        if (!input.value.Contains(".") && input.value.Length > 1)
        {
            
            while (input.value.StartsWith("0"))
                input.value = input.value.Substring(1);
        }


        ValueChange();
    }

    /// <summary>
    /// Reformats at once. The state change is applied by the base on its next update, which calls
    /// OnSetLabelState and so reformats a second time.
    /// </summary>
    void OnInputSubmit()
    {
        state = State.Label;
        ReformatInputValue();
    }

    /// <summary>
    /// Only float cells are normalised: empty text becomes 0, and "3.14159" with template "F2"
    /// becomes "3.14".
    /// </summary>
    void ReformatInputValue()
    {
        if (InputType == NewModelData.InputType.Float)
        {
            if (String.IsNullOrEmpty(input.value))
                input.value = "0";

            // Text the current culture cannot read as a number, such as a lone "-"
            // or ".", counts as 0.
            double value;
            if (!Double.TryParse(input.value, out value))
                value = 0;
            
            input.value = FormatValue(value);
        }
    }

    protected override void OnSetLabelState()
    {
        ReformatInputValue();   
    }

    protected override void ValueChange()
    {
        base.ValueChange();

        
    }

    /// <summary>
    /// Empty or unparsable text leaves the value as it is, and string cells are never stepped. For
    /// an integer, "7" with step 2 gives "9" or "5". For a float, "1.50" with step 0.25 and
    /// template "F2" gives "1.75". The caret is moved to the end of the new text before the text is
    /// assigned.
    /// </summary>
    void ButtonClickCalculateValue(bool positive)
    {
        if (input.value != null && input.value != String.Empty)
        {
            if (InputType == NewModelData.InputType.Integer)
            {
                NewModelData.Input<int> intInputModel = (NewModelData.Input<int>)inputModel;

                int value;
                if (!Int32.TryParse(input.value, out value))
                    return;

                if (positive)
                    value += intInputModel.DeltaChangeValue.mValue;
                else
                    value -= intInputModel.DeltaChangeValue.mValue;

                input.value = value.ToString();
            }
            else if (InputType == NewModelData.InputType.Float)
            {
                NewModelData.Input<float> floatInputModel = (NewModelData.Input<float>)inputModel;

                double value;
                if (!Double.TryParse(input.value, out value))
                    return;

                value += positive ? floatInputModel.DeltaChangeValue.mValue: -floatInputModel.DeltaChangeValue.mValue;

                string formatVal = FormatValue(value);

                if (UIInput.mEditor != null)
                {
                    UIInput.mEditor.selectIndex = formatVal.Length;
                }
                
                input.value = formatVal;
            }
            
        }
    }

    /// <summary>
    /// Uses the fixed-point template, but text longer than 10 characters switches to invariant
    /// exponent form with six decimals: 12345678.9 with "F2" gives "12345678.90" (11 characters)
    /// and so "1.234568e+007".
    /// </summary>
    private string FormatValue(double val)
    {
        string res = val.ToString(FormatTemplate);

        if (res.Length > 10)
            res = val.ToString("e6",System.Globalization.CultureInfo.InvariantCulture);

        return res;
    }

    public void UpButtonClick()
    {
        ButtonClickCalculateValue(true);
    }

    public void DownButtonClick()
    {
        ButtonClickCalculateValue(false);
    }

    /// <summary>
    /// Compares exact types, so a null model, or a model of any other type including a subclass,
    /// yields None.
    /// </summary>
    public NewModelData.InputType InputType
    {
        get
        {
            if (inputModel != null)
            {
                if (inputModel.GetType() == typeof(NewModelData.Input<int>))
                    return NewModelData.InputType.Integer;
                else if (inputModel.GetType()== typeof(NewModelData.Input<float>))
                    return NewModelData.InputType.Float;
                else if (inputModel.GetType() == typeof(NewModelData.Input<string>))
                    return NewModelData.InputType.String;
            }
            return NewModelData.InputType.None;
           
        }
    }

    /// <summary>
    /// Colour changes only when withColorChange is set; the result is returned either way.
    /// </summary>
    public bool Check(bool withColorChange)
    {
        bool res = Check();

        if (withColorChange)
        {
            if (res)
            {
                back.color = GetNormalColorFromInputModel();
            }
            else
            {
                back.color = GetErrorColorFromInputModel();
            }
        }
        return res;
    }

    /// <summary>
    /// Goes through SetValue, so the label is recentred as well.
    /// </summary>
    public void RevertToRightValue()
    {
        SetValue(rightValue);
    }

    Color GetErrorColorFromInputModel()
    {
        return GetColorFromInputModel(false);
    }

    Color GetNormalColorFromInputModel()
    {
        return GetColorFromInputModel(true);
    }

    /// <summary>
    /// Reads the normal or the error colour string of the model; red is returned when
    /// OtherUtils.StringToColor rejects the string or when the type is None.
    /// </summary>
    Color GetColorFromInputModel(bool normal)
    {
        if (InputType == NewModelData.InputType.Integer)
        {
            NewModelData.Input<int> intInputModel = (NewModelData.Input<int>)inputModel;
            Color res;
            string col = intInputModel.ErrorBackgroundColor;
            if (normal)
                col = intInputModel.BackgroundColor;
            if (OtherUtils.StringToColor(col, out res))
                return res;
            else
                return Color.red;
        }
        else if (InputType == NewModelData.InputType.Float)
        {
            NewModelData.Input<float> floatInputModel = (NewModelData.Input<float>)inputModel;
            Color res;
            string col = floatInputModel.ErrorBackgroundColor;
            if (normal)
                col = floatInputModel.BackgroundColor;
            if (OtherUtils.StringToColor(col, out res))
                return res;
            else
                return Color.red;
        }
        else if (InputType == NewModelData.InputType.String)
        {
            NewModelData.Input<string> stringInputModel = (NewModelData.Input<string>)inputModel;
            Color res;
            string col = stringInputModel.ErrorBackgroundColor;
            if (normal)
                col = stringInputModel.BackgroundColor;
            if (OtherUtils.StringToColor(col, out res))
                return res;
            else
                return Color.red;
        }
        return Color.red;
    }

    /// <summary>
    /// Empty text always fails. Numeric text that does not parse counts as 0, and the allowed range
    /// is inclusive: standard 10 with deviation 2 accepts 8 to 12, so "abc" is treated as 0 and
    /// fails. String cells must equal the standard text exactly, with case and spaces counting.
    /// </summary>
    bool Check()
    {
        if (input.value != null && input.value != String.Empty)
        {
            if (InputType == NewModelData.InputType.Integer)
            {
                NewModelData.Input<int> intInputModel = (NewModelData.Input<int>)inputModel;

                int value;

                if (!Int32.TryParse(input.value, out value))
                    value = 0;

                int min = intInputModel.StandartValue.mValue - intInputModel.DeviationValue.mValue;
                int max = intInputModel.StandartValue.mValue + intInputModel.DeviationValue.mValue;

                return (value >= min) && (value <= max);
            }
            else if (InputType == NewModelData.InputType.Float)
            {
                NewModelData.Input<float> floatInputModel = (NewModelData.Input<float>)inputModel;

                float value;

                if (!float.TryParse(input.value, out value))
                    value = 0f;

                float min = floatInputModel.StandartValue.mValue - floatInputModel.DeviationValue.mValue;
                float max = floatInputModel.StandartValue.mValue + floatInputModel.DeviationValue.mValue;

                return (value >= min) && (value <= max);
            }
            else if (InputType == NewModelData.InputType.String)
            {
                NewModelData.Input<string> stringInputModel = (NewModelData.Input<string>)inputModel;

                return input.value == stringInputModel.StandartValue.mValue;
            }
        }

        return false;
    }

    public String GetName()
    {
        return inputModel.I.ToString() + "_" + inputModel.J.ToString();
    }

    /// <summary>
    /// Casts a ray from the camera that renders this layer through the mouse position. Only the
    /// first physics hit counts, so any collider in front of the input hides it.
    /// </summary>
    bool MouseScrollOverWidget()
    {
        Camera cam = NGUITools.FindCameraForLayer(gameObject.layer);
        Ray castRay = cam.ScreenPointToRay(Input.mousePosition);
        RaycastHit hit;
        if (Physics.Raycast(castRay, out hit))
        {
            if (hit.collider == input.gameObject.GetComponent<Collider>())
            {
                return true;
            }
        }
        return false;
    }

    public NewModelData.ModelItemParent GetModelItemParent()
    {
        return inputModel;
    }

    public override string GetValue()
    {
        return input.value;
    }

    /// <summary>
    /// Performs no validation and always returns true; the auto-check in CustomUpdate judges the
    /// new text on the next frame.
    /// </summary>
    public override bool SetValue(string mValue)
    {
        input.value = mValue;

        input.label.pivot = UIWidget.Pivot.Center;

        return true;
    }

    /// <summary>
    /// Parses the text according to the cell type, then updates both the model's StandartValue and
    /// the cached rightValue; a parse failure or type None returns false and changes nothing. Float
    /// text is re-rendered from the parsed number, so "1.50" is stored as "1.5". String cells
    /// accept any text.
    /// </summary>
    public bool SetRightValue(string mValue)
    {
        if (InputType == NewModelData.InputType.Integer)
        {
            NewModelData.Input<int> intInputModel = (NewModelData.Input<int>)inputModel;

            int intValue;
            if (Int32.TryParse(mValue, out intValue))
            {
                intInputModel.StandartValue.mValue = intValue;
                rightValue = intValue.ToString();
                return true;
            }
            else
                return false;
        }
        else if (InputType == NewModelData.InputType.Float)
        {
            NewModelData.Input<float> floatInputModel = (NewModelData.Input<float>)inputModel;

            float floatValue;
            if (Single.TryParse(mValue, out floatValue))
            {
                floatInputModel.StandartValue.mValue = floatValue;
                rightValue = floatValue.ToString();
                return true;
            }
            else
                return false;
        }
        else if (InputType == NewModelData.InputType.String)
        {
            NewModelData.Input<string> stringInputModel = (NewModelData.Input<string>)inputModel;

            stringInputModel.StandartValue.mValue = mValue;
            rightValue = mValue;

            return true;
        }
        else
            return false;
    }
}
