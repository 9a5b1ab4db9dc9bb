/*
 * Keeps a list of named save slots in a "saves" JSON index, and writes or reads the registered
 * objects of the current slot to a JSON file named after that slot. Objects register through
 * AddSerializableObject, which gives those without a static id a random key. Save writes static-id
 * objects under their own keys and the rest under running indices with a Count. On Start the index
 * is read, and GameController is told either to load the current slot or to start a new game. The
 * string "empty" marks that no slot is selected, and the current slot name is mirrored in
 * PlayerPrefs under CurrentSave.
 */
using UnityEngine;
using System.Collections.Generic;
using SimpleJSON;

/// <summary>
/// Serializable manager.
/// Warning! The manager wont save children of the prefab
/// Warning! Prefabs should contain only the serielizable object with few childs
/// Warning!  One prefab == One Serializable object!
/// </summary>
public class SaveGameManager : MonoBehaviour
{
    public static SaveGameManager instance;

    const string glyphs = "abcdefghijklmnopqrstuvwxyz0123456789";
    /// <summary>
    /// Number of registered objects holding generated ids; it is written as Count and used on load
    /// as the number of indexed entries to restore.
    /// </summary>
    int count = 0;

    int savesCount = 0;
    public string currentSaveName = "empty";
    public List<string> availableSaves = new List<string>();

    /// <summary>
    /// Registered objects keyed by uniqueID; a second object with a key already present is not
    /// added.
    /// </summary>
    private Dictionary<string, Serializable> serializableObjects = new Dictionary<string, Serializable>();
    void Awake()
    {
        SaveGameManager.instance = this;
    }
    void Start()
    {
        LoadSaveManager();
       
        if (currentSaveName != "empty")
        {
            GameController.instance.LoadGame();           
        }
        else
        {
            GameController.instance.StartNewGame();
        }
    }
  
    /// <summary>
    /// The index holds count plus one name for each key from 0 to count-1. A missing count, or a
    /// count of 0 or less, means no slot is current.
    /// </summary>
    void LoadSaveManager()
    {
        string jsonString = Saver.load("saves", "json");
        JSONNode tmpNode = JSON.Parse(jsonString);

        if (tmpNode["count"] == null || tmpNode["count"].AsInt <= 0)
        {
            PlayerPrefs.SetString("CurrentSave", "empty");
            currentSaveName = "empty";
        }
        else
        {
            savesCount = tmpNode["count"].AsInt;
            for (int i = 0; i < savesCount; i++)
            {
                availableSaves.Add(tmpNode[i.ToString()]);
            }
            // Takes the slot name from PlayerPrefs as it is, without checking it against
            // availableSaves.
            currentSaveName = PlayerPrefs.GetString("CurrentSave");

        }
    }
    /// <summary>
    /// Rewrites the whole index with the new name at key 0 and the earlier names shifted up. With
    /// saves [a, b], adding c writes 0=c, 1=a, 2=b and count=3. Returns false for a name already
    /// present. It also clears the registry and the generated-id count, so the new slot starts
    /// empty.
    /// </summary>
    public bool CreateNewSave(string name)
    {
        if (!availableSaves.Contains(name))
        {
            serializableObjects.Clear();
            availableSaves.Add(name);
            JSONClass jsonManagerClass = new JSONClass();
            this.savesCount++;
            this.count = 0;
            jsonManagerClass[count.ToString()] = name;
            for (int i = 1; i < availableSaves.Count; i++)
            {
                jsonManagerClass[i.ToString()] = (availableSaves[i - 1]);
            }
            jsonManagerClass["count"] = (this.savesCount.ToString());
            Saver.save(jsonManagerClass.ToString(), "saves", "json");
            this.currentSaveName = name;
            PlayerPrefs.SetString("CurrentSave", name);
            return true;
        }
        return false;
    }
    /// <summary>
    /// Rebuilds the index from the remaining names in list order, so the keys stay 0 to count-1
    /// with no gaps.
    /// </summary>
    public void DeleteSave(string name)
    { 

        if (availableSaves.Contains(name))
        {
            availableSaves.Remove(name);
            JSONClass jsonManagerClass = new JSONClass();
            this.savesCount--;

            jsonManagerClass["count"] = (this.savesCount.ToString());
            for (int i = 0; i < this.savesCount; i++)
            {
                jsonManagerClass[i.ToString()] = (this.availableSaves[i]);
            }
            Saver.DeleteFile(name);
            Saver.save(jsonManagerClass.ToString(), "saves", "json");
            // Another slot's deletion leaves the current save as it is.
            if (name == currentSaveName)
            {
                this.currentSaveName = "empty";
                PlayerPrefs.SetString("CurrentSave", "empty");
            }
        }

    }
    /// <summary>
    /// Does the same as DeleteSave(name) for the current slot, but clears the registry first.
    /// </summary>
    public void DeleteSave()
    {

        if (availableSaves.Contains(currentSaveName))
        {
            availableSaves.Remove(currentSaveName);
            UnloadSave();
            JSONClass jsonManagerClass = new JSONClass();
            this.savesCount--;
            jsonManagerClass["count"] = (this.savesCount.ToString());
            for (int i = 0; i < this.savesCount; i++)
            {
                jsonManagerClass[i.ToString()] = (this.availableSaves[i]);
            }
            Saver.DeleteFile(currentSaveName);
            Saver.save(jsonManagerClass.ToString(), "saves", "json");
            this.currentSaveName = "empty";
            PlayerPrefs.SetString("CurrentSave", "empty");

        }

    }
    public void UnloadSave()
    {
       
        serializableObjects.Clear();
    }
    /// <summary>
    /// Records the slot in PlayerPrefs before reading it, so the next launch resumes the same slot.
    /// </summary>
    public void LoadSave()
    {
        PlayerPrefs.SetString("CurrentSave", currentSaveName);
        DeserializeObjects();
    }
    /// <summary>
    /// Add serialize object to seializableObjects dictionary
    /// </summary>
    public void AddSerializableObject(Serializable k)
    {
        // Only objects still carrying the placeholder id "id" get a generated one, and each one
        // increments count. With size 4 the first draw is 2 or 3 glyphs long.
        if (k.hasStaticID == false && k.uniqueID == "id" && k.shouldSerialize == true)
        {
            int size = 4;

            count++;
            k.uniqueID = RandomUniqueID(size);
            // Each clash, or a draw of the placeholder "id" itself, makes the next id one glyph
            // longer, so repeated draws widen the id space.
            while (serializableObjects.ContainsKey(k.uniqueID) || k.uniqueID == "id")
            {
                size++;
                k.uniqueID = RandomUniqueID(size);
            }

        }

        // Objects with shouldSerialize set to false are never registered, and an object whose key
        // is already taken is skipped.
        if (!serializableObjects.ContainsKey(k.uniqueID) && k.shouldSerialize == true)
        {
            serializableObjects.Add(k.uniqueID, k);
            
        }
        
    }
    /// <summary>
    /// Removal saves at once, so the file stops listing the object.
    /// </summary>
    public void RemoveSerializableObject(Serializable k)
    {
        if (serializableObjects.ContainsKey(k.uniqueID))
        {

            serializableObjects.Remove(k.uniqueID);
            // count tallies generated ids only, so a static-id object leaves it as it is.
            if (!k.hasStaticID)
                count--;
            Save();
        }
    }

    /// <summary>
    /// Main saving function
    /// Serializes objects to JSON and saves them to the device
    /// </summary>
    public void Save()
    {
        SerializeObjects();
    }
    /// <summary>
    /// Generated-id objects get indices 0, 1, 2 and so on in dictionary enumeration order, and on
    /// load they are recreated by those indices rather than by their ids.
    /// </summary>
    private void SerializeObjects()
    {
		JSONClass jsonClass = new JSONClass();

        // Count comes from the running tally, not from how many indexed objects the loop below
        // writes.
        jsonClass["Count"] = count.ToString();
        int index = 0;
        foreach (KeyValuePair<string,Serializable> k in serializableObjects )
        {
            if (k.Value.shouldSerialize == true)
            {
                 if (k.Value.hasStaticID == true)
                {
                     k.Value.Serialize(jsonClass);
                }
                else
                {
                   k.Value.Serialize(jsonClass, index);
                    index++;
                }
            }
        }

        // The file is named after the current slot, so Save while currentSaveName is "empty"
        // writes a file with that name.
        Saver.save(jsonClass.ToString(), currentSaveName, "json");
    }
    /// <summary>
    /// Load save, create prefabs and deserialize
    /// </summary>
    public void DeserializeObjects()
    {
        // Static-id objects must already be registered to read their keys, while indexed objects
        // are created afresh from each "<i>ItemName" entry.
        string jsonString = Saver.load(currentSaveName, "json");
        JSONNode tmpNode = JSON.Parse(jsonString);

        count = tmpNode["Count"].AsInt;

        foreach (KeyValuePair<string, Serializable> k in serializableObjects)
        {
            if (k.Value.shouldSerialize == true)
            {
                if (k.Value.hasStaticID == true)
                {
                    k.Value.Deserialize(tmpNode);
                }
            }
        }

        for (int i = 0; i < count; i++)
        {
            // For example, with Count 3 it reads 0ItemName, 1ItemName and 2ItemName, and skips any
            // that equal Inventory.EMPTY_SLOT.
            if (tmpNode[i.ToString() + "ItemName"].Value != Inventory.EMPTY_SLOT)
            {
                // The new object is placed on the map before its fields are read from the JSON.
                Serializable item = ItemHolder.instance.GetNewItem(tmpNode[i.ToString() + "ItemName"]);
                MapController.instance.AddObjectOnMap(item.transform);
                item.Deserialize(tmpNode, i);
            }

        }
    }
	/// <summary>
    /// Generating random unique id
    /// </summary>
    /// <returns>The unique ID.</returns>
    private string RandomUniqueID(int Size)
    {
        // The length is Random.Range(Size / 2, Size) with the max excluded, so Size 4 gives 2 or 3
        // glyphs and Size 5 gives 2 to 4, drawn from 36 letters and digits.
        string ID = string.Empty;
        int tmpSize = Random.Range(Size / 2, Size);
        for (int i = 0; i < tmpSize; i++)
            ID += glyphs[Random.Range(0, glyphs.Length)];
        return ID;
    }


}
