/// <summary>
/// Base of Behaviour. It derives from Serializable so that a character can save itself.
/// </summary>
public class PoolObject : Serializable
{
}
