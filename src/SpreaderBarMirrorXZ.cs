/*
 * Places this object as a mirror image of a target. The three mirror modes are kept exclusive by
 * their setters. SetMirrorTarget stores the target and copies its position with X, Z or both
 * negated, which reflects it across world planes through the origin. It also derives local Euler
 * angles with signs flipped according to the mode and the MirrorRot field.
 */
using UnityEngine;

using System.Collections.Generic;

public class SpreaderBarMirrorXZ : MonoBehaviour
{
    //Use these access functions to change bool values to avoid problems with the inspector
    [HideInInspector][SerializeField]
    bool m_mirrorX;
    [HideInInspector][SerializeField]
    bool m_mirrorZ;
    [HideInInspector][SerializeField]
    bool m_mirrorX_and_Z;
    [HideInInspector][SerializeField]
    bool m_king;
    /// <summary>
    /// Assigning any mode, even false, clears the other two, so at most one is true when set
    /// through these properties.
    /// </summary>
    public bool MirrorX
    {
        get { return m_mirrorX; }
      set {
      m_mirrorX = value;
      m_mirrorZ = false;
      m_mirrorX_and_Z = false;
    }
  }
    public bool MirrorZ
    {
        get { return m_mirrorZ; }
      set {
      m_mirrorZ = value;
      m_mirrorX = false;
      m_mirrorX_and_Z = false;
    }
  }
  public bool MirrorX_and_Z
    {
        get { return m_mirrorX_and_Z; }
      set {
      m_mirrorX_and_Z = value;
      m_mirrorX = false;
      m_mirrorZ = false;
    }
  }
  public bool  King
    {
        get { return m_king; }
       set {
      m_king = value;
    }
  }
    //Store the mirror target
    [HideInInspector][SerializeField]
    GameObject m_targetGO;

    public List<SpreaderBarMirrorXZ> Pawns = new List<SpreaderBarMirrorXZ>();
    public bool MirrorRot;
    public GameObject GetMirrorTarget() {
        return m_targetGO;
    }

   public void SetMirrorTarget(GameObject _tar, bool _mirrorRot = false) {
        //Store the target
        m_targetGO = _tar;

        //Working variables
        Vector3 p = gameObject.transform.position;
        Vector3 r = gameObject.transform.localEulerAngles;
        // Example: a target at (2, 1, 3) gives (-2, 1, 3) here. With no mode set, the object keeps
        // its own position and rotation and only the target is stored.
        if (MirrorX) {
            p.x = _tar.transform.position.x * -1.0f;
            p.y = _tar.transform.position.y;
            p.z = _tar.transform.position.z;
            if (MirrorRot)
            {
                r.x = _tar.transform.localEulerAngles.x *-1.0f;
                r.y = _tar.transform.localEulerAngles.y * -1.0f;
                r.z = _tar.transform.localEulerAngles.z;
            }
            else
            {
                r.x = _tar.transform.localEulerAngles.x;
                r.y = _tar.transform.localEulerAngles.y;
                r.z = _tar.transform.localEulerAngles.z * -1.0f;
            }      
                      
        }
        if (MirrorZ) {
            p.x = _tar.transform.position.x;
            p.y = _tar.transform.position.y;
            p.z = _tar.transform.position.z * -1.0f;
            if (MirrorRot)
            {
                r.x = _tar.transform.localEulerAngles.x;
                r.y = _tar.transform.localEulerAngles.y * -1.0f;
                // Evaluates as 360 plus the target's z angle, so 30 gives 390, the same rotation
                // as 30.
                r.z =  360 - _tar.transform.localEulerAngles.z * -1.0f;
            }
            else
            {
                r.x = _tar.transform.localEulerAngles.x * -1.0f;
                r.y = _tar.transform.localEulerAngles.y;
                r.z = _tar.transform.localEulerAngles.z;
            }
        }
        // If more than one mode is true, for example through serialized data, this later block
        // overrides the earlier ones.
        if (MirrorX_and_Z) {
            p.x = _tar.transform.position.x * -1.0f;
            p.y = _tar.transform.position.y;
            p.z = _tar.transform.position.z * -1.0f;
            r.x = _tar.transform.localEulerAngles.x * -1.0f;
            r.y = _tar.transform.localEulerAngles.y;
            r.z = _tar.transform.localEulerAngles.z * -1.0f;

        }
        //Assign new position
        gameObject.transform.position = p;
        // The position is written in world space, while the rotation is written relative to the
        // parent.
        gameObject.transform.localEulerAngles = r;
    }
}
