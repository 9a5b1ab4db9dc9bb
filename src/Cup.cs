/*
 * A water cup with two states: used empty, it casts down from one unit ahead of the player up to
 * 10 units and fills if it hits Water; used full, it empties and gives the player amountOfWater.
 */
using UnityEngine;

public class Cup : ActionItem
{
    public Sprite itemFullImage;
    public Sprite itemEmptyImage;
    public int amountOfWater = 10;
    bool _isFull;
    public bool isFull
    {
        get { return _isFull; }
        // Each change swaps the slot sprite and refreshes the slot display.
        set
        {
            _isFull = value;

            if (value == true) itemImage = itemFullImage;
            else itemImage = itemEmptyImage;

            SlotManager.instance.UpdateSlots();
        }
    }

    public override ITEM_STATE itemState
    {
        get
        {
            return base.itemState;
        }

        set
        {
            base.itemState = value;
            
        }
    }

    void Awake()
    {
        // Sets the empty sprite directly, bypassing the setter, so slots are not refreshed here.
        itemImage = itemEmptyImage;
    }

    public override void OnAction()
    {
        if (!isFull)
        {
            RaycastHit hit;
            Ray ray = new Ray();
            ray.origin = PlayerBehaviour.instance.transform.position + PlayerBehaviour.instance.transform.forward;
            ray.direction = -Vector3.up;

            if (Physics.Raycast(ray, out hit, 10))
                if (hit.collider.gameObject.tag == "Water")
                    isFull = true;
        }
        else
        {
            isFull = false;
            PlayerBehaviour.instance.AddWater(amountOfWater);
        }
    }
}
