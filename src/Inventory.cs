using UnityEngine;
using SimpleJSON;

/// <summary>
/// The player's items, one per cell of SlotManager's grid. A cell is never empty: it holds a copy
/// of "Empty Slot" instead. Saved with the game under its static id.
/// </summary>
public class Inventory : Serializable
{
    public const string EMPTY_SLOT = "Empty Slot";
    public static Inventory instance;
    // Items in the inventory are parented here.
    public Transform inventoryParentObject;

    private Item[,] items;

    void Awake()
    {
        instance = this;
        hasStaticID = true;
        shouldSerialize = true;
        uniqueID = "Inventory";
    }

    /// <summary>
    /// A fresh grid of empty slots. CreateNewSave and UnloadSave empty the save register, so the
    /// inventory registers again here.
    /// </summary>
    public void Initialize()
    {
        if (items != null)
        {
            foreach (Item item in items)
                Destroy(item.gameObject);
        }

        items = new Item[SlotManager.instance.SLOT_SIZE_X, SlotManager.instance.SLOT_SIZE_Y];
        for (int x = 0; x < items.GetLength(0); x++)
        {
            for (int y = 0; y < items.GetLength(1); y++)
                items[x, y] = NewItem(EMPTY_SLOT);
        }

        SaveGameManager.instance.AddSerializableObject(this);
        SlotManager.instance.UpdateSlots();
    }

    private Item NewItem(string name)
    {
        Item item = ItemHolder.instance.GetNewItem(name);
        item.itemState = ITEM_STATE.INVENTORY;
        return item;
    }

    public Item GetItem(int x, int y)
    {
        return items[x, y];
    }

    /// <summary>
    /// Stacks the item's whole stack onto a cell of the same name when that stack has room for it,
    /// and the picked object goes; else it fills the first empty cell, column by column. A full
    /// grid leaves the item where it is.
    /// </summary>
    public void AddItemToInventory(Item item)
    {
        foreach (Item cell in items)
        {
            if (cell.itemName == item.itemName && cell.CanStack() && cell.stackAmount + item.stackAmount <= cell.MAX_STACK_AMOUNT)
            {
                cell.stackAmount += item.stackAmount;
                Destroy(item.gameObject);
                SlotManager.instance.UpdateSlots();
                return;
            }
        }

        for (int x = 0; x < items.GetLength(0); x++)
        {
            for (int y = 0; y < items.GetLength(1); y++)
            {
                if (items[x, y].itemName == EMPTY_SLOT)
                {
                    Destroy(items[x, y].gameObject);
                    items[x, y] = item;
                    item.itemState = ITEM_STATE.INVENTORY;
                    item.isInInventory = true;
                    SlotManager.instance.UpdateSlots();
                    return;
                }
            }
        }
    }

    /// <summary>
    /// Takes one off the item's stack; the last one leaves an empty cell.
    /// </summary>
    public void DeleteItem(Item item)
    {
        for (int x = 0; x < items.GetLength(0); x++)
        {
            for (int y = 0; y < items.GetLength(1); y++)
            {
                if (items[x, y] == item)
                {
                    if (item.CanDropStack())
                        item.DropFromStack();
                    else
                        Remove(x, y, true);
                    SlotManager.instance.UpdateSlots();
                    return;
                }
            }
        }
    }

    private void Remove(int x, int y, bool destroy)
    {
        if (destroy)
            Destroy(items[x, y].gameObject);
        items[x, y] = NewItem(EMPTY_SLOT);
    }

    /// <summary>
    /// Whole stacks count: two cells of 3 give 6 of that item.
    /// </summary>
    public bool HasEnoughItemToCraft(Requirements[] requirements)
    {
        foreach (Requirements requirement in requirements)
        {
            int count = 0;
            foreach (Item cell in items)
            {
                if (cell.itemName == requirement.name)
                    count += cell.stackAmount;
            }

            if (count < requirement.amount)
                return false;
        }
        return true;
    }

    /// <summary>
    /// Takes the catalogue item's requirements out of the grid, when there are enough of them, and
    /// adds the crafted item when asked. Building only pays for a part, so it does not ask.
    /// </summary>
    public void Craft(string name, bool addToInventory)
    {
        Requirements[] requirements = ItemHolder.instance.GetItem(name).GetRequirements();
        if (!HasEnoughItemToCraft(requirements))
            return;

        foreach (Requirements requirement in requirements)
        {
            int left = requirement.amount;
            for (int x = 0; x < items.GetLength(0); x++)
            {
                for (int y = 0; y < items.GetLength(1) && left > 0; y++)
                {
                    if (items[x, y].itemName != requirement.name)
                        continue;

                    int taken = System.Math.Min(left, items[x, y].stackAmount);
                    items[x, y].stackAmount -= taken;
                    left -= taken;
                    if (items[x, y].stackAmount == 0)
                        Remove(x, y, true);
                }
            }
        }

        if (addToInventory)
            AddItemToInventory(ItemHolder.instance.GetNewItem(name));
        SlotManager.instance.UpdateSlots();
    }

    public void SwitchItems(int x1, int y1, int x2, int y2)
    {
        Item tmp = items[x1, y1];
        items[x1, y1] = items[x2, y2];
        items[x2, y2] = tmp;
        SlotManager.instance.UpdateSlots();
    }

    /// <summary>
    /// The item leaves its cell and lies on the ground in front of the player. An empty cell drops
    /// nothing.
    /// </summary>
    public void DropItem(int x, int y)
    {
        Item item = items[x, y];
        if (item.itemName == EMPTY_SLOT)
            return;

        Remove(x, y, false);
        item.isInInventory = false;
        item.itemState = ITEM_STATE.GROUND;
        Transform player = PlayerBehaviour.instance.transform;
        item.transform.position = player.position + player.forward + Vector3.up;
        SlotManager.instance.UpdateSlots();
    }

    /// <summary>
    /// Each cell's item name and stack, under keys "x,y" and "x,yn".
    /// </summary>
    public override void Serialize(JSONClass node)
    {
        JSONClass cells = new JSONClass();
        for (int x = 0; x < items.GetLength(0); x++)
        {
            for (int y = 0; y < items.GetLength(1); y++)
            {
                cells[x + "," + y] = items[x, y].itemName;
                cells[x + "," + y + "n"] = items[x, y].stackAmount.ToString();
            }
        }
        node[uniqueID] = cells;
    }

    /// <summary>
    /// Rebuilds the grid from the save. The items are put in place without isInInventory, whose
    /// setter would write the save while it is still being read.
    /// </summary>
    public override void Deserialize(JSONNode data)
    {
        JSONNode cells = data[uniqueID];
        for (int x = 0; x < items.GetLength(0); x++)
        {
            for (int y = 0; y < items.GetLength(1); y++)
            {
                string name = cells[x + "," + y];
                if (name == string.Empty)
                    continue;

                Destroy(items[x, y].gameObject);
                items[x, y] = NewItem(name);
                items[x, y].stackAmount = cells[x + "," + y + "n"].AsInt;
            }
        }
        SlotManager.instance.UpdateSlots();
    }
}
