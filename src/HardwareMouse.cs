/*
 * Static mouse helpers whose coroutines each yield null once and then end, so a caller waiting on
 * any of them resumes after one frame. GetPosition always returns Vector2.zero.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class HardwareMouse : MonoBehaviour
{
    public static IEnumerator SetLocalPositionToOrigin()
    {
        yield return null;
    }

    public static IEnumerator LeftMouseClick()
    {
        yield return null;
    }

    public static IEnumerator LeftMouseClick(string clickObjName)
    {
        yield return null;
    }

    public static IEnumerator LeftMouseClick(GameObject clickObj)
    {
        yield return null;
    }

    public static IEnumerator LeftMouseClickAndDrag(string clickObjName)
    {
        yield return null;
    }

    public static Vector2 GetPosition()
    {
        return Vector2.zero;
    }

    public static IEnumerator LeftMouseClickUI(string clickObjName)
    {
        yield return null;
    }

}
