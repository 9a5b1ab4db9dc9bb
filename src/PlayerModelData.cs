/// <summary>
/// Player data holding one LocalUserVO. The user value objects share name and level, with money
/// added for the local user and inGameMoney for a networked one.
/// </summary>
public class PlayerModelData : ModelData
{
    public LocalUserVO localUser = new LocalUserVO();
}

public class LocalUserVO : UserVO
{
    public int money;
}

public class NetworkUserVO : UserVO
{
    public float inGameMoney;
}

public class UserVO : ModelVO
{
    public string name;
    public int level;
}
