// Stand-in for NGUI (the UI asset the legacy GUI is built with), which can't be had here: UIInput, a text field shown through its label.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIInput : MonoBehaviour
{
    public enum Validation
    {
        None,
        Integer,
        Float,
        Name
    }

    /// <summary>The field that has the keyboard focus, or null.</summary>
    public static UIInput selection;
    /// <summary>The text editor of the focused field; nothing edits through IMGUI here, so it stays null.</summary>
    public static TextEditor mEditor;

    public UILabel label;
    public Color activeTextColor = Color.white;
    public Validation validation = Validation.None;
    public List<EventDelegate> onChange = new List<EventDelegate>();
    public List<EventDelegate> onSubmit = new List<EventDelegate>();

    /// <summary>The field, the text before and the text after a change.</summary>
    public event Action<UIInput, string, string> OnChangeValue;
    /// <summary>The field and the pasted text.</summary>
    public event Action<UIInput, string> OnPaste;
    /// <summary>The field and its text as it was when Backspace was pressed.</summary>
    public event Action<UIInput, string> OnBackspace;

    [SerializeField] string mValue = string.Empty;
    // The frame the field took the focus in: a keystroke of that frame went to the field focused before.
    int mSelectFrame = -1;

    public string value
    {
        get { return mValue; }
        set
        {
            value = value ?? string.Empty;
            if (value == mValue)
                return;
            string previous = mValue;
            mValue = value;
            if (label != null)
                label.text = value;
            EventDelegate.Execute(onChange);
            if (OnChangeValue != null)
                OnChangeValue(this, previous, value);
        }
    }

    public bool isSelected
    {
        get { return selection == this; }
        set
        {
            if (value)
                UICamera.selectedObject = gameObject;
            else if (selection == this)
                UICamera.selectedObject = null;
        }
    }

    /// <summary>Runs the onSubmit list, as the Enter key does.</summary>
    public void Submit()
    {
        EventDelegate.Execute(onSubmit);
    }

    void Start()
    {
        if (label != null)
            label.text = mValue;
    }

    void OnDisable()
    {
        isSelected = false;
    }

    void OnPress(bool pressed)
    {
        if (pressed)
            isSelected = true;
    }

    void OnSelect(bool selected)
    {
        if (selected)
        {
            selection = this;
            mSelectFrame = Time.frameCount;
        }
        else if (selection == this)
            selection = null;
    }

    /// <summary>While focused since an earlier frame, takes Ctrl+V, Backspace, Enter and the typed characters from the input.</summary>
    void Update()
    {
        if (!isSelected || mSelectFrame == Time.frameCount)
            return;
        if ((Input.GetKey(KeyCode.LeftControl) || Input.GetKey(KeyCode.RightControl)) && Input.GetKeyDown(KeyCode.V))
        {
            string pasted = GUIUtility.systemCopyBuffer ?? string.Empty;
            Insert(pasted);
            if (OnPaste != null)
                OnPaste(this, pasted);
            return;
        }
        if (Input.GetKeyDown(KeyCode.Backspace))
        {
            string before = mValue;
            if (before.Length > 0)
                value = before.Substring(0, before.Length - 1);
            if (OnBackspace != null)
                OnBackspace(this, before);
        }
        Insert(Input.inputString);
        if (Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.KeypadEnter))
            Submit();
    }

    void Insert(string text)
    {
        string result = mValue;
        foreach (char c in text)
        {
            if (!char.IsControl(c) && Accepts(result, c))
                result += c;
        }
        value = result;
    }

    bool Accepts(string text, char c)
    {
        switch (validation)
        {
            case Validation.Integer:
                return char.IsDigit(c) || (c == '-' && text.Length == 0);
            case Validation.Float:
                return char.IsDigit(c) || (c == '-' && text.Length == 0) || ((c == '.' || c == ',') && text.IndexOf('.') < 0 && text.IndexOf(',') < 0);
            case Validation.Name:
                return char.IsLetter(c) || c == ' ' || c == '\'';
            default:
                return true;
        }
    }
}
