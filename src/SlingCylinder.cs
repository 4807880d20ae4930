/*
 * Marks one end of a sling with a mesh whose material shows start or end, passes selection events
 * on to its RiggingSnapTarget, and stays hidden until SetMaterialActive(true) enables the
 * renderer.
 */
using UnityEngine;

//defines the cylinders that indicate a sling connection point
public class SlingCylinder : MonoBehaviour
{
    public Material startPointMat;
    public Material endPointMat;
    
    private bool m_isActive = false;

    [SerializeField] private RiggingSnapTarget riggingSnapTarget;
    public RiggingSnapTarget RiggingSnapTarget
    {
        get { return riggingSnapTarget; }
        set { riggingSnapTarget = value; }
    }

    void Awake()
    {
    }

    /// <summary>
    /// Sets the material, stores the target and then hides the mesh, so every initialised cylinder
    /// starts invisible.
    /// </summary>
    public void Init(bool isStartPoint, RiggingSnapTarget _riggingSnapTarget)
    {
        //init material
        SetMaterial(isStartPoint);

        riggingSnapTarget = _riggingSnapTarget;
        
        SetMaterialActive(false);
    }

    /// <summary>
    /// Needs riggingSnapTarget to be set, either through Init or through the serialized field.
    /// </summary>
    public void OnSelected()
    {
        riggingSnapTarget.OnSelected();
    }
    public void OnUnselected()
    {
        riggingSnapTarget.OnUnselected();
    }

    //set the material for a start or end point
    public void SetMaterial(bool isStartPoint)
    {
        GetComponent<MeshRenderer>().material = isStartPoint ? startPointMat : endPointMat;
    }

    public void SetMaterialActive(bool isActive)
    {
        GetComponent<MeshRenderer>().enabled = isActive;
        m_isActive = isActive;
    }
}
