using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Tracks overlaps with other real placed parts so a preview cannot turn FREE inside them.
/// </summary>
public class BuildingColliderDetector : MonoBehaviour
{
    public bool isColliding;

    List<Collider> isCollidingObject = new List<Collider>();

    public void OnTriggerEnter(Collider coll)
    {
        Base tmpbase = coll.gameObject.GetComponent<Base>();       

        // Water, ghost previews and parts whose uniqueID is "id" are ignored; each collider is
        // listed once.
        if (tmpbase != null && tmpbase.baseObject.GetComponent<Buildable>() != null && !isCollidingObject.Contains(coll) && coll.gameObject.tag != "Water" && coll.gameObject.tag != "GhostBuild" && (tmpbase.baseObject.GetComponent<Buildable>().uniqueID != "id"))
        {
            isCollidingObject.Add(coll);
            isColliding = true;
        }
    }

    public void OnTriggerStay(Collider coll)
    {
        
    }

    public void OnTriggerExit(Collider coll)
    {
        if (isCollidingObject.Contains(coll))
            isCollidingObject.Remove(coll);

        // Clears the flag only after all overlaps have left.
        if (isCollidingObject.Count == 0)
            isColliding = false;
    }

    void FixedUpdate()
    {
        // A part destroyed while it overlaps sends no exit, so it is dropped here.
        if (isCollidingObject.RemoveAll(c => c == null) > 0 && isCollidingObject.Count == 0)
            isColliding = false;
    }

    public void Disable()
    {
        this.gameObject.SetActive(false);
    }

    
}
