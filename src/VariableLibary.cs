/*
 * Groups constant character display-name strings under a nested struct.
 */
using UnityEngine;

public class VariableLibary {

    public struct CHARACTER_NAMES
    {
        public const string SKELETON = "Spooky Skeleton";
        public const string NINJA = "Ninja";
    };

}
