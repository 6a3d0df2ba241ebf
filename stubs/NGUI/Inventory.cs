// Stand-in for NGUI's inventory example (InvBaseItem, InvGameItem, InvDatabase, InvEquipment), which can't be had here.
using System.Collections.Generic;
using UnityEngine;

/// <summary>An item kind as a database lists it.</summary>
[System.Serializable]
public class InvBaseItem
{
    public int id;
    public int minItemLevel = 1;
    public int maxItemLevel = 50;
}

/// <summary>One item made from a kind, with its own quality and level.</summary>
public class InvGameItem
{
    /// <summary>Twelve grades, worst first.</summary>
    public enum Quality
    {
        Junk,
        Poor,
        Worn,
        Plain,
        Common,
        Fine,
        Good,
        Superb,
        Rare,
        Magic,
        Epic,
        Mythic
    }

    public readonly int id;
    public readonly InvBaseItem baseItem;
    public Quality quality = Quality.Common;
    public int itemLevel = 1;

    public InvGameItem(int id, InvBaseItem baseItem)
    {
        this.id = id;
        this.baseItem = baseItem;
    }
}

/// <summary>A list of item kinds; every enabled database is searched.</summary>
public class InvDatabase : MonoBehaviour
{
    public static List<InvDatabase> list = new List<InvDatabase>();

    public List<InvBaseItem> items = new List<InvBaseItem>();

    void OnEnable()
    {
        list.Add(this);
    }

    void OnDisable()
    {
        list.Remove(this);
    }

    public static InvBaseItem FindByID(int id)
    {
        foreach (InvDatabase db in list)
        {
            foreach (InvBaseItem item in db.items)
            {
                if (item.id == id)
                    return item;
            }
        }
        return null;
    }
}

/// <summary>The items a character wears.</summary>
public class InvEquipment : MonoBehaviour
{
    public List<InvGameItem> equippedItems = new List<InvGameItem>();

    public void Equip(InvGameItem item)
    {
        equippedItems.Add(item);
    }
}
