/*
 * Exposes two public Button fields and has no behaviour of its own.
 */
using UnityEngine;
using TMPro;
using NovaSamples.UIControls;

public class IncrementContainer : MonoBehaviour
{
    public Button addButton;
    public Button subtractButton;

}
