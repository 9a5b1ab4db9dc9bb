/*
 * Value object pairing a character's name with the scene object kept for it.
 */
using UnityEngine;

public class CharacterVO : ModelVO {

    public string name;
    public GameObject prefab;

    public CharacterVO(string n, GameObject p)
    {
        name = n;
        prefab = p;
    }
}
