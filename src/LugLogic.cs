/*
 * Holds a lug's parts and lets its root transform be detached to the scene root or put back under
 * ParentSpreader, which must be set first.
 */
using UnityEngine;

public class LugLogic : MonoBehaviour
{
    /// <summary>
    /// Data serialized under either listed former name still loads into this field.
    /// </summary>
    [SerializeField, HideInInspector, UnityEngine.Serialization.FormerlySerializedAs("m_dadTransform"), UnityEngine.Serialization.FormerlySerializedAs("Dad")]
    private Transform mLugDaddyTransform;
    public Transform MyLiftingLugHole;
    public Transform MyLiftingLugShank;
    public Transform MySnapSphere;

    public GameObject ParentSpreader { get; set; }

    public Transform LugDaddy
    {
        get { return mLugDaddyTransform; }
        set { mLugDaddyTransform = value; }
    }

    public void RestoreParent()
    {
        LugDaddy.SetParent(ParentSpreader.transform);
    }

    public void Unparent()
    {
        LugDaddy.SetParent(null);
    }
}
