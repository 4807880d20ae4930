/*
 * Holds a view name string on a GameObject as plain serialized data.
 */
using UnityEngine;

public class ViewPosition : MonoBehaviour
{
    public string associatedViewName;
}
