/*
 * Controller that gives read access to the local user's name, level and money in PlayerModel's
 * data, and passes text to the model for loading.
 */
using UnityEngine;

public class PlayerController : Controller
{
    public const string NAME = "PlayerController";
    public static PlayerController instance;

    private PlayerModel playerModel;
    private PlayerModelData playerModelData;


    public override void init()
    {
        instance = this;
        // The model and its data are looked up only on the first init, and the other methods
        // depend on them, so init must run first.
        if(playerModel == null)
        {
            playerModel = MVCEngine.modelManager.getModel(PlayerModel.NAME) as PlayerModel;
            Debug.Log(playerModel.GetData().ToString());
            Debug.Log("init");
            playerModelData = playerModel.GetData() as PlayerModelData;
        }
    }

    /// <summary>
    /// Returns the model's result, which is false when the text does not parse or is an empty
    /// object.
    /// </summary>
    public bool SetPlayerData(string data)
    {
        return playerModel.LoadFromDataBase(data);
    }

    public string GetPlayerName()
    {
        return playerModelData.localUser.name;
    }

    public int GetPlayerLevel()
    {
        return playerModelData.localUser.level;
    }

    public int GetPlayerMoney()
    {
        return playerModelData.localUser.money;
    }
}
