/*
 * A Buildable that holds an item at placeForItem, with CanBePlaced true only while none is held:
 * PlaceItem parents the item at the local origin, marks it HAND and calls OnPlaceItem, and GetItem
 * returns the held item, or a new empty-slot item when there is none.
 */
using UnityEngine;

public class Interactive : Buildable
{
    protected Item currentItem;
    public Transform placeForItem;

    public virtual void OnPlaceItem()
    {
    }

    public virtual void OnRetriveItem()
    {
    }

    public bool CanBePlaced()
    {
        if (currentItem == null)
            return true;

        return false;
    }

    public void PlaceItem(Item i)
    {
        Debug.Log(i.itemName);
        currentItem = i;
        i.itemState = ITEM_STATE.HAND;
        i.transform.parent = placeForItem;
        i.transform.localPosition = Vector3.zero;

        OnPlaceItem();
    }

    public Item GetItem()
    {
        // The hook runs before currentItem is cleared, so subclasses still see the item.
        OnRetriveItem();

        Item itemToReturn;

        if (currentItem != null)
        {
            itemToReturn = currentItem;
            currentItem = null;
        }
        else
        {
            itemToReturn = ItemHolder.instance.GetNewItem(Inventory.EMPTY_SLOT);
        }

        return itemToReturn;
    }
}
