/*
 * List entry that shows an Item's image and GameObject name and, when selected, sends that item to
 * CraftingInfoPanel's shared instance; subclasses can override both steps.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScrollItem : MonoBehaviour
{
    public string itemName_str;
    public Text itemName;
    public Image img;
    public Item currentItem;

    //Set item's visuals
    public virtual void SetItem(Item item)
    {
        currentItem = item;
        img.sprite = item.itemImage;
        itemName.text = item.name;
    }

    public virtual void SelectItem()
    {
        CraftingInfoPanel.instance.DisplayCraftInfo(currentItem);
    }
}
