/*
 * On start, looks up each entry of itemIDs through InvDatabase and builds an InvGameItem with
 * random quality and level. Each item is equipped on an InvEquipment, which is added if missing,
 * and then the component removes itself.
 */
using UnityEngine;

/// <summary>
/// Equips NGUI item IDs on start.
/// </summary>

[AddComponentMenu("NGUI/Examples/Equip Items")]
public class EquipItems : MonoBehaviour
{
	public int[] itemIDs;

	void Start ()
	{
		if (itemIDs != null && itemIDs.Length > 0)
		{
			InvEquipment eq = GetComponent<InvEquipment>();
			if (eq == null) eq = gameObject.AddComponent<InvEquipment>();

			int maxQuality = 12;

			for (int i = 0, imax = itemIDs.Length; i < imax; ++i)
			{
				int itemID = itemIDs[i];
				InvBaseItem baseItem = InvDatabase.FindByID(itemID);

				if (baseItem != null)
				{
					InvGameItem gameItem = new InvGameItem(itemID, baseItem);
					// Random.Range with ints excludes the upper bound, so quality indices run from
					// 0 to 11.
					gameItem.quality = (InvGameItem.Quality)Random.Range(0, maxQuality);
					gameItem.itemLevel = NGUITools.RandomRange(baseItem.minItemLevel, baseItem.maxItemLevel);
					eq.Equip(gameItem);
				}
				else Debug.LogWarning("Can't resolve the item ID of " + itemID);
			}
		}
		Destroy(this);
	}
}
