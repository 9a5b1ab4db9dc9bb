using UnityEngine;

/// <summary>
/// The scene's catalogue of every item. The catalogue's own items stay where they are; the game
/// works on copies of them.
/// </summary>
public class ItemHolder : MonoBehaviour
{
    public static ItemHolder instance;
    public Item[] items;

    void Awake()
    {
        instance = this;
    }

    public Item[] GetAllItems()
    {
        return items;
    }

    /// <summary>
    /// The catalogue's own item, or null when no item has that name.
    /// </summary>
    public Item GetItem(string name)
    {
        for (int i = 0; i < items.Length; i++)
        {
            if (items[i].itemName == name)
                return items[i];
        }
        return null;
    }

    public Item GetNewItem(string name)
    {
        Item item = GetItem(name);
        if (item == null)
            return null;

        Item newItem = Instantiate(item);
        newItem.gameObject.SetActive(true);
        return newItem;
    }
}
