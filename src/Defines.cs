/*
 * Looks up Unity layer indices by name once, when Defines.Layer is first used; unknown names give
 * -1.
 */
using UnityEngine;

public static class Defines  
{
    // Unity Layer
    public static class Layer
    {
        public static readonly int Default = LayerMask.NameToLayer("Default");
        public static readonly int UI = LayerMask.NameToLayer("UI");
    }
}
