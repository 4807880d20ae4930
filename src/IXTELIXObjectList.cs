/*
 * Holds a serialized list of GameObjects that can be edited in the Inspector and is empty by
 * default.
 */
using System.Collections.Generic;
using UnityEngine;

public class IXTELIXObjectList : MonoBehaviour
{
   public List<GameObject> items = new List<GameObject>();
}
