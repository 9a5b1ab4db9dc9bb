/*
 * A placeable building part with three states: OCCUPED (red ghost), FREE (green ghost on an
 * allowed spot) and PLACED (fixed in the world). The currentState setter is the only gate: a ghost
 * switches between OCCUPED and FREE, FREE is refused while its BuildingColliderDetector reports an
 * overlap, and PLACED is taken only from FREE, after which no state change takes effect. Placing
 * restores the first colour, registers the part with the map and the save manager and swaps the
 * building collider for the ground collider; Serialize and Deserialize store the part under keys
 * built from its index n.
 */
using SimpleJSON;
using UnityEngine;
using UnityEngine.AI;

public class Buildable : Item
{

    public MeshRenderer buildingMesh;

    /// <summary>
    /// Starts as OCCUPED, the enum's first value, until the setter changes it.
    /// </summary>
    protected BUILDABLE_STATE _currentState;

    public Collider buildingCollider;
    public NavMeshObstacle navObstacle;
    public bool isStartRaft;
    public bool canBuildOnTop;
    public bool canHaveItemOnTop;

    public bool shouldStick = true;
    public bool needBase;

    public Vector3 raycastOffset;
    /// <summary>
    /// Color.clear means not yet captured; the first state change stores the mesh colour so Place
    /// and the crowbar can restore it.
    /// </summary>
    public Color startColor = Color.clear;
    protected Vector3 startPos = Vector3.zero;

    public Collider groundCollider;
    public BuildingColliderDetector colliderDetector;

    public virtual BUILDABLE_STATE currentState
    {
        get
        {
            return _currentState;
        }

        set
        {
            if (startColor == Color.clear)
                startColor = buildingMesh.material.color;

            // A refused FREE leaves the previous state and colour untouched, so callers set
            // OCCUPED first when a refused spot must show red.
            if (value == BUILDABLE_STATE.FREE && _currentState != BUILDABLE_STATE.PLACED)
            {
                if (!colliderDetector.isColliding)
                {
                    buildingMesh.material.color = Color.green;
                    groundCollider.enabled = false;
                    buildingCollider.enabled = true;
                    _currentState = value;
                }
            }
            else if (value == BUILDABLE_STATE.OCCUPED && _currentState != BUILDABLE_STATE.PLACED)
            {
                buildingMesh.material.color = Color.red;
                groundCollider.enabled = false;
                buildingCollider.enabled = true;
                _currentState = value;
            }
            else if (value == BUILDABLE_STATE.PLACED && _currentState == BUILDABLE_STATE.FREE)
            {
                // PLACED from OCCUPED does nothing, so a part must pass through FREE first; Place
                // runs before OnBuild, so subclasses see the final colliders.
                Place();
                OnBuild();
                _currentState = value;
            }
        }
    }

    public override void Start()
    {
        base.Start();

        if (isStartRaft)
            currentState = BUILDABLE_STATE.PLACED;
        else
            currentState = BUILDABLE_STATE.OCCUPED;        
    }

    protected void Place()
    {
        // Layer 0 takes the part out of the Ignore Raycast layer the ghost was given, so later
        // raycasts hit it.
        gameObject.layer = 0;
        buildingMesh.material.color = startColor;

        MapController.instance.AddObjectOnMap(transform);

        shouldSerialize = true;
        SaveGameManager.instance.AddSerializableObject(this);

        // Freezing the body and enabling the NavMeshObstacle make the placed part a fixed
        // obstacle.
        body.constraints = RigidbodyConstraints.FreezeAll;
        navObstacle.enabled = true;
        buildingCollider.enabled = false;
        groundCollider.enabled = true;
    }

    public void SetThisAsASolidObject()
    {
        // FREE first, because PLACED is only taken from FREE; if the detector reports an overlap,
        // FREE is refused and the part is not placed.
        currentState = BUILDABLE_STATE.FREE;
        currentState = BUILDABLE_STATE.PLACED;
    }

    public void RemoveObject()
    {
        SaveGameManager.instance.RemoveSerializableObject(this);
        Destroy(this.gameObject);
    }

    public override void Deserialize(JSONNode node, int n)
    {
        // For n = 3 the keys read are "3", "3Position" and "3Rotation", matching what Serialize
        // writes.
        uniqueID = node[n.ToString()];
        transform.position = StringToVector3(node[n.ToString() + "Position"]);
        // Rotate applies the stored Euler angles on top of the current rotation rather than
        // replacing it.
        transform.Rotate(StringToVector3(node[n.ToString() + "Rotation"]));

        SetThisAsASolidObject();
    }

    public override void Serialize(JSONClass node, int n)
    {
        // Parts that Place has not marked write nothing.
        if (shouldSerialize)
        {
            node[n.ToString() + "ItemName"] = itemName;
            node[n.ToString()] = uniqueID;
            // "R" keeps each position component round-trippable; the rotation uses the default
            // format.
            node[n.ToString() + "Position"] = transform.position.ToString("R");
            node[n.ToString() + "Rotation"] = transform.rotation.eulerAngles.ToString();
        }
    }

    public virtual void OnBuild()
    {
       
    }
}

public enum BUILDABLE_STATE
{
    OCCUPED,
    FREE,
    PLACED
};
