/*
 * Selects the object stored in ParentObj: if it is set and not already selected, every current
 * selection is cleared and it becomes the only selected object.
 */
using UnityEngine;

public class A1ABHSelectParent : MonoBehaviour
{
    #region PROPERTIES
    public GameObject ParentObj { get; set; }
    #endregion

    #region METHODS - EVENTS
    public void OnSelected()
    {
        if (ParentObj != null && !IXTELIXSingleton<A1ABHEventController>.Instance.IsSelected(ParentObj))
        {
            IXTELIXSingleton<A1ABHEventController>.Instance.UnSelectAll();
            IXTELIXSingleton<A1ABHEventController>.Instance.SelectObject(ParentObj);
        }
    }
    #endregion
}
