/*
 * Holds a description string on a GameObject, editable in the Inspector.
 */
using UnityEngine;

public class Description : MonoBehaviour
{
    public string description;
    
}
