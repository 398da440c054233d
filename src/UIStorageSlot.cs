using UnityEngine;

/// <summary>
/// Item storage slot is able to display items stored in the UIItemStorage.
/// </summary>

[AddComponentMenu("NGUI/Examples/UI Storage Slot")]
public class UIStorageSlot : UIItemSlot
{
	/// <summary>
	/// Item storage represented by this slot.
	/// </summary>

	public UIItemStorage storage;

	/// <summary>
	/// Numeric value starting from 0 that represents the slot index in the item storage.
	/// </summary>

	public int slot;

	/// <summary>
	/// Returns the item that's in the storage at the 'slot' index.
	/// </summary>

	protected override InvGameItem observedItem { get { return storage != null ? storage.GetItem(slot) : null; } }

	/// <summary>
	/// Replace the item in the storage underneath the 'slot' index.
	/// </summary>

	protected override InvGameItem Replace (InvGameItem item) { return (storage != null) ? storage.Replace(slot, item) : item; }
}
