/*
 * Calls BHPropertyUtil.UpdateLabels every time this component's object is enabled.
 */
using UnityEngine;

public class UpdateLabelsOnEnable : MonoBehaviour
{
    private void OnEnable()
    {
        BHPropertyUtil.UpdateLabels();
    }
}
