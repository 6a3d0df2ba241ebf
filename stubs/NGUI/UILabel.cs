// Stand-in for NGUI (the UI asset the legacy GUI is built with), which can't be had here: UILabel, a text widget.
using System;
using UnityEngine;

public class UILabel : UIWidget
{
    public enum Overflow
    {
        ShrinkContent,
        ClampContent,
        ResizeFreely,
        ResizeHeight
    }

    public Color effectColor = Color.black;
    public int fontSize = 16;

    [SerializeField] string mText = string.Empty;
    [SerializeField] Overflow mOverflow = Overflow.ShrinkContent;

    public string text
    {
        get { return mText; }
        set
        {
            mText = value ?? string.Empty;
            FitToText();
        }
    }

    public Overflow overflowMethod
    {
        get { return mOverflow; }
        set
        {
            mOverflow = value;
            FitToText();
        }
    }

    /// <summary>Glyphs are taken as half the font size wide; lines wrap at the widget width only when the height follows the text.</summary>
    Vector2 PrintedSize()
    {
        float glyph = fontSize * 0.5f;
        int perLine = mOverflow == Overflow.ResizeHeight ? Math.Max(1, (int)(width / glyph)) : int.MaxValue;
        int lines = 0;
        int longest = 0;
        foreach (string line in mText.Split('\n'))
        {
            int len = line.TrimEnd('\r').Length;
            lines += len == 0 ? 1 : (len - 1) / perLine + 1;
            longest = Math.Max(longest, Math.Min(len, perLine));
        }
        return new Vector2(longest * glyph, lines * fontSize);
    }

    public override void MakePixelPerfect()
    {
        Vector2 size = PrintedSize();
        if (mOverflow != Overflow.ResizeHeight)
            width = Mathf.RoundToInt(size.x);
        height = Mathf.RoundToInt(size.y);
    }

    void FitToText()
    {
        if (mOverflow == Overflow.ResizeFreely || mOverflow == Overflow.ResizeHeight)
            MakePixelPerfect();
    }
}
