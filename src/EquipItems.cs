using UnityEngine;

/// <summary>
/// This is a simple example script demonstrating how InvBaseItems can be read directly from InvDatabase
/// without using atlases (and thus items don't need icons to be functional).
/// This script can be attached to any object with an InvGameItem script to give it some items to equip
/// or a random item that will be placed onto a random slot.
/// You can then drag & drop the one of many EquipmentSlots onto the gear slots to equip the items.
/// </summary>

[AddComponentMenu("NGUI/Examples/Equip Items")]
public class EquipItems : MonoBehaviour
{
	public int[] itemIDs;

	void Start ()
	{
		if (itemIDs != null && itemIDs.Length > 0)
		{
			InvEquipment equip = GetComponent<InvEquipment>();
			if (equip == null) equip = gameObject.AddComponent<InvEquipment>();

			int itemLevel = 12;

			for (int i = 0, imax = itemIDs.Length; i < imax; ++i)
			{
				int id = itemIDs[i];
				InvBaseItem item = InvDatabase.FindByID(id);

				if (item != null)
				{
					InvGameItem gameItem = new InvGameItem(id, item);
					gameItem.quality = (InvGameItem.Quality)Random.Range(0, itemLevel);
					gameItem.itemLevel = NGUITools.RandomRange(item.minItemLevel, item.maxItemLevel);
					equip.Equip(gameItem);
				}
				else Debug.LogWarning("Can't resolve the item ID of " + id);
			}
		}
		Destroy(this);
	}
}
