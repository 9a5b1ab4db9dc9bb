/*
 * On Start, clones the item template once for each craftable Item that ItemHolder returns. Each
 * clone is named after the item, placed under this object at unit scale, and handed its Item
 * through ScrollItem.
 */
using UnityEngine;

/// <summary>
/// Display craftable items list to creafting panel
/// </summary>
public class CraftableItemsUI : MonoBehaviour
{

    public GameObject item;
    
    // Use this for initialization
    void Start ()
    {
        Item[] items = ItemHolder.instance.GetAllItems();
        for (int i = 0; i < items.Length; i++)
        {
            if (items[i].isCraftable)
            {
                GameObject ui = GameObject.Instantiate(item);
                ui.name = items[i].GetComponent<Item>().itemName;
                ui.transform.parent = this.transform;
                ui.transform.localScale = new Vector3(1f, 1f, 1f);
                ui.GetComponent<RectTransform>().localPosition = new Vector3(ui.transform.position.x, ui.transform.position.y,0f);
                ui.GetComponent<ScrollItem>().SetItem(items[i]);
            }
          
        }

        // Deactivated after cloning, since clones made from an active template start active and
        // only the clones should remain visible.
        item.SetActive(false);
    }
	
}
