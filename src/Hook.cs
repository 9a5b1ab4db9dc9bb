/*
 * A throwable hook with three states: HAND, AIR and WATER. OnAction arms a throw, OnHold in HAND
 * charges force by one per call up to maxForce, and OnLetGo launches the hook with gravity along
 * the camera's or player's forward. In flight, touching Water stops it and touching Item-tagged
 * objects parents them to the hook; OnHold then pulls it back, and within 2 units of the player it
 * returns to HAND and hands its items to the inventory. Update draws the line from hand to hook
 * while it is out.
 */
using UnityEngine;

public class Hook : ActionItem
{
    public enum HOOK_STATE { HAND, AIR, WATER}
    HOOK_STATE hookState;
    public float force;
    Vector3 startPos;
    Transform hand;
    public LineRenderer lineRenderer;
    public RadialSlider crosshair;
    bool wasThrow;
    public float maxForce = 100;

    public override void OnActive()
    {
        wasThrow = false;
        itemState = ITEM_STATE.HAND;
        // The held pose is recorded here and restored when the next throw is armed.
        startPos = transform.localPosition;
        hand = transform.parent;
    }

    public override void OnAction()
    {
        // wasThrow stops a second arm before the charged throw is let go.
        if (hookState == HOOK_STATE.HAND && !wasThrow)
        {
            transform.localPosition = startPos;
            force = 0;
            body.isKinematic = false;
            body.useGravity = false;
            wasThrow = true;
            crosshair.StartCrosshair();
        }
    }

    public override void OnHold()
    {
        // While holding, both line ends sit on the hook, so no line shows; Update draws it once
        // the hook is out.
        lineRenderer.SetPosition(0, transform.position);
        lineRenderer.SetPosition(1, transform.position);

        if (hookState == HOOK_STATE.HAND)
        {
            if (force < maxForce)
            {
                force++;
                // The crosshair shows the charge as a 0 to 1 fraction: force 50 with maxForce 100
                // gives 50 * 100 / 100 / 100 = 0.5.
                crosshair.angle = force * 100 / maxForce / 100;
            }
        }
        else
        {
            // The pull target is the player at the hook's own height, so the hook moves level, 0.2
            // units per call.
            Vector3 tmpvector = new Vector3(PlayerBehaviour.instance.transform.position.x, transform.position.y, PlayerBehaviour.instance.transform.position.z);
            transform.position = Vector3.MoveTowards(transform.position, tmpvector, 0.2f);

            if(Vector3.Distance(transform.position, tmpvector) < 2)
            {
                hookState = HOOK_STATE.HAND;
                itemState = ITEM_STATE.HAND;
                wasThrow = false;
                CameraController.instance.UpdateView();

                // Every child tagged Item was hooked on the way and goes into the inventory.
                // From the last child down, as each one that takes a new cell leaves the hook.
                for (int i = transform.childCount - 1; i >= 0; i--)
                {
                    if (transform.GetChild(i).tag == "Item")
                        Inventory.instance.AddItemToInventory(transform.GetChild(i).GetComponent<Item>());
                }             
            }
        }
    }

    public override void OnLetGo()
    {
        if (hookState == HOOK_STATE.HAND && wasThrow)
        {
            crosshair.angle = 0;
            crosshair.StopCrosshair();
            hookState = HOOK_STATE.AIR;
            itemState = ITEM_STATE.GROUND;
            body.isKinematic = false;
            body.useGravity = true;
            Vector3 dirForce;
            if (CameraController.instance.currentCamMode == CAMERA_MODE.THIRDPERSON)
                dirForce = CameraController.instance.transform.forward;
            else
                dirForce = PlayerBehaviour.instance.transform.forward;

            // Charge is scaled by 100: force 100 along a unit direction applies a force of 10000.
            body.AddForce(dirForce * force * 100);
        }
    }

    public void OnTriggerEnter(Collider coll)
    {
        

        if(coll.gameObject.tag == "Item" && hookState != HOOK_STATE.HAND)
        {
            if(coll.gameObject.GetComponent<OnWaterItem>() != null)
                coll.gameObject.GetComponent<OnWaterItem>().wasPicked = true;
            
            // A hooked item counts as on the ground and then rides along as a child of the hook.
            coll.gameObject.GetComponent<Item>().itemState = ITEM_STATE.GROUND;
            coll.transform.SetParent(transform);
        }
        else if(coll.gameObject.tag == "Water" && hookState == HOOK_STATE.AIR)
        {
            // Landing in water cancels gravity and velocity, so the hook stays where it hit.
            body.useGravity = false;
            body.velocity = Vector3.zero;
            hookState = HOOK_STATE.WATER;
        }
    }

    public void OnCollisionEnter(Collision coll)
    {
    }

    void Update()
    {
        if (hookState != HOOK_STATE.HAND)
        {
            lineRenderer.SetPosition(0, hand.transform.position);
            lineRenderer.SetPosition(1, transform.position);
        }
    }
}
