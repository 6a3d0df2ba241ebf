/*
 * Represents one table row: it indexes the row's cells by the column index J of their model items
 * and keeps them sized together. ResizeChildren gives every cell the largest line count among the
 * row's TableLabels, and GetCurrentWidth and GetCurrentHeight report the sum of cell widths and
 * the tallest cell for TableRowContainer. The UITable is repositioned every frame.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class TableRow : MonoBehaviour
{
    public UITable table;
    public UITable rowContainer;

    public int id;

    /// <summary>
    /// Built once, on first access through Cells or Init, and never rebuilt, so cells added later
    /// are not indexed.
    /// </summary>
    Dictionary<int, TableComponentParent> cells;

    public Dictionary<int, TableComponentParent> Cells
    {
        get
        {
            InitCells();
            return cells;
        }
    }

    public void Init()
    {
        InitCells();
    }

    void InitCells()
    {
        if (cells == null)
        {
            cells = new Dictionary<int, TableComponentParent>();
            TableComponentParent[] components = table.GetComponentsInChildren<TableComponentParent>();
            foreach (var c in components)
            {
                // Every TableComponentParent under the row must implement TableCell, and J must be
                // unique within the row, since Dictionary.Add throws on a duplicate key.
                TableComponentParent.TableCell currentCell = (TableComponentParent.TableCell)c;
                int key = currentCell.GetModelItemParent().J;

                cells.Add(key, c);
            }
        }
    }

    public static GameObject[] GetAllTableRows()
    {
        // Finds rows by the Unity tag "TableRow"; the lookup returns active objects only.
        return GameObject.FindGameObjectsWithTag("TableRow");
    }

    /// <summary>
    /// Gives every cell the same size value and flags both this table and the row container for
    /// repositioning.
    /// </summary>
    void Reposition(int size)
    {
        TableComponentParent[] components = table.GetComponentsInChildren<TableComponentParent>();
        foreach (var c in components)
            c.size = (TableComponentParent.SIZE)size;
        table.repositionNow = true;
        rowContainer.repositionNow = true;
    }

    void Update()
    {
        table.Reposition();
        
    }

    TableComponentParent.SIZE GetMaxSizeInRow()
    {
        TableComponentParent[] components = table.GetComponentsInChildren<TableComponentParent>();
        int max = 0;
        foreach (var c in components)
        {
            if ((int)c.size > max)
                max = (int)c.size;
        }
        // Converts the maximum back through Enum.Parse on its numeric text, so a number with no
        // named SIZE member still yields that number.
        return (TableComponentParent.SIZE)Enum.Parse(typeof(TableComponentParent.SIZE), max.ToString());

    }

    /// <summary>
    /// Starts from 1 and takes the largest TableLabel row count: labels with 1 and 3 rows give size
    /// 3 to every cell in the row, inputs included.
    /// </summary>
    public void ResizeChildren()
    {
        int neededsize = 1;
        TableComponentParent[] components = table.GetComponentsInChildren<TableComponentParent>();
        foreach (var c in components)
        {
            if (c.GetType() == typeof(TableLabel))
            {
                TableLabel tableLabel = (TableLabel)c;
                if (tableLabel.CurrentRowCount > neededsize)
                    neededsize = tableLabel.CurrentRowCount;
            }
        }

        Reposition(neededsize);
    }

    /// <summary>
    /// Cells lie side by side, so the row's width is the sum of their widths, while its height is
    /// the height of the tallest cell.
    /// </summary>
    public int GetCurrentWidth()
    {
        int width = 0;
        TableComponentParent[] components = table.GetComponentsInChildren<TableComponentParent>();
        foreach (var c in components)
        {
            width += c.GetWidth();
        }
        return width;
    }

    public int GetCurrentHeight()
    {
        int height = 0;
        TableComponentParent[] components = table.GetComponentsInChildren<TableComponentParent>();
        foreach (var c in components)
        {
            if(c.GetHeight() > height)
                height = c.GetHeight();
        }
        return height;
    }

    public bool GetCellById(int id, out TableComponentParent cell)
    {
        return Cells.TryGetValue(id, out cell);
    }
}
