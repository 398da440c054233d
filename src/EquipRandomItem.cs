using UnityEngine;

/// <summary>
/// Attach this script to any object you want to use to equip a random item.
/// </summary>

[AddComponentMenu("NGUI/Examples/Equip Random Item")]
public class EquipRandomItem : MonoBehaviour
{
	public InvEquipment equipment;

	void OnClick ()
	{
		if (equipment == null) return;

		// List of all possible items
		var items = InvDatabase.list[0].items;
		// Returning here keeps items[0] from being read on an empty list, because Random.Range(0,
		// 0) returns 0.
		if (items.Count == 0) return;

		const int qualityCount = 12;

		// Random item
		int randomItem = Random.Range(0, items.Count);
		var template = items[randomItem];

		InvGameItem item = new InvGameItem(randomItem, template);
		item.quality = (InvGameItem.Quality)Random.Range(0, qualityCount);
		item.itemLevel = NGUITools.RandomRange(template.minItemLevel, template.maxItemLevel);
		equipment.Equip(item);
	}
}
