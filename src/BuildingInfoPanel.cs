/*
 * Fills this UI object with one ScrollItemBuildable clone per entry in BuildController's
 * buildableObjects, giving each clone the entry's key as its name string and the entry's image,
 * then hides the template. Awake stores the static instance, so callers need Awake to have run
 * first.
 */
using UnityEngine;

public class BuildingInfoPanel : MonoBehaviour {

    public static BuildingInfoPanel instance;
    public Sprite emptyImage;

    public ScrollItemBuildable uiItemPrefab;

    private void Awake()
    {
        instance = this;
    }

    public void InitializePanel()
    {
        foreach (var item in BuildController.instance.buildableObjects)
        {
            ScrollItemBuildable ui = Instantiate(uiItemPrefab);
            ui.transform.parent = this.transform;
            ui.itemName_str = item.Key;
            ui.img.sprite = item.Value.itemImage;
            ui.transform.localScale = new Vector3(1f, 1f, 1f);
            ui.GetComponent<RectTransform>().localPosition = new Vector3(ui.transform.position.x, ui.transform.position.y, 0f);
        }
        // Hidden only after the loop, because clones copy the template's active state when they
        // are instantiated.
        uiItemPrefab.gameObject.SetActive(false);
    }
  
}
