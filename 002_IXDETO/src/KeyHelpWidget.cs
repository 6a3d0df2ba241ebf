/*
 * One row of the help dialog: a key name on the left and its description on the right.
 * RecalculateSize sets the row height from the taller label, splits the inner width between the
 * two labels by PercentageOfKeyNameLabel, then places both at the top left. It runs from OnGUI,
 * and once from Update when the init box is ticked.
 */
using System;
using UnityEngine;


[ExecuteInEditMode]
public class KeyHelpWidget : HelpDialogWidget 
{
    public UILabel KeyNameLabel;
    public UILabel KeyDescriptionLabel;

    public int Padding = 5;
    [Range(5,100)]
    public float PercentageOfKeyNameLabel = 25;

    public bool init = false;

    private UIWidget widget;

    void Start()
    {
        widget = GetComponent<UIWidget>();
    }

    void Update()
    {
        if (init)
        {
            Init();
            init = false;
        }
    }


    void OnGUI()
    {
        Init();
    }

    void Init()
    {

        RecalculateSize();

    }

    public override void RecalculateSize()
    {
        // E.g. width 524 and padding 5 leave 509 inside, so 25 percent gives a key label 127 wide
        // and a description 381 wide.
        int height = Math.Max(KeyNameLabel.height, KeyDescriptionLabel.height) + Padding * 2;
        Widget.height = height;

        int internalWidth = Widget.width - Padding*3;

        KeyNameLabel.width = (int)(internalWidth * (PercentageOfKeyNameLabel/100));
        KeyDescriptionLabel.width = (int)(internalWidth * ((100- PercentageOfKeyNameLabel)/100));

        RecalculateLabelsPosition();
    }

    public override UIWidget Widget
    {
        get
        {
            // Fetched on demand because the container lays out new rows right after Instantiate,
            // before their Start has run.
            if (widget == null)
            {
                widget = GetComponent<UIWidget>();
            }
            return widget;
        }
    }

    private void RecalculatePositionsInParent()
    { 

    }

    private void RecalculateLabelsPosition()
    {
        KeyNameLabel.transform.localPosition = new Vector3(-Widget.width /2 + Padding, Widget.height /2 - KeyNameLabel.height /2 - Padding, 0);
        KeyDescriptionLabel.transform.localPosition = new Vector3(-Widget.width /2 + KeyNameLabel.width + Padding*2, Widget.height /2 - KeyDescriptionLabel.height /2 - Padding, 0);
    }

    public void SetContent(string key, string description)
    {
        KeyNameLabel.text = key;
        KeyDescriptionLabel.text = description;
    }

}
