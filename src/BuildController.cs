/*
 * Keeps the scene-wide build selection: Start collects every item from ItemHolder that carries a
 * Buildable, keyed by itemName, and selects the one named Raft. SelectItem and the rotate methods
 * then change the current part and its yaw in 90-degree steps for the building code to read.
 */
using System.Collections.Generic;
using UnityEngine;

public class BuildController : MonoBehaviour
{
    public static BuildController instance;
    public Buildable currentSelected;
    public int currentRotation;
    public Dictionary<string, Buildable> buildableObjects = new Dictionary<string, Buildable>();

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        Item[] items = ItemHolder.instance.GetAllItems();

        foreach (Item item in items)
        {
            Buildable buildable = item.GetComponent<Buildable>();

            if (buildable != null)
                buildableObjects.Add(buildable.itemName, buildable);
        }

        // The lookup throws if no Buildable item is named Raft.
        currentSelected = buildableObjects["Raft"];
    }

    public void SelectItem(string name)
    {
        if (buildableObjects.ContainsKey(name))
        {
            currentSelected = buildableObjects[name];
            // A new selection always starts unrotated.
            currentRotation = 0;
        }
    }

    public void RotateRight()
    {
        // Turning right runs 0, 90, 180, 270, 360 and then wraps to 90; 0 and 360 give the same
        // yaw.
        if (currentRotation == 360)
            currentRotation = 90;
        else
            currentRotation += 90;
    }

    public void RotateLeft()
    {
        // Turning left wraps 0 to 270; from 360 it also lands on 270.
        if (currentRotation == 0)
            currentRotation = 270;
        else         
            currentRotation -= 90;
    }   
}
