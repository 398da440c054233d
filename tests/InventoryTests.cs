/*
 * Tests for the inventory: items from an InvDatabase equipped by id, a random item equipped on
 * click, the equipped model placed at the matching attachment point, and items swapped between an
 * equipment slot and a storage slot by way of the dragged item. Item builds a base item named "i"
 * plus its id for one slot, with an optional model, and Db puts the given items into a new
 * InvDatabase object.
 */
using UnityEngine;
using Xunit;
using S = InvBaseItem.Slot;

public class InventoryTests
{
    public InventoryTests()
    {
        Host.Reset();
    }

    static InvBaseItem Item(int id, S slot, GameObject model = null)
    {
        return new InvBaseItem { id = id, name = "i" + id, slot = slot, attachment = model };
    }

    static void Db(params InvBaseItem[] items)
    {
        new GameObject("db").AddComponent<InvDatabase>().items.AddRange(items);
    }

    [Fact]
    public void EquipItemsEquipsIdsAndRemovesItself()
    {
        Db(Item(1, S.Weapon), Item(2, S.Shield));
        GameObject hero = new GameObject("hero");
        hero.AddComponent<EquipItems>().itemIDs = new[] { 1, 99, 2 };
        Host.Frame();
        InvEquipment eq = hero.GetComponent<InvEquipment>();
        Assert.Equal(1, eq.GetItem(S.Weapon).id);
        // An item equipped this way is only checked to have a level from 1 to 50.
        Assert.InRange(eq.GetItem(S.Shield).itemLevel, 1, 50);
        Assert.False(hero.GetComponent<EquipItems>());
        // Id 99 is not in the database: it is skipped with exactly one warning, while ids 1 and 2
        // are still equipped.
        Assert.Equal(new[] { "Warning: Can't resolve the item ID of 99" }, Host.Log);
    }

    [Fact]
    public void EquipRandomItemEquipsOnClick()
    {
        Db();
        InvEquipment eq = new GameObject("hero").AddComponent<InvEquipment>();
        GameObject button = new GameObject("button");
        button.AddComponent<EquipRandomItem>().equipment = eq;
        Host.Frame();
        // This first click comes while the database is empty; the empty log at the end shows it
        // must neither warn nor throw.
        button.SendMessage("OnClick");
        // list[0] is the database that Db() made, and the item added here is the only one the
        // second click can equip.
        InvDatabase.list[0].items.Add(Item(7, S.Boots));
        button.SendMessage("OnClick");
        Assert.Same(InvDatabase.list[0].items[0], eq.GetItem(S.Boots).baseItem);
        Assert.Empty(Host.Log);
    }

    [Fact]
    public void EquippedPrefabAppearsAtMatchingPoint()
    {
        GameObject hero = new GameObject("hero");
        InvAttachmentPoint hand = Program.Child(hero, "hand", new Vector3(1, 2, 0)).AddComponent<InvAttachmentPoint>();
        hand.slot = S.Weapon;
        InvAttachmentPoint arm = Program.Child(hero, "arm", Vector3.zero).AddComponent<InvAttachmentPoint>();
        arm.slot = S.Shield;
        Db(Item(1, S.Weapon, Host.Prefab("Sword")));
        hero.AddComponent<EquipItems>().itemIDs = new[] { 1 };
        UIEquipmentSlot slot = new GameObject("slot").AddComponent<UIEquipmentSlot>();
        slot.equipment = hero.AddComponent<InvEquipment>();
        slot.slot = S.Weapon;
        Host.Frame();
        Assert.Equal(0, arm.transform.childCount);
        Transform sword = hand.transform.GetChild(0);
        Assert.Equal("Sword(Clone)", sword.name);
        // The clone takes the hand's world position, and the shield point gets no child because
        // the sword is for the weapon slot.
        Assert.Equal(new Vector3(1, 2, 0), sword.position);
        // Clicking the slot with no dragged item takes the sword off, so after the next frame the
        // hand has no child left.
        slot.SendMessage("OnClick");
        Host.Frame();
        Assert.Equal(0, hand.transform.childCount);
    }

    [Fact]
    public void SlotsShowAndSwapItemsWithCursor()
    {
        InvEquipment eq = new GameObject("hero").AddComponent<InvEquipment>();
        UIItemStorage bag = eq.gameObject.AddComponent<UIItemStorage>();
        eq.Equip(new InvGameItem(2, Item(2, S.Weapon)));
        bag.Replace(1, new InvGameItem(1, Item(1, S.Weapon)));
        UIEquipmentSlot worn = new GameObject("worn").AddComponent<UIEquipmentSlot>();
        worn.equipment = eq;
        worn.slot = S.Weapon;
        worn.label = worn.gameObject.AddComponent<UILabel>();
        UIStorageSlot kept = new GameObject("kept").AddComponent<UIStorageSlot>();
        kept.storage = bag;
        kept.slot = 1;
        kept.label = kept.gameObject.AddComponent<UILabel>();
        Host.Frame();
        Assert.Equal("i2 i1", worn.label.text + " " + kept.label.text);
        // The three clicks swap through the dragged item: kept picks up i1, worn takes i1 and
        // gives up i2, and kept takes i2, which leaves nothing dragged.
        kept.SendMessage("OnClick");
        worn.SendMessage("OnClick");
        kept.SendMessage("OnClick");
        Host.Frame();
        Assert.Equal("i1 i2", worn.label.text + " " + kept.label.text);
        Assert.Null(UIItemSlot.draggedItem);
    }
}
