/*
 * Build-menu entry that ignores SetItem and selects by the itemName_str that BuildingInfoPanel
 * assigns.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScrollItemBuildable : ScrollItem
{
    public override void SetItem(Item item)
    {
    }

    public override void SelectItem()
    {
        BuildController.instance.SelectItem(itemName_str);    
    }
}
