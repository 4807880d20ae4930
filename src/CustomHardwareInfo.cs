/*
 * Scales a piece of rigging hardware to match the size stored in its model. Init copies the model,
 * then feeds its size in meters back through UpdateSize to set the scale, and the two rotation
 * methods re-pose the object from the model's angle and rotation.
 */
using UnityEngine;

public class CustomHardwareInfo : MonoBehaviour
{
    public RiggingHardwareDTOModel riggingHardwareDTOModel = new RiggingHardwareDTOModel();

    /// <summary>
    /// The model is copied, so later edits to the argument do not reach this component.
    /// </summary>
    public void Init(RiggingHardwareDTOModel _riggingHardwareDTOModel)
    {
        riggingHardwareDTOModel = new RiggingHardwareDTOModel(_riggingHardwareDTOModel);
        Utilities.GetObjectLHW(gameObject);
        Utilities.GetObjectLHW(gameObject).ToFeet();
        UpdateSize(DistanceBetweenConnectionPoints());
    }

    /// <summary>
    /// The model keeps feet and the scale uses meters. For example, 2 m with a graphicSize of 0.5
    /// gives a uniform scale of 4.
    /// </summary>
    public void UpdateSize(float newSizeInMeters)
    {
        riggingHardwareDTOModel.size = newSizeInMeters.ToFeet();
        Transform localParent = transform.parent;
        // Detaching from the parent makes localScale equal the world scale, so a scaled parent
        // cannot distort the result.
        transform.parent = null;
         float scaler = newSizeInMeters / riggingHardwareDTOModel.graphicSize;
        transform.localScale = new Vector3(scaler, scaler, scaler);
        transform.parent = localParent;

       
    }

    public float DistanceBetweenConnectionPoints()
    {
        return riggingHardwareDTOModel.size.ConvertToMeters();
    }

    /// <summary>
    /// Call this before ApplyDegreesAndRotation so the rotations start from zero and do not pile
    /// up.
    /// </summary>
    public void ResetDegreesAndRotation()
    {
        transform.localEulerAngles = Vector3.zero;
        transform.localEulerAngles = Vector3.zero;
    }

    public void ApplyDegreesAndRotation()
    {
        // Rotate works in local space, so the order matters: pitch about left first, then yaw
        // about the already pitched up axis.
        transform.Rotate(Vector3.left * riggingHardwareDTOModel.angle);
        transform.Rotate(Vector3.up * riggingHardwareDTOModel.rotation);
    }
}
