/*
 * Empty table cell that only keeps its model item, so TableRow can key it by its column index like
 * any other cell.
 */
using UnityEngine;

public class TableVoid : TableComponentParent, TableComponentParent.TableCell
{
    NewModelData.ModelItemParent voidModel = null;

    public void Initialization(NewModelData.ModelItemParent model)
    {
        voidModel = model;
    }

    public NewModelData.ModelItemParent GetModelItemParent()
    {
        return voidModel;
    }
}
