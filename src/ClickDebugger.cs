/*
 * Finds the game object under the mouse cursor and prefers UI controls over scene geometry.
 * GetClickedObject first asks the current EventSystem for its raycast hits and takes the first one
 * that carries a Button, TMP_InputField or legacy Dropdown. Only when no such hit exists does it
 * cast a physics ray from the main camera and take the nearest collider within 100 units. It
 * returns null when both searches come up empty.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using TMPro;

public class ClickDebugger : MonoBehaviour
{
    private GameObject GetClickedObject()
    {
        var eventSystemResults = GetEventSystemRaycastResults();
        if (eventSystemResults != null)
        {
            return eventSystemResults;
        }

        //Physics raycasts don't have the same z sorting as event system raycasts
        //so we'll just grab the one furthest towards the camera
        RaycastHit[] hits;
        hits = Physics.RaycastAll(Camera.main.ScreenPointToRay(Input.mousePosition), 100.0f);
        GameObject firstObject = null;
        float firstDistance = 0f;

        // The first hit seeds the running minimum and every later hit replaces it only if it is
        // closer; for example, hits at distances 12 and 4 give the object at 4, whatever order
        // they arrive in.
        foreach (RaycastHit hit in hits)
        {
            if(firstObject == null)
            {
                firstObject = hit.transform.gameObject;
                firstDistance = hit.distance;
            }
            else if(hit.distance < firstDistance)
            {
                firstObject = hit.transform.gameObject;
                firstDistance = hit.distance;
            }
        }

        if (firstObject != null)
        {
            return firstObject;
        }

        return null;
    }

    private GameObject GetEventSystemRaycastResults()
    {
        PointerEventData eventData = new PointerEventData(EventSystem.current);
        eventData.position = Input.mousePosition;
        List<RaycastResult> raysastResults = new List<RaycastResult>();
        EventSystem.current.RaycastAll(eventData, raysastResults);

        var result = FindValidResults(raysastResults);
        if(result != null)
        {
            return result;
        }

        return null;
    }

    private GameObject FindValidResults(List<RaycastResult> results) 
    {
        // Results are walked in the order EventSystem.RaycastAll sorted them, so the first
        // matching control wins. Only the hit object itself is checked for a component, not its
        // parents.
        foreach(var result in results)
        {
            if(result.gameObject.GetComponent<Button>() != null)
            {
                return result.gameObject;
            }
            if (result.gameObject.GetComponent<TMP_InputField>() != null)
            {
                return result.gameObject;
            }
            if (result.gameObject.GetComponent<Dropdown>() != null)
            {
                return result.gameObject;
            }
        }
        return null;
    }
}
