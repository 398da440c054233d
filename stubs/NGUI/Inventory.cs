// Stand-in for NGUI's inventory example classes (plug-in not on these machines): items, databases, equipment, storage and clickable item slots.
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class InvBaseItem
{
    public enum Slot
    {
        None,
        Weapon,
        Shield,
        Body,
        Shoulders,
        Bracers,
        Boots,
        Trinket,
    }

    public int id;
    public string name;
    public Slot slot = Slot.None;
    public int minItemLevel = 1;
    public int maxItemLevel = 50;
    public GameObject attachment;
}

[Serializable]
public class InvGameItem
{
    public enum Quality
    {
        Poor,
        Common,
        Fine,
        Good,
        Sturdy,
        Superior,
        Rare,
        Excellent,
        Exceptional,
        Masterwork,
        Epic,
        Legendary,
    }

    public int id;
    public InvBaseItem baseItem;
    public Quality quality = Quality.Common;
    public int itemLevel = 1;

    public InvGameItem(int id, InvBaseItem bi)
    {
        this.id = id;
        baseItem = bi;
    }
}

public class InvDatabase : MonoBehaviour
{
    /// <summary>
    /// Every enabled database.
    /// </summary>
    public static List<InvDatabase> list = new List<InvDatabase>();

    public List<InvBaseItem> items = new List<InvBaseItem>();

    static InvDatabase()
    {
        Host.Resetting += delegate { list.Clear(); };
    }

    void OnEnable()
    {
        list.Add(this);
    }

    void OnDisable()
    {
        list.Remove(this);
    }

    /// <summary>
    /// The first item with this id in the enabled databases, or null.
    /// </summary>
    public static InvBaseItem FindByID(int id)
    {
        foreach (InvDatabase db in list)
        {
            foreach (InvBaseItem item in db.items)
            {
                if (item != null && item.id == id) return item;
            }
        }
        return null;
    }
}

public class InvEquipment : MonoBehaviour
{
    InvGameItem[] mItems = new InvGameItem[Enum.GetValues(typeof(InvBaseItem.Slot)).Length];

    /// <summary>
    /// Puts the item in its base item's slot and returns what was there.
    /// </summary>
    public InvGameItem Equip(InvGameItem item)
    {
        if (item == null || item.baseItem == null) return item;
        return Replace(item.baseItem.slot, item);
    }

    public InvGameItem GetItem(InvBaseItem.Slot slot)
    {
        return mItems[(int)slot];
    }

    /// <summary>
    /// Puts the item (or nothing) in the slot and returns the previous item. An item made for
    /// another slot is refused and handed back. The attachment points below with that slot
    /// show the new item's prefab.
    /// </summary>
    public InvGameItem Replace(InvBaseItem.Slot slot, InvGameItem item)
    {
        if (item != null && (item.baseItem == null || item.baseItem.slot != slot)) return item;

        InvGameItem prev = mItems[(int)slot];
        mItems[(int)slot] = item;

        // InvAttachmentPoint is one of the game's scripts, built after this assembly: reached by name.
        GameObject prefab = (item != null) ? item.baseItem.attachment : null;
        foreach (MonoBehaviour mb in GetComponentsInChildren<MonoBehaviour>())
        {
            Type t = mb.GetType();
            if (t.Name == "InvAttachmentPoint" && (InvBaseItem.Slot)t.GetField("slot").GetValue(mb) == slot)
            {
                t.GetMethod("Attach").Invoke(mb, new object[] { prefab });
            }
        }
        return prev;
    }
}

public class UIItemStorage : MonoBehaviour
{
    List<InvGameItem> mItems = new List<InvGameItem>();

    public InvGameItem GetItem(int slot)
    {
        return (slot >= 0 && slot < mItems.Count) ? mItems[slot] : null;
    }

    /// <summary>
    /// Puts the item at the index and returns the previous item there.
    /// </summary>
    public InvGameItem Replace(int slot, InvGameItem item)
    {
        if (slot < 0) return item;
        while (mItems.Count <= slot) mItems.Add(null);
        InvGameItem prev = mItems[slot];
        mItems[slot] = item;
        return prev;
    }
}

public abstract class UIItemSlot : MonoBehaviour
{
    /// <summary>
    /// The item held on the cursor, shared by every slot.
    /// </summary>
    public static InvGameItem draggedItem;

    /// <summary>
    /// Shows the name of the slot's item, when set.
    /// </summary>
    public UILabel label;

    static UIItemSlot()
    {
        Host.Resetting += delegate { draggedItem = null; };
    }

    protected abstract InvGameItem observedItem { get; }

    protected abstract InvGameItem Replace(InvGameItem item);

    void Update()
    {
        if (label == null) return;
        InvGameItem item = observedItem;
        label.text = (item != null && item.baseItem != null) ? item.baseItem.name : "";
    }

    /// <summary>
    /// Swaps the slot's item with the item held on the cursor.
    /// </summary>
    void OnClick()
    {
        draggedItem = Replace(draggedItem);
    }
}
