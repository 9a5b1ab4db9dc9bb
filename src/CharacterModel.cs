/*
 * Model whose default data maps the name of each object in characters to a CharacterVO holding
 * that object, and hides every one of those objects.
 */
using UnityEngine;

public class CharacterModel : Model {
    public const string NAME = "CharacterModel";

    public GameObject[] characters;

    public override void setDefaultData()
    {
        data = new CharacterModelData();
        // Dictionary.Add throws on a repeated key, so each character object needs a distinct name.
        for(int i = 0; i < characters.Length; i++)
        {
            (data as CharacterModelData).characters.Add(characters[i].name, new CharacterVO(characters[i].name, characters[i].gameObject));
            characters[i].gameObject.SetActive(false);
        }
    }

    public override bool LoadFromDataBase(string data)
    {
        // The text is not read, and the call always reports failure.
        return false;
    }

}
