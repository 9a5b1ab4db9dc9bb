/*
 * A UI inventory cell that shows an item's sprite and stack count, turns green while selected, and
 * lets the player drag the item image. Press lifts the image into a shared top-level container and
 * makes it follow the pointer each frame. UnPress puts it back and raycasts at the release point:
 * landing on another "Slot"-tagged object swaps the two items and selects the target. Otherwise, a
 * 3D Interactive collider triggers an interaction for non-stackable items, and anything else drops
 * the item. Press must run before UnPress because it records startPos and the dragging finger.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Slot : MonoBehaviour
{
    /// <summary>
    /// Grid coordinates, used as indices into SlotManager.slots and for Inventory lookups.
    /// </summary>
    public int x;
    public int y;
    public bool isMainSlot;
    private Image slotImg;
    private Image itemImg;
    private Text itemAmount;
    public Item currentItem;
    private Color startColor;
   

    private Vector2 startPos;
    private Canvas myCanvas;
    private GraphicRaycaster raycaster;
    /// <summary>
    /// Finger id of the touch that started the drag; if no touch matched at press time it stays
    /// -1000, so the mouse position is used instead.
    /// </summary>
    private int movingPhaseId = -1000;

    void Awake()
    {
        Init();
    }

    /// <summary>
    /// The myCanvas check makes the caching run once, and UpdateSlot calls it too so it works even
    /// before Awake. GetComponentsInChildren includes the slot itself, so the first Text and Image
    /// on another GameObject are taken.
    /// </summary>
    private void Init()
    {
        if (myCanvas == null)
        {
            myCanvas = GetComponentInParent<Canvas>();
            raycaster = myCanvas.GetComponent<GraphicRaycaster>();
            slotImg = GetComponent<Image>();
            Text[] textChild = transform.GetComponentsInChildren<Text>();
            Image[] imageChild = transform.GetComponentsInChildren<Image>();

            for (int i = 0; i < textChild.Length; i++)
            {
                if (textChild[i].gameObject != gameObject)
                {
                    itemAmount = textChild[i];
                    break;
                }

            }
            for (int i = 0; i < imageChild.Length; i++)
            {
                if (imageChild[i].gameObject != gameObject)
                {

                    itemImg = imageChild[i];
                    break;
                }
            }
            // Captured so UnSelect can restore the original tint after Select turns it green.
            startColor = slotImg.color;

        }
    }

    /// <summary>
    /// The count label is shown only for stacks above one; a stack of 1 shows empty text.
    /// </summary>
    public void UpdateSlot(Item item)
    {
        Init();
        currentItem = item;
        itemImg.sprite = currentItem.itemImage;
        if (item.stackAmount > 1)
        {
            
            itemAmount.text = currentItem.stackAmount.ToString();
        }
        else
        {
            itemAmount.text = string.Empty;
        }
    }
    public void Select()
    {
        slotImg.color = Color.green;
    }
    public void UnSelect()
    {
        slotImg.color = startColor;
    }
    public void Press(BaseEventData data)
    {
        // The press position is compared exactly with each touch position to find which finger
        // started the drag.
        Vector2 localCursor = (data as PointerEventData).pressPosition;
        for (int i = 0; i < Input.touchCount; ++i)
        {
            if (localCursor == Input.GetTouch(i).position)
            {
                movingPhaseId = Input.GetTouch(i).fingerId;
                break;
            }
        }
        // Stored in local coordinates under this slot before reparenting, then restored after the
        // image is parented back.
        startPos = itemImg.transform.localPosition;
        // Reparenting lets the dragged image render above the other slots.
        itemImg.transform.parent = SlotManager.instance.slotAboveAll.transform;
        StartCoroutine(StartMoving());
    }
    public void UnPress()
    {
        // Ends the self-restarting StartMoving chain so the image stops following the pointer.
        StopAllCoroutines();
        itemImg.transform.parent = transform;
        PointerEventData ped = new PointerEventData(null);
        // Uses the dragging finger's position if that touch is still present, otherwise the mouse
        // position.
        Vector3 pos = Input.mousePosition;
        for (int i = 0; i < Input.touchCount; ++i)
        {
            if (Input.GetTouch(i).fingerId == movingPhaseId)
            {
                pos = Input.GetTouch(i).position;
                break;
            }
        }
        ped.position = pos;
        List<RaycastResult> results = new List<RaycastResult>();
        raycaster.Raycast(ped, results);

        // The first result tagged "Slot" decides the swap and ends the method.
        for (int i = 0; i < results.Count; ++i)
        {
            if (results[i].gameObject.tag == "Slot")
            {

                itemImg.transform.localPosition = startPos;
                Slot s = results[i].gameObject.GetComponent<Slot>();
                Inventory.instance.SwitchItems(x, y, s.x, s.y);
                SlotManager.instance.SelectSlot(s.x, s.y);
                return;
            }
        }

        itemImg.transform.localPosition = startPos;

        // Interact 
        Ray ray = Camera.main.ScreenPointToRay(ped.position);
        RaycastHit hit;
        if (Physics.Raycast(ray, out hit))
        {

            // Only non-stackable items can be used on an Interactive object.
            if (hit.collider != null && hit.collider.GetComponent<Interactive>() != null && !(Inventory.instance.GetItem(x, y).isStackable))
            {

                PlayerBehaviour.instance.InteractWithObject(hit.collider.GetComponent<Interactive>(), x, y);
                return;
            }
        }

        // Drop Item
        if (Inventory.instance.GetItem(x, y) == PlayerBehaviour.instance.currentItem)
        {
            PlayerBehaviour.instance.DropItem();
        }
        else
        {
            Inventory.instance.DropItem(x, y);
        }
    }

    /// <summary>
    /// Converts the pointer to a canvas-local point and back to world space so the image tracks it
    /// under any canvas camera. It then yields one frame and starts a fresh copy of itself instead
    /// of looping.
    /// </summary>
    private IEnumerator StartMoving()
    {
        Vector2 temp = Input.mousePosition;
        for (int i = 0; i < Input.touchCount; ++i)
        {
            if (Input.touches[i].fingerId == movingPhaseId)
            {
                temp = Input.GetTouch(i).position;
                break;
            }
        }
        Vector2 pos;
        RectTransformUtility.ScreenPointToLocalPointInRectangle(myCanvas.transform as RectTransform, temp, myCanvas.worldCamera, out pos);
        itemImg.transform.position = myCanvas.transform.TransformPoint(pos);
        yield return null;
        StartCoroutine(StartMoving());
    }


}
