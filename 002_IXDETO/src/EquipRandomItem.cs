/*
 * On click, picks a random base item from the first InvDatabase's item list, gives it random
 * quality and level, and equips it. Nothing happens without equipment or with an empty list.
 */
using UnityEngine;

/// <summary>
/// Equips a random item when clicked.
/// </summary>

[AddComponentMenu("NGUI/Examples/Equip Random Item")]
public class EquipRandomItem : MonoBehaviour
{
	public InvEquipment equipment;

	void OnClick ()
	{
		if (equipment == null) return;
		var list = InvDatabase.list[0].items;

		if (list.Count == 0) return;

		int maxQuality = 12;

		int i = Random.Range(0, list.Count);
		var baseItem = list[i];
		// The list index is what is passed as the item ID.
		var item = new InvGameItem(i, baseItem);
		item.quality = (InvGameItem.Quality)Random.Range(0, maxQuality);
		item.itemLevel = NGUITools.RandomRange(baseItem.minItemLevel, baseItem.maxItemLevel);
		equipment.Equip(item);
	}
}
