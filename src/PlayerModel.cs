/*
 * Player model whose default data is a fresh PlayerModelData, filled from JSON by
 * LoadFromDataBase.
 */
using SimpleJSON;
public class PlayerModel : Model
{
    public const string NAME = "PlayerModel";


    public override void setDefaultData()
    {
        data = new PlayerModelData();
    }

    public override bool LoadFromDataBase(string data)
    {
        JSONNode d = JSONNode.Parse(data);
        PlayerModelData pmd = GetData() as PlayerModelData;
        // Input that fails to parse or equals {} changes nothing and returns false; otherwise
        // name, money and level are copied into the local user.
        if (d != null && d != "{}")
        {
            pmd.localUser.name = d["name"];
            pmd.localUser.money = d["money"].AsInt;
            pmd.localUser.level = d["level"].AsInt;
            return true;
        }
        else
        {
            return false;
        }
    }

}
