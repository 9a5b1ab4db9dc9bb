/*
 * Removes built parts: while held, Update casts from the camera each frame, tints the Buildable
 * under the aim green, found on the hit collider or its parent, and restores the previous part's
 * colour when the aim moves. OnAction destroys the highlighted part and drops it from the save
 * list, so aiming away first makes the action remove nothing.
 */
using UnityEngine;

public class Crowbar : ActionItem
{
    Buildable selectedObject;

    void Update()
    {
        if(itemState == ITEM_STATE.HAND)
        {
            RaycastHit hit;
            Ray ray = new Ray();
            ray.origin = CameraController.instance.transform.position;
            ray.direction = CameraController.instance.transform.forward;

            if (Physics.Raycast(ray, out hit))
            {
                Buildable tmpBuildable = hit.collider.GetComponent<Buildable>();

                // Parts whose collider sits on a child object are found through the parent.
                if(tmpBuildable == null && hit.collider.transform.parent != null)
                   tmpBuildable = hit.collider.transform.parent.GetComponent<Buildable>();
                

                // Switching targets restores the old part's startColor before the new one turns
                // green.
                if (tmpBuildable != selectedObject && selectedObject != null && tmpBuildable != null)
                {
                   selectedObject.buildingMesh.material.color = selectedObject.startColor;
                   selectedObject = tmpBuildable;
                   selectedObject.buildingMesh.material.color = Color.green;
                }
                else if(tmpBuildable != null)
                {
                  selectedObject = tmpBuildable;                 
                  selectedObject.buildingMesh.material.color = Color.green;
                }
                // Aimed at nothing buildable, or at nothing at all below: the highlight goes, so the
                // action removes nothing.
                else
                    OnDeActive();
            }
            else
                OnDeActive();
        }        
    }

    public override void OnActive()
    {
        
    }

    public override void OnAction()
    {
        PlayerBehaviour.instance.character_state = CHARACTER_STATE.ANIM_ACTION;

        // With no part highlighted, the action only plays the animation state.
        if (selectedObject != null)
            selectedObject.RemoveObject();
    }

    public override void OnHold()
    {
        
    }

    public override void OnDeActive()
    {
        
        if(selectedObject != null)
        {
            selectedObject.buildingMesh.material.color = selectedObject.startColor;
            selectedObject = null;
        }
    }
}
