/*
 * Asset holding a serialized map from names to colours, created from the Nova/UIColors menu and
 * serialized through Odin.
 */
using Sirenix.OdinInspector;
using System.Collections.Generic;
using UnityEngine;
[CreateAssetMenu(fileName = "UIColors", menuName = "Nova/UIColors")]
public class UIColors :SerializedScriptableObject 
{
    [SerializeField] Dictionary<string, Color> colors = new Dictionary<string, Color>();
}
