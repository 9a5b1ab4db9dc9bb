/*
 * Tracks whether a ghost part overlaps a built part, feeding Buildable's refusal of FREE. A
 * collider counts only if it has a Base whose baseObject has a Buildable, is not already listed,
 * is not tagged Water or GhostBuild, and its Buildable's uniqueID is not "id"; isColliding stays
 * true until the list empties on exit or through the FixedUpdate cleanup.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class BuildingColliderDetector : MonoBehaviour
{
    public bool isColliding;

    /// <summary>
    /// Each collider is listed once, so several overlaps keep isColliding true until the last one
    /// leaves.
    /// </summary>
    List<Collider> collidingObjects = new List<Collider>();

    public void OnTriggerEnter(Collider coll)
    {
        Base tmpbase = coll.gameObject.GetComponent<Base>();       

        if (tmpbase != null && tmpbase.baseObject.GetComponent<Buildable>() != null && !collidingObjects.Contains(coll) && coll.gameObject.tag != "Water" && coll.gameObject.tag != "GhostBuild" && (tmpbase.baseObject.GetComponent<Buildable>().uniqueID != "id"))
        {
            collidingObjects.Add(coll);
            isColliding = true;
        }
    }

    public void OnTriggerStay(Collider coll)
    {
        
    }

    public void OnTriggerExit(Collider coll)
    {
        if (collidingObjects.Contains(coll))
            collidingObjects.Remove(coll);

        if (collidingObjects.Count == 0)
            isColliding = false;
    }

    void FixedUpdate()
    {
        // A part destroyed while it overlaps sends no exit, so it is dropped here.
        if (collidingObjects.RemoveAll(c => c == null) > 0 && collidingObjects.Count == 0)
            isColliding = false;
    }

    public void Disable()
    {
        this.gameObject.SetActive(false);
    }

    
}
