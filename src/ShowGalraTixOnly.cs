/*
 * Empty component whose OnEnable hook runs no code.
 */
using UnityEngine;

public class ShowGalraTixOnly : MonoBehaviour
{
    private void OnEnable()
    {
    }
}
