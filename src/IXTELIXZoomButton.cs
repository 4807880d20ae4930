/*
 * Holds a zoomValue set in the inspector; both of its methods have empty bodies.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class IXTELIXZoomButton : MonoBehaviour
{
    public float zoomValue;

    void Start()
    {
    }

    void OnButtonDown()
    {
       
    }
}
