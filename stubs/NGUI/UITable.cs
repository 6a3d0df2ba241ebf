// Stand-in for NGUI (the UI asset the legacy GUI is built with), which can't be had here: UITable, which lays out its children in rows and columns.
using System.Collections.Generic;
using UnityEngine;

public class UITable : MonoBehaviour
{
    /// <summary>Children per row; 0 puts them all in one row.</summary>
    public int columns;
    public Vector2 padding = Vector2.zero;
    public bool repositionNow;

    void Start()
    {
        Reposition();
    }

    void LateUpdate()
    {
        if (repositionNow)
            Reposition();
    }

    /// <summary>
    /// Places the active children left to right and top to bottom, starting at the table's origin: each
    /// cell is as wide as the widest child of its column and as high as the highest of its row,
    /// plus the padding on both sides; a child's top-left corner sits at its cell's top-left.
    /// </summary>
    public void Reposition()
    {
        repositionNow = false;
        List<Transform> children = new List<Transform>();
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform child = transform.GetChild(i);
            if (child.gameObject.activeSelf)
                children.Add(child);
        }

        int perRow = columns > 0 ? columns : Mathf.Max(1, children.Count);
        int rows = (children.Count + perRow - 1) / perRow;
        Bounds[] bounds = new Bounds[children.Count];
        float[] colWidth = new float[perRow];
        float[] rowHeight = new float[rows];
        for (int i = 0; i < children.Count; i++)
        {
            Bounds b = NGUIMath.CalculateRelativeWidgetBounds(children[i], children[i], false);
            Vector3 scale = children[i].localScale;
            bounds[i] = new Bounds(Vector3.Scale(b.center, scale), Vector3.Scale(b.size, scale));
            colWidth[i % perRow] = Mathf.Max(colWidth[i % perRow], bounds[i].size.x);
            rowHeight[i / perRow] = Mathf.Max(rowHeight[i / perRow], bounds[i].size.y);
        }

        float y = 0f;
        for (int row = 0; row < rows; row++)
        {
            float x = 0f;
            for (int col = 0; col < perRow && row * perRow + col < children.Count; col++)
            {
                int i = row * perRow + col;
                Vector3 pos = children[i].localPosition;
                pos.x = x + padding.x - bounds[i].min.x;
                pos.y = y - padding.y - bounds[i].max.y;
                children[i].localPosition = pos;
                x += colWidth[col] + padding.x * 2f;
            }
            y -= rowHeight[row] + padding.y * 2f;
        }
    }
}
