using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Data holder mapping a character name to its CharacterVO, filled by CharacterModel.
/// </summary>
public class CharacterModelData : ModelData {

    public Dictionary<string, CharacterVO> characters = new Dictionary<string, CharacterVO>();
}
