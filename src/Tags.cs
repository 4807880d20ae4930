/*
 * Holds shared tag string constants, so callers compare against a single spelling.
 */
using UnityEngine;

public class Tags 
{
    public const string REMOVE_FROM_BOUNDS = "Remove From Bounds";
}
