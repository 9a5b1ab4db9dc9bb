/*
 * Drives building: while the player is on a raft in game state, FixedUpdate keeps one ghost copy
 * of the selected Buildable, moves it to a candidate spot and sets it FREE (green) or OCCUPED
 * (red) each physics step. OnAction checks the requirements and, through Place, fixes a FREE
 * ghost, calls Inventory.Craft for it, saves and spawns the next ghost. Part and yaw come from
 * BuildController, and a changed selection replaces the ghost. Sticky parts snap on top of a part
 * ahead or beside the current raft; others rest on a surface under the camera's aim.
 */
using UnityEngine;

public class BuildingHammer : ActionItem
{
    public Buildable buildingObjectPrefab;

    /// <summary>
    /// The ghost; null while none exists, which each method checks before using it.
    /// </summary>
    Buildable currentBuildingObject;
    Vector3 objectSize;
    Ray ray;
    RaycastHit[] hits;
    /// <summary>
    /// Raft the player stood on last step; a change re-snaps the ghost and re-reads the raft's
    /// Buildable.
    /// </summary>
    GameObject currentRaft;
    Buildable currentRaftBuildable;
    Vector3 raftSize;

    /// <summary>
    /// Requirements of the prefab, read again on each action so a swapped prefab is costed
    /// correctly.
    /// </summary>
    Requirements[] req;

    /// <summary>
    /// Setting PLACED only takes effect from FREE, so the check after it tells whether placement
    /// really happened; on success the materials are taken and a fresh ghost is spawned for the
    /// next placement.
    /// </summary>
    void Place()
    {
        // A ghost destroyed on leaving the raft is skipped here too, as FixedUpdate skips it.
        if (currentBuildingObject == null)
            return;

        currentBuildingObject.currentState = BUILDABLE_STATE.PLACED;        
       
        if (currentBuildingObject.currentState == BUILDABLE_STATE.PLACED)
        {
            Inventory.instance.Craft(buildingObjectPrefab.itemName,false);
            currentBuildingObject = null;
            SaveGameManager.instance.Save();
            // With the ghost cleared, OnActive spawns a fresh one for the next part.
            OnActive();
        }
    }

    public override void OnActive()
    {
        // Calls while a ghost exists only show the pop-up again.
        if(currentBuildingObject == null)
        {            
            currentBuildingObject = GameObject.Instantiate(buildingObjectPrefab);
           
            // Layer 2 is Unity's Ignore Raycast layer, so the hammer's own raycasts, which use the
            // default mask, pass through the ghost.
            currentBuildingObject.gameObject.layer = 2;            
            currentBuildingObject.gameObject.SetActive(true);

            req = buildingObjectPrefab.GetRequirements();

            // buildingCollider must be a BoxCollider; any other collider type makes this cast
            // throw.
            objectSize = new Vector3(((BoxCollider)currentBuildingObject.buildingCollider).size.x, 0, ((BoxCollider)currentBuildingObject.buildingCollider).size.z);

            // A new ghost starts red until FixedUpdate finds a spot.
            currentBuildingObject.currentState = BUILDABLE_STATE.OCCUPED;          
        }

        MVCEngine.popManager.showPopUp(BuildingPopUp.NAME);
    }

    public override void OnDeActive()
    {
        // Destroying and clearing the ghost lets the next OnActive build a new one.
        if(currentBuildingObject != null) GameObject.Destroy(currentBuildingObject.gameObject);
        currentBuildingObject = null;

        MVCEngine.popManager.hidePopUp(BuildingPopUp.NAME);
    }

    public override void OnAction()
    {
        req = buildingObjectPrefab.GetRequirements();

        if (Inventory.instance.HasEnoughItemToCraft(req))
        {
            // Place takes the materials only when the ghost was FREE and the part is placed.
            Place();
        }
        else
        {
            // For requirements of 2 Plank and 1 Rope this builds "2 - Plank  1 - Rope  ".
            string tempString = string.Empty;
            for (int i = 0; i < req.Length; i++)
                tempString = tempString + req[i].amount.ToString() + " - " + req[i].name + "  ";

            GameView.instance.PushCommunicat("Not enought materials to build: " + buildingObjectPrefab.itemName + "    Needed:" + tempString);
        }
    }

    void FixedUpdate()
    {
        // Player position and facing are read once per step and used by all the sticky placement
        // below.
        var playerPos = PlayerBehaviour.instance.transform.position;
        var playerForw = PlayerBehaviour.instance.transform.forward;

        // A ghost destroyed below is spawned again once the held hammer is back on a raft in play.
        if (currentBuildingObject == null && itemState == ITEM_STATE.HAND && PlayerBehaviour.instance.currentRaft != null && GameController.instance.gameState == GAME_STATE.GAME)
            OnActive();

        if(currentBuildingObject != null && PlayerBehaviour.instance.currentRaft != null && GameController.instance.gameState == GAME_STATE.GAME)
        {
           if(currentRaft != PlayerBehaviour.instance.currentRaft)
           {
               // On a new raft the ghost jumps to the raft's origin and the raft's Buildable is
               // cached for the side-placement sums.
               currentRaft = PlayerBehaviour.instance.currentRaft;
               currentRaftBuildable = currentRaft.GetComponent<Buildable>();
               currentBuildingObject.transform.position = currentRaft.transform.position;

               objectSize = new Vector3(((BoxCollider)currentBuildingObject.buildingCollider).size.x, 0, ((BoxCollider)currentBuildingObject.buildingCollider).size.z);
               raftSize = ((BoxCollider)currentRaftBuildable.buildingCollider).size;
           }

           // Selection changed in BuildController: the ghost is swapped for a copy of the new
           // part, so the code below works on the new ghost in the same step.
           if (buildingObjectPrefab.itemName != BuildController.instance.currentSelected.itemName)
           {              
                buildingObjectPrefab = BuildController.instance.currentSelected;
                GameObject.Destroy(currentBuildingObject.gameObject);
                currentBuildingObject = null;
                OnActive();
           }

            // Reset to red every step; FREE is set only where a valid spot is found, so each path
            // that finds none, or whose FREE the overlap detector refuses, ends red.
            currentBuildingObject.currentState = BUILDABLE_STATE.OCCUPED;
            currentBuildingObject.transform.rotation = Quaternion.Euler(new Vector3(0, BuildController.instance.currentRotation, 0));

            if(currentBuildingObject.shouldStick)
            {
                // Casts 2 units straight down from a point 2.4 ahead of the player, shifted by the
                // part's raycastOffset; the ghost itself floats 2.6 ahead until a snap below moves
                // it.
                hits = Physics.RaycastAll(playerPos + (2.4f * playerForw) + currentBuildingObject.raycastOffset, -Vector3.up, 2f);             

                currentBuildingObject.transform.position = playerPos + (2.6f * playerForw);
                currentBuildingObject.transform.rotation = Quaternion.Euler(new Vector3(0, BuildController.instance.currentRotation, 0));

                // The first hit with a Base decides, provided a downward ray from that Base hits
                // something; hits without a Base are passed over.
                for (int i = 0; i < hits.Length; i++)
                {
                    if (hits[i].collider != null)
                    {
                        Base tmpBase = hits[i].collider.GetComponent<Base>();

                        if (tmpBase != null)
                        {
                            RaycastHit hit;
                            Buildable targetBuildable = tmpBase.baseObject.GetComponent<Buildable>();

                            if (Physics.Raycast(tmpBase.transform.position + currentBuildingObject.raycastOffset, Vector3.down, out hit))
                            {
                                if (targetBuildable != null)
                                {
                                    // Too large a height gap between the player and the target
                                    // part makes the spot red.
                                    if (Mathf.Abs(PlayerBehaviour.instance.transform.position.y - tmpBase.transform.position.y) < PlayerBehaviour.instance.buildDistance)
                                    {
                                        //si on peut poser un object sur un autre
                                        if (targetBuildable != null && !targetBuildable.canBuildOnTop && targetBuildable.uniqueID != "id")
                                        {
                                            // A target that forbids building on top, unless its
                                            // uniqueID is "id", blocks the spot.
                                            currentBuildingObject.currentState = BUILDABLE_STATE.OCCUPED;
                                            return;
                                        }

                                        // A part whose uniqueID is "id" is neither blocked nor
                                        // snapped to; the loop moves on to the next hit.
                                        if (targetBuildable != null && targetBuildable.uniqueID != "id")
                                        {
                                            // Snap on top: x and z line the ghost's collider
                                            // centre up with the Base, and y puts the ghost's
                                            // collider bottom on the target's collider top.
                                            // Example: Base at y 5, target box height 1 with
                                            // centre 0, ghost box height 2 with centre 0 gives 5 +
                                            // 0.5 + 0 + (1 - 0) = 6.5, so the ghost's bottom sits
                                            // at 5.5.
                                            currentBuildingObject.transform.position = new Vector3(
                                                                tmpBase.transform.position.x - ((BoxCollider)currentBuildingObject.buildingCollider).center.x,
                                                                tmpBase.transform.position.y + (((BoxCollider)targetBuildable.buildingCollider).size.y / 2) + (((BoxCollider)targetBuildable.buildingCollider).center.y) + ((((BoxCollider)currentBuildingObject.buildingCollider).size.y / 2) - (((BoxCollider)currentBuildingObject.buildingCollider).center.y)),
                                                                tmpBase.transform.position.z - ((BoxCollider)currentBuildingObject.buildingCollider).center.z);

                                            currentBuildingObject.currentState = BUILDABLE_STATE.FREE;
                                            return;
                                        }
                                    }
                                    else
                                    {
                                        currentBuildingObject.currentState = BUILDABLE_STATE.OCCUPED;
                                        return;
                                    }
                                }
                                else
                                {
                                    currentBuildingObject.currentState = BUILDABLE_STATE.OCCUPED;
                                    return;
                                }
                            }
                        }
                    }
                }

                // No hit snapped or blocked the ghost: parts that need no base try the raft side
                // the player faces, but only when the first cast hit something.
                if(currentBuildingObject.needBase == false && (hits.Length > 0))
                {
                    var dir = PlayerBehaviour.instance.transform.forward.normalized;

                    // Rounding picks the side: a forward of (0.8, 0, 0.6) becomes (1, 0, 1) and
                    // takes the x side, while (0.3, 0, 0.95) becomes (0, 0, 1) and takes the z
                    // side; a diagonal facing therefore prefers x.
                    dir = new Vector3(
                                        Mathf.Round(dir.x),
                                        Mathf.Round(dir.y),
                                        Mathf.Round(dir.z));


                    RaycastHit hit;
                    var ray = new Ray();
                    

                    if(dir.x != 0)
                    {
                        // Puts the ghost flush against the raft's x side: raft at x 0 with width 4
                        // and ghost width 2 facing +x gives 0 + 2 + 1 = 3; the terms multiplied by
                        // 0 keep z on the raft's centre.
                        currentBuildingObject.transform.position = new Vector3(
                                                                currentRaft.transform.position.x + (((BoxCollider)currentRaftBuildable.buildingCollider).size.x / 2 * dir.x) + ((((BoxCollider)currentBuildingObject.buildingCollider).size.x / 2) * dir.x),
                                                                currentRaft.transform.position.y,
                                                                currentRaft.transform.position.z + (((BoxCollider)currentRaftBuildable.buildingCollider).size.z / 2 * 0) + ((((BoxCollider)currentBuildingObject.buildingCollider).size.z / 2) * 0)
                                                                );

                        ray.origin = currentBuildingObject.transform.position + currentBuildingObject.raycastOffset;
                        ray.direction = Vector3.down;

                        // Looking down from the new spot: a Base with a Buildable on the same
                        // object leaves it red, water makes it FREE, and any other surface falls
                        // through to the red state below.
                        if (Physics.Raycast(ray, out hit))
                        {
                            if(hit.collider.GetComponent<Base>() != null && hit.collider.GetComponent<Base>().GetComponent<Buildable>() != null)
                            {
                                currentBuildingObject.currentState = BUILDABLE_STATE.OCCUPED;
                            }
                            else
                            {
                                if(hit.collider.gameObject.tag == "Water")
                                {
                                    currentBuildingObject.currentState = BUILDABLE_STATE.FREE;
                                    return;
                                }                                
                            }
                        }
                    }
                    else
                    {
                        // Same as the x side, along z, with x kept on the raft's centre.
                        currentBuildingObject.transform.position = new Vector3(
                                                                currentRaft.transform.position.x + (((BoxCollider)currentRaftBuildable.buildingCollider).size.x / 2 * 0) + ((((BoxCollider)currentBuildingObject.buildingCollider).size.x / 2) * 0),
                                                                currentRaft.transform.position.y,
                                                                currentRaft.transform.position.z + (((BoxCollider)currentRaftBuildable.buildingCollider).size.z / 2 * dir.z) + ((((BoxCollider)currentBuildingObject.buildingCollider).size.z / 2) * dir.z)
                                                                );

                        ray.origin = currentBuildingObject.transform.position + currentBuildingObject.raycastOffset;
                        ray.direction = Vector3.down;

                        if(Physics.Raycast(ray, out hit))
                        {
                            if (hit.collider.GetComponent<Base>() != null && hit.collider.GetComponent<Base>().GetComponent<Buildable>() != null)
                            {
                                currentBuildingObject.currentState = BUILDABLE_STATE.OCCUPED;
                            }
                            else
                            {
                                if (hit.collider.gameObject.tag == "Water")
                                {
                                    currentBuildingObject.currentState = BUILDABLE_STATE.FREE;
                                    return;
                                }
                            }
                        } 
                    }
                }                

                // Nothing above returned, so the ghost ends this step red.
                currentBuildingObject.currentState = BUILDABLE_STATE.OCCUPED;
            }
           else
           {
                // Non-sticky parts follow the camera's aim up to buildDistance.
                hits = Physics.RaycastAll(CameraController.instance.transform.position, CameraController.instance.transform.forward, PlayerBehaviour.instance.buildDistance);

                currentBuildingObject.transform.rotation = Quaternion.Euler(new Vector3(0, BuildController.instance.currentRotation, 0));

                // Only the first hit with a Base counts, in the order RaycastAll returns them.
                for (int i = 0; i < hits.Length; i++)
                {
                    if (hits[i].collider != null)
                    {
                        Base tmpBase = hits[i].collider.GetComponent<Base>();

                        if (tmpBase != null)
                        {
                            // A Base whose part does not allow items on top ends the step early:
                            // the ghost keeps last step's position and stays red from the reset.
                            Buildable targetBuildable = tmpBase.baseObject.GetComponent<Buildable>();

                            //si on peut poser un object sur un autre 
                            if (targetBuildable != null && targetBuildable.canHaveItemOnTop)
                            {
                                // Placed at the aim point on the target's top surface, using the
                                // same height sum as the sticky snap.
                                currentBuildingObject.transform.position = new Vector3(
                                                                hits[i].point.x,
                                                                tmpBase.transform.position.y + (((BoxCollider)targetBuildable.buildingCollider).size.y / 2) + (((BoxCollider)targetBuildable.buildingCollider).center.y) + ((((BoxCollider)currentBuildingObject.buildingCollider).size.y / 2) - (((BoxCollider)currentBuildingObject.buildingCollider).center.y)),
                                                                hits[i].point.z);

                                currentBuildingObject.currentState = BUILDABLE_STATE.FREE;
                                return;
                            }
                            else
                                return;
                        }
                    }
                }

                // No Base under the aim: the ghost floats 2.6 ahead of the player, red.
                currentBuildingObject.transform.position = playerPos + (2.6f * playerForw);
                currentBuildingObject.currentState = BUILDABLE_STATE.OCCUPED;
           }
        }
        else
        {
            // Leaving the raft or game state destroys the ghost; later frames skip it until the
            // check above spawns it again.
            if (currentBuildingObject != null)
                GameObject.Destroy(currentBuildingObject.gameObject);       
        }
    }
}
