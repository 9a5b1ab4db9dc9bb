/*
 * Save-list entry that turns its own Image green when selected and passes its displayed name to
 * the LoadGamePopUp found through PopUpManager. Deselect restores the color captured in Awake.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScrollSave : MonoBehaviour {

    public Image img;
    public Text itemName;
    private Item currentItem;
    private Color startColor;

    void Awake()
    {
        startColor = GetComponent<Image>().color;
    }

    public void SetItem(Item item)
    {
        currentItem = item;
        img.sprite = item.itemImage;
        itemName.text = item.name;
    }

    public void SelectSave()
    {
        GetComponent<Image>().color = Color.green;
        ((LoadGamePopUp)MVCEngine.popManager.getPopUp(LoadGamePopUp.NAME)).SelectSave(itemName.text);
    }

    public void Deselect()
    {
        GetComponent<Image>().color = startColor;
    }

}
