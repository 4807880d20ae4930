/*
 * Passes the assigned obj to Utilities.DestroyObject when Destroy is invoked.
 */
using UnityEngine;

public class IXTELIXDestroyObject : MonoBehaviour
{
    public GameObject obj;

    private void Destroy()
    {
        Utilities.DestroyObject(obj);
    }
}
