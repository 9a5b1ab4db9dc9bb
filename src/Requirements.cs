using System;

/// <summary>
/// One ingredient of a recipe: the item's name and how many of it are needed.
/// </summary>
[Serializable]
public class Requirements
{
    public string name;
    public int amount;
}
