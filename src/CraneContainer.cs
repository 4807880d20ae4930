/*
 * Each enable or disable of this bar asks the scene's CranesContainer, looked up once and cached,
 * to recompute bar heights and the layout's top.
 */
using UnityEngine;

public class CraneContainer : MonoBehaviour
{
    private CranesContainer cranesContainer;

    private CranesContainer CranesContainer
    {
        get
        {
            if (cranesContainer == null)
            {
                cranesContainer = FindObjectOfType<CranesContainer>();
            }

            return cranesContainer;
        }
    }

    private void OnEnable()
    {
        CranesContainer.UpdateContainer();
    }

    private void OnDisable()
    {
        CranesContainer.UpdateContainer();
    }


}
