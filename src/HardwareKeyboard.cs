/*
 * Enter is a coroutine that yields null once and then ends.
 */
using System.Collections;
using UnityEngine;

public class HardwareKeyboard : MonoBehaviour
{
    public static IEnumerator Enter()
    {
        yield return null;
    }
}
