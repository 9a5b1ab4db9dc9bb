/*
 * Two-step fishing: the first action casts down from 6 units ahead up to 10 units and, on Water,
 * puts the line in with a one-in-two fish chance; the second reels in and adds a RawFish if one
 * bit.
 */
using UnityEngine;

public class FishingRod : ActionItem
{
    bool isInWater;
    bool hasFish;

    public override void OnAction()
    {
        if (!isInWater)
        {
            PlayerBehaviour.instance.character_state = CHARACTER_STATE.ANIM_ACTION;
            RaycastHit hit;
            Ray ray = new Ray();
            ray.origin = PlayerBehaviour.instance.transform.position + (6 * PlayerBehaviour.instance.transform.forward);
            ray.direction = -Vector3.up;
            if (Physics.Raycast(ray, out hit, 10))
                if (hit.collider.gameObject.tag == "Water")
                {
                    isInWater = true;
                    // The integer Range excludes 2, so it returns 0 or 1.
                    if (UnityEngine.Random.Range(0, 2) == 0)
                        hasFish = true;
                }
        }
        else
        {
            isInWater = false;

            if (hasFish)
                Inventory.instance.AddItemToInventory(ItemHolder.instance.GetNewItem("RawFish"));
            hasFish = false;
        }
    }
}
