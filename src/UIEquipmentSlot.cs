using UnityEngine;

/// <summary>
/// Equipment slot is able to display the currently equipped item
/// and equip other items onto the slot, swapping them for what's there.
/// </summary>

[AddComponentMenu("NGUI/Examples/UI Equipment Slot")]
public class UIEquipmentSlot : UIItemSlot
{
	/// <summary>
	/// Equipment script that will actually hold the item.
	/// </summary>

	public InvEquipment equipment;

	/// <summary>
	/// Slot on the equipment that this EquipmentSlot represents.
	/// </summary>

	public InvBaseItem.Slot slot;

	/// <summary>
	/// Returns the item that's equipped to the equipment's 'slot'.
	/// </summary>

	protected override InvGameItem observedItem { get { return equipment != null ? equipment.GetItem(slot) : null; } }

	/// <summary>
	/// Replace the currently equipped item for something else.
	/// </summary>

	protected override InvGameItem Replace (InvGameItem item) { return (equipment != null) ? equipment.Replace(slot, item) : item; }
}
