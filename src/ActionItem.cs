using UnityEngine;

/// <summary>
/// Base of every usable item. groundCollider and handCollider are swapped by the items that float,
/// and itemMeshRenderer shows the item's material.
/// </summary>
public class ActionItem : Item
{
    public Collider groundCollider;
    public Collider handCollider;
    public MeshRenderer itemMeshRenderer;
}
