/*
 * Shows a craftable item's image, name and requirement icons with amounts, and enables the craft
 * button only when Inventory reports enough materials. ScrollItem selection reaches it through the
 * static instance set in Awake. PressCraftButton crafts the displayed item and then redraws it, so
 * the counts and the button follow the new inventory.
 */
using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// Display info to crafting panel
/// </summary>
public class CraftingInfoPanel : MonoBehaviour
{
    public static CraftingInfoPanel instance;
    public Sprite emptyImage;
    //Visuals
    public Image itemImage;
    public Text itemName;
    public Image[] neededItems;
    public Text[] neededItemsCount;
    public Button craftButton;

    /// <summary>
    /// Holds the item last shown on the craftable path, which PressCraftButton redisplays after
    /// crafting.
    /// </summary>
    private Requirements[] currentItemRequirements;
    private Item currentItem;

    void Awake()
    {
        instance = this;
    }

    public void InitializePanel()
    {
        craftButton.interactable = false;
        DisplayCraftInfo(ItemHolder.instance.GetItem(Inventory.EMPTY_SLOT));
    }

    public void DisplayCraftInfo(Item item)
    {
        ClearPanel();
        if (item.isCraftable)
        {
            currentItem = item;
            itemImage.sprite = item.itemImage;
            itemName.text = item.itemName;

            currentItemRequirements = item.GetRequirements();

            // Bounded by both arrays, so extra requirements are dropped. For example, 4
            // requirements and 3 slots show the first 3, and ClearPanel has already reset any
            // unused slots.
            for (int i = 0; i < currentItemRequirements.Length && i < neededItems.Length; i++)
            {
                neededItems[i].sprite = ItemHolder.instance.GetItem(currentItemRequirements[i].name).itemImage;
                neededItemsCount[i].text = currentItemRequirements[i].amount.ToString();
            }

            if (Inventory.instance.HasEnoughItemToCraft(currentItemRequirements))
            {
                craftButton.interactable = true;
            }
            else
            {
                craftButton.interactable = false;
            }
        }
        else
        {
            itemImage.sprite = emptyImage;
            itemName.text = string.Empty;
            for (int i = 0; i < neededItems.Length; i++)
            {
                neededItems[i].sprite = emptyImage;
                neededItemsCount[i].text = "-";
            }
        }
    }

    void ClearPanel()
    {
        // neededItemsCount is indexed with neededItems' length here, so it must be at least as
        // long.
        for (int i = 0; i < neededItems.Length; i++)
        {
            neededItems[i].sprite = emptyImage;
            neededItemsCount[i].text = "-";
        }
    }

    public void PressCraftButton()
    {
        // Crafts by the name text on screen, so this depends on itemName still holding the current
        // item's name.
        Inventory.instance.Craft(itemName.text, true);
        DisplayCraftInfo(currentItem);
    }
}
