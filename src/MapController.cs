/*
 * Scene singleton for the play area. mapObject is the parent of everything placed on the map, so
 * ClearMap empties the map by destroying its children. It also builds the starting raft, puts
 * characters at the default spawn point and starts the water item spawner.
 */
using UnityEngine;

public class MapController : MonoBehaviour
{
    public static MapController instance;
    public Transform defaultSpawnPoint;
    public Vector3 playerSpawnPosition;
    public GameObject mapObject;
    public float waterHeight;

    void Awake()
    {
        instance = this;
    }

    public void ClearMap()
    {
        // Destroy takes effect at the end of the frame, so childCount stays the same during the
        // loop and every child is reached.
        for (int i = 0; i < mapObject.transform.childCount; i++)
            Destroy(mapObject.transform.GetChild(i).gameObject);
    }

    public void SpawnStartRaft()
    {
        // i and j each run over -1 and 0, giving a 2x2 grid. With a collider 2 wide, the pieces
        // sit at x offsets -2 and 0 from the spawn point, lifted by waterHeight.
        for(int i = -1; i < 1; i++)
        {
            for(int j = -1; j < 1; j++)
            {
                Buildable newRaft = ItemHolder.instance.GetNewItem("Raft") as Buildable;
                newRaft.SetThisAsASolidObject();
                // The raft's buildingCollider must be a BoxCollider; its size sets the spacing
                // between pieces.
                Vector3 size = ((BoxCollider)newRaft.buildingCollider).size;
                newRaft.gameObject.transform.position = defaultSpawnPoint.position + new Vector3(i * size.x, waterHeight, j * size.z);
                newRaft.transform.parent = mapObject.transform;
            }
        }
    }

    public void AddObjectOnMap(Transform obj)
    {
        obj.SetParent(mapObject.transform);
    }

    public void SpawnCharacter(CharacterBehaviour character)
    {
        character.transform.position = defaultSpawnPoint.position;
    }

    public void StartSpawningItems()
    {
        WaterItemSpawner.instance.StartSpawning();
    }

}
