/*
 * Lays out the hint widgets stacked under this container. It gives them one width and lets each
 * compute its height, then sizes the container to fit. It stacks them top to bottom with even
 * padding and aligns the container's top with the parent panel's clip area. In the editor the
 * layout runs again every frame.
 */
using UnityEngine;

using System;
using System.Linq;

[ExecuteInEditMode]
public class HelpDialogContentWidget : MonoBehaviour
{

    public int HorizontalPadding = 5;
    public int VerticalPadding = 5;

    private UIWidget widget;
    private UIPanel parentPanel;


    void Start()
    {
        widget = GetComponent<UIWidget>();
        parentPanel = GetComponentInParent<UIPanel>();
    }

    void Update()
    {
        if (!Application.isPlaying)
            RecalculateContentPosition();
    }

    public void RecalculateContentPosition()
    {
        widget = GetComponent<UIWidget>();
        // With the default padding of 5 the content is 524 wide, and each child takes this width
        // before sizing itself.
        widget.width = 534 - HorizontalPadding*2;

        parentPanel = GetComponentInParent<UIPanel>();

        HelpDialogWidget[] helpDialogWidgetHolder = GetComponentsInChildren<HelpDialogWidget>();

        helpDialogWidgetHolder
            .ToList()
            .ForEach(
                (x)=>
                {
                    x.Widget.width = widget.width;
                });

        helpDialogWidgetHolder
            .ToList()
            .ForEach(
                (x)=>
                {
                    x.RecalculateSize();
                });

        int totalHeightOfItemsInWidgetHolder = helpDialogWidgetHolder
            .Sum(x=>x.Widget.height);


        // Item heights plus one padding above, between and below, e.g. items 40 and 60 high with
        // padding 5 give 100 + 3 * 5 = 115.
        widget.height = totalHeightOfItemsInWidgetHolder + (helpDialogWidgetHolder.Length + 1) * VerticalPadding;

        for ( int i = 0 ; i < helpDialogWidgetHolder.Length ; i++)
        {

            if (i == 0)
            {
                HelpDialogWidget item = helpDialogWidgetHolder[i];
                Vector3 vector = item.transform.localPosition;
                // Positions are item centres in a centred container: in the example the first item
                // goes to (115 - 40) / 2 - 5 = 32.5, its top 5 below the container's top, and the
                // second to 32.5 - 20 - 30 - 5 = -22.5.
                item.transform.localPosition = new Vector3(vector.x,
                    Math.Abs(widget.height - item.Widget.height) / 2.0f - VerticalPadding, 0);
            }
            else
            {
                HelpDialogWidget lastItem = helpDialogWidgetHolder[i-1];
                HelpDialogWidget currentItem = helpDialogWidgetHolder[i];
                Vector3 vector = currentItem.transform.localPosition;
                currentItem.transform.localPosition = new Vector3(vector.x, 
                    lastItem.transform.localPosition.y - lastItem.Widget.height/2.0f - currentItem.Widget.height/2.0f - VerticalPadding,0);
            }

        }

        // clipRange holds centre x, centre y, width and height; both branches move the container's
        // centre by half the height difference, which puts its top edge level with the top of the
        // clip area.
        int parentPanelHeight = (int)parentPanel.clipRange[3];

        if(parentPanelHeight < widget.height)
        {
            float shiftY = Math.Abs(widget.height/2.0f - parentPanelHeight/2.0f); 
            widget.transform.localPosition = new Vector3(0,-shiftY + parentPanel.clipRange[1], 0);
        }
        else
        {
            float shiftY = Math.Abs(widget.height/2.0f - parentPanelHeight/2.0f); 
            widget.transform.localPosition = new Vector3(0,shiftY + parentPanel.clipRange[1], 0);
        }

    }


    public void AddHelpPrefab<T>(object source)
    {
        if (typeof(T) == typeof(KeyHelpHint))
        {
            KeyHelpHint keyHelpHint = (KeyHelpHint)source;
            GameObject helpPrefab = Instantiate(Resources.Load("GUIPrefabs/HelpWidgets/KeyHelpWidget")) as GameObject;

            if (helpPrefab != null)
            {
                // Reparenting keeps the world scale, so the local scale is set back to one to
                // match the container.
                helpPrefab.transform.parent = transform;
                helpPrefab.transform.localScale = Vector3.one;
                KeyHelpWidget keyHelpWidget = helpPrefab.GetComponent<KeyHelpWidget>();

                keyHelpWidget.SetContent(keyHelpHint.Key, keyHelpHint.Description);
            }

        }

    }

    public void Clear()
    {
        while (transform.childCount > 0)
        {
            Transform child = transform.GetChild(0);
            // Destroy only acts at the end of the frame, so each child is detached first; that
            // lets the loop finish and keeps removed widgets out of a layout pass in the same
            // frame.
            child.parent = null;
            Destroy(child.gameObject);
        }
    }
}
