/*
 * A singleton that keeps the inventory's Slot components in a grid indexed by each slot's own x
 * and y. The slots are gathered from the first child's children and from the fastSlots container.
 * InitializeSlotManager must run before SelectSlot or UpdateSlots, which index the grid and use
 * currentSelectedSlot. UpdateSlots refreshes every slot from Inventory and reapplies the current
 * selection. It also toggles the inventory popup through MVCEngine.popManager.
 */
using UnityEngine;

public class SlotManager : MonoBehaviour
{
    public static SlotManager instance;
    public Slot[,] slots;
    public Slot currentSelectedSlot;

    public int SLOT_SIZE_X = 6;
    public int SLOT_SIZE_Y = 5;

    public GameObject fastSlots;
    public GameObject slotAboveAll;
    public bool isOpen = false;

    void Awake()
    {
        instance = this;

    }
    public void InitializeSlotManager()
    {
        if (slots == null)
        {
            // A slot whose x or y falls outside SLOT_SIZE_X by SLOT_SIZE_Y raises an index error
            // when stored.
            slots = new Slot[SLOT_SIZE_X, SLOT_SIZE_Y];

        }


        for (int i = 0; i < transform.GetChild(0).childCount; ++i)
        {
            Slot s = transform.GetChild(0).GetChild(i).GetComponent<Slot>();
            if (s != null)
            {
                slots[s.x, s.y] = s;
            }
        }
        // Unlike the loop above, these children are used without a null check, so each is expected
        // to carry a Slot.
        for (int i = 0; i < fastSlots.transform.childCount; ++i)
        {
            Slot s = fastSlots.transform.GetChild(i).GetComponent<Slot>();
            slots[s.x, s.y] = s;
        }
        currentSelectedSlot = slots[0, 0];
    }

    public void SelectDefaultSlot()
    {
        // select default item when opening game
        SelectSlot(0, 0);

    }
    /// <summary>
    /// Only column 0 is selectable; SelectSlot(2, 1), for example, leaves the selection unchanged.
    /// Selecting a main slot also tells the player to select that item.
    /// </summary>
    public void SelectSlot(int x, int y)
    {
        if (x == 0)
        {
            if (currentSelectedSlot != null)
                currentSelectedSlot.UnSelect();


            currentSelectedSlot = slots[x, y];


            currentSelectedSlot.Select();

            if (currentSelectedSlot.isMainSlot)
            {
                PlayerBehaviour.instance.SelectItem(x, y);
            }
        }
    }
    public void UpdateSlots()
    {
        // update default slot
        for (int i = 0; i < transform.GetChild(0).childCount; ++i)
        {
            Slot s = transform.GetChild(0).GetChild(i).GetComponent<Slot>();
            if (s != null)
            {
                slots[s.x, s.y] = s;
                s.UpdateSlot(Inventory.instance.GetItem(s.x, s.y));
            }
        }
        // update fast slots
        for (int i = 0; i < fastSlots.transform.childCount; ++i)
        {
            Slot s = fastSlots.transform.GetChild(i).GetComponent<Slot>();
            slots[s.x, s.y] = s;
            s.UpdateSlot(Inventory.instance.GetItem(s.x, s.y));
        }
        SelectSlot(currentSelectedSlot.x, currentSelectedSlot.y);
    }
    /// <summary>
    /// Each call flips isOpen and shows or hides the popup to match.
    /// </summary>
    public void OpenInventory()
    {
        if (!isOpen)
        {
            isOpen = true;
            MVCEngine.popManager.showPopUp(InventoryPopUp.NAME);
        }
        else
        {
            isOpen = false;
            MVCEngine.popManager.hidePopUp(InventoryPopUp.NAME);
        }

    }
    public void CloseInventory()
    {
        MVCEngine.popManager.hidePopUp(InventoryPopUp.NAME);
    }

}
