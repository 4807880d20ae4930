/*
 * Measures and draws how far an object sits from a hook: vertical drop, X offset and Z offset.
 * UpdateDistances finds the object's top face, turns the gaps into display units, places a marker
 * sphere and sets three line renderers with three points each. The visibility property and
 * OnTransformChanged both end in UpdateDistances, so the numbers and lines are recomputed after
 * each change. The marker spheres are separate objects and are destroyed with this component.
 */
using UnityEngine;
public class PositionRelativeToHook : MonoBehaviour
{
    [HideInInspector]
    [SerializeField]
    private Vector3 m_gridPosition;
    [HideInInspector]
    [SerializeField]
    private GameObject m_hookSnapTarget;
    [SerializeField]
    private float m_verticalDistanceToHook;
    [SerializeField]
    private float m_horizontalXOffsetFromHook;
    [SerializeField]
    private float m_horizontalZOffsetFromHook; 
    [HideInInspector]
    [SerializeField]
    private LineRenderer m_vertOffsetLR;
    [HideInInspector]
    [SerializeField]
    private LineRenderer m_xOffsetLR;
    [HideInInspector]
    [SerializeField]
    private LineRenderer m_zOffsetLR;
    [HideInInspector]
    [SerializeField]
    private bool m_bShowOffsetFromHook = true;
    /// <summary>
    /// The line renderers are null-checked, but all three spheres must be assigned and carry a
    /// MeshRenderer, or the setter throws.
    /// </summary>
    [SerializeField]
    public bool MBShowOffsetFromHook
    {
        get
        {
            return m_bShowOffsetFromHook;
        }
        set
        {
            m_bShowOffsetFromHook = value;

            if (null != m_vertOffsetLR)
            {
                m_vertOffsetLR.enabled = m_bShowOffsetFromHook;
            }
            if (null != m_xOffsetLR)
            {
                m_xOffsetLR.enabled = m_bShowOffsetFromHook;
            }
            if (null != m_zOffsetLR)
            {
                m_zOffsetLR.enabled = m_bShowOffsetFromHook;
            }
            ySphere.GetComponent<MeshRenderer>().enabled = m_bShowOffsetFromHook;
            xSphere.GetComponent<MeshRenderer>().enabled = m_bShowOffsetFromHook;
            zSphere.GetComponent<MeshRenderer>().enabled = m_bShowOffsetFromHook;
            UpdateDistances();
        }
    }
    [HideInInspector]
    [SerializeField]
    private GameObject ySphere;
    [HideInInspector]
    [SerializeField]
    private GameObject xSphere;
    [HideInInspector]
    [SerializeField]
    private GameObject zSphere;

    public GameObject HookSnapTarget 
    {
        get 
        {
            return m_hookSnapTarget;
        }
        set 
        {
            m_hookSnapTarget = value;
        }
    }
    public Vector3 GridPosition { 
        get 
        {
            return m_gridPosition;
        }
        set 
        {
            m_gridPosition = value;
        }
    }
    /// <summary>
    /// Setting these moves nothing, and the next UpdateDistances overwrites them.
    /// </summary>
    public float VerticalDistanceToHook {
        get 
        {
            return m_verticalDistanceToHook;
        }
        set {
            m_verticalDistanceToHook = value;
        }
    }
    public float HorizontalXOffsetFromHook {
        get {
            return m_horizontalXOffsetFromHook;
        }
        set 
        {
            m_horizontalXOffsetFromHook = value;
        }
    }
    public float HorizontalZOffsetFromHook {
        get {
            return m_horizontalZOffsetFromHook;
        }
        set {
            m_horizontalZOffsetFromHook = value;
        }
    }

    void Start()
    {
    }

    

    void OnDestroy()
    {
        // Code that runs before object is destroyed
        Debug.Log("Removed From: " + name);
        // The spheres are not destroyed with this object, so they are removed here.
        Destroy(xSphere);
        Destroy(ySphere);
        Destroy(zSphere);
    }

    public void UpdateDistances()
    {
        // With no hook, nothing is updated and the distances keep their last values.
        if (null == m_hookSnapTarget)
        {
            return;
        }
        
        Vector3 hookPosition = m_hookSnapTarget.transform.position;
        Vector3 myPosition = transform.position;

        var targetFace = FindObjectFacesHelper.FindTargetFaceStatic(gameObject, Face.TOP);

        // These points project onto the hook's axes, so each distance measures one axis. For hook
        // (0,5,0), top face at y 1 and object at (2,?,3), the distances come out as 4, 2 and 3
        // before ConvertMetrics.
        Vector3 ySphereCenter = new Vector3(hookPosition.x, targetFace.y, hookPosition.z);
        Vector3 xSphereCenter = new Vector3(myPosition.x, hookPosition.y, hookPosition.z);
        Vector3 zSphereCenter = new Vector3(hookPosition.x, hookPosition.y, myPosition.z);

        m_verticalDistanceToHook =  Vector3.Distance(hookPosition, ySphereCenter).ConvertMetrics(true);
        m_horizontalXOffsetFromHook = Vector3.Distance(hookPosition, xSphereCenter).ConvertMetrics(true);
        m_horizontalZOffsetFromHook = Vector3.Distance(hookPosition, zSphereCenter).ConvertMetrics(true);

        ySphere.transform.localPosition = targetFace;

        // Each line renderer must hold at least three positions, because indices 0 to 2 are
        // written.
        m_vertOffsetLR.SetPosition(0,hookPosition);
        // The vertical line runs level from the hook to above the face, then drops, making an L
        // shape.
        Vector3 yLineBreakPoint = new Vector3(targetFace.x, hookPosition.y , targetFace.z);
        m_vertOffsetLR.SetPosition(1, yLineBreakPoint);
        m_vertOffsetLR.SetPosition(2, targetFace);

        // The Z and X lines start at the hook's column at face height. With face (2,1,3) and hook
        // (0,5,0), the Z break is (0,1,3) and the X break is (2,1,0).
        Vector3 zLineBreakPoint = new Vector3(hookPosition.x, ySphereCenter.y, targetFace.z);
        zSphere.transform.position = zLineBreakPoint;
        m_zOffsetLR.SetPosition(0, ySphereCenter);
        m_zOffsetLR.SetPosition(1, zLineBreakPoint);
        m_zOffsetLR.SetPosition(2, targetFace);

        Vector3 xLineBreakPoint = new Vector3(targetFace.x, ySphereCenter.y, hookPosition.z);
        xSphere.transform.position = xLineBreakPoint;
        m_xOffsetLR.SetPosition(0, ySphereCenter);
        m_xOffsetLR.SetPosition(1, xLineBreakPoint);
        m_xOffsetLR.SetPosition(2, targetFace);
    }


    /// <summary>
    /// Callers use this after moving the object to refresh the distances and lines.
    /// </summary>
    public void OnTransformChanged()
    {
        UpdateDistances();
    }


   
}
