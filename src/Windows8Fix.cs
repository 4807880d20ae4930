/*
 * Component whose Update is empty, so attaching it has no per-frame effect.
 */
using UnityEngine;
using UnityEngine.UI;
using Battlehub.RTEditor;
using UnityEngine.EventSystems;

public class Windows8Fix : MonoBehaviour
{
    void Update()
    {
    }
}
