/*
 * Inventory pop-up that, when shown, initializes the crafting panel found on its main view object,
 * shows the cursor and marks the slot manager open; hiding it clears that flag.
 */
using UnityEngine;

public class InventoryPopUp : PopUp
{
    public const string NAME= "InventoryPopUp";
    private CraftingInfoPanel craftingInfoPanel;

    protected override void onShow()
    {
        craftingInfoPanel = mainObjectView.GetComponent<CraftingInfoPanel>();
        craftingInfoPanel.InitializePanel();
        Cursor.visible = true;
        SlotManager.instance.isOpen = true;
    }

    protected override void onHide()
    {
        SlotManager.instance.isOpen = false;
    }
}
