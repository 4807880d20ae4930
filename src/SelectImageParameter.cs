/*
 * Serializable parameter naming an image by its string ID for selection.
 */
using UnityEngine;

[System.Serializable]
public class SelectImageParameter : AbstractParameter
{
    public string ID;
}
