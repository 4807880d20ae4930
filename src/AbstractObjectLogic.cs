using System;
using System.Collections.Generic;
using UnityEngine;

public class AbstractObjectLogic : MonoBehaviour
{
    #region IObject
    //this defines the 90° or 180° (if both slider are checked) orientation without the GIZMO manipulation
    protected Quaternion mDefaultRotation = Quaternion.identity;
    //this defines how far the pole, or cable, should be rotated on his verical axis
    protected UnityEngine.Vector3 mGizmoRotationOffset;
    //this defines if an object is selectable in the jobsite or not
    protected bool mIsSelectable;
    //this defines if an object has an attached image
    protected bool mHasImageAttached;
    #endregion

    #region AbstractObjectLogic

    [HideInInspector]
    public bool wasEdited;
    public bool mSelected;

    protected UnityEngine.Bounds mObjectBounds;
    protected UnityEngine.Quaternion mGoodRotation;
    protected UnityEngine.Quaternion mAdjustedRotation;

    protected List<string> mLockedLines;

    protected AbstractParameter mParam;




    public Quaternion DefaultRotation
    {
        get { return mDefaultRotation; }
    }

    public Quaternion GoodRotation
    {
        get { return mGoodRotation; }
    }

    public Bounds ObjectBounds
    {
        get { return mObjectBounds; }
    }

    #endregion

    #region MonoBehavior Messages
    // Use this for initialization
    protected virtual void Start()
    {
        // Init only creates the locked-lines list when it is null, so calling it again keeps any
        // existing entries.
        Init();
        mIsSelectable = true;
    }

    protected virtual void ApplySettings()
    {
        Jobsite.Instance.RegisterObject(this);
    }

    /// <summary>
    /// Default state when object are enabled.
    /// </summary>
    protected virtual void OnEnable()
    {
        // Registration happens on every enable. ObjectDestroyed unregisters, but OnDisable does
        // not.
        Jobsite.Instance.RegisterObject(this);
    }

    protected virtual void OnDisable()
    {
    }
    #endregion

    #region Public Functions

    public virtual void ObjectDestroyed()
    {
        Jobsite.Instance.UnregisterObject(this);
    }

    #endregion

    #region Protected / Private Functions

    protected void Init()
    {
        if (mLockedLines == null)
        {
            mLockedLines = new List<string>();
        }
    }

    private bool IsComplex(GameObject aObject)
    {
        return aObject != null &&
            (aObject.GetComponent<ComplexObjectLogic>() != null
            || aObject.GetComponent<CraneLogic>() != null
            || aObject.GetComponent<CranePartLogic>() != null); //Just a thing to have all crane object true
    }
    /// <summary>
    /// if this object belongs to a crane object it'll return true
    /// </summary>
    /// <param name="aObject"></param>
    /// <returns></returns>
    protected bool IsPartOfCrane(GameObject aObject)
    {

        // Unlike IsComplex, this also checks parent objects, so any child of a crane counts as
        // part of the crane.
        return aObject.GetComponent<CraneLogic>() != null ||
            aObject.GetComponent<CranePartLogic>() != null ||
            aObject.GetComponentInParent<CraneLogic>() != null ||
            aObject.GetComponentInParent<CranePartLogic>() != null; //Just a thing to have all crane object true
    }

    protected virtual void UpdateImageShader()
    {
        // Reading .material creates a per-renderer material instance.
        if (HasAlphaTexture())
        {
            GetComponent<Renderer>().material.shader = Shader.Find("Legacy Shaders/Transparent/Diffuse");
        }
        else
        {
            GetComponent<Renderer>().material.shader = Shader.Find("Standard");
        }
    }

    protected bool HasAlphaTexture()
    {
        if (GetComponent<Renderer>() != null && GetComponent<Renderer>().material != null && GetComponent<Renderer>().material.mainTexture != null)
        {
            Texture2D tmpTextureH2D = GetComponent<Renderer>().material.mainTexture as Texture2D;
            return TextureHasAlpha(tmpTextureH2D);
        }
        return false;
    }

    protected bool TextureHasAlpha(Texture2D aTexture)
    {
        try
        {
            // GetPixels throws on textures that are not readable; the exception is logged and the
            // texture is treated as opaque.
            Color[] pixels = aTexture.GetPixels();
            for (int i = 0; i < pixels.Length; i++)
            {
                // Any pixel with alpha other than exactly 1 makes the texture count as
                // transparent. The scan stops at the first such pixel, so it is linear in the
                // pixel count.
                if (pixels[i].a != 1)
                {
                    return true;
                }
            }
        }
        catch (Exception e)
        {
            Debug.Log(e.Message);
        }
        return false;
    }

    public virtual void RecomputeBounds()
    {
        // The bounds are computed with the rotation cleared so they are axis-aligned in local
        // orientation, then the real rotation is restored.
        mGoodRotation = gameObject.transform.rotation;
        gameObject.transform.rotation = new Quaternion(0, 0, 0, 1);
        mObjectBounds = Utilities.ComputeBounds(gameObject);
        gameObject.transform.rotation = mGoodRotation;
    }

    /// <summary>
    /// Compute the mathematical middle of 2 vector3
    /// </summary>
    /// <param name="aStart">Beginning Vector</param>
    /// <param name="aEnd">Ending Vector</param>
    /// <returns></returns>

    protected Vector3 ComputeMiddleOfVectors(Vector3 aStart, Vector3 aEnd)
    {
        Vector3 tmpDirection = (aEnd - aStart) / 2;
        return aStart + tmpDirection;
    }

    /// <summary>
    /// Snap a rotation value to the closest quadrant
    /// </summary>
    /// <param name="aAngle">Angle to snap</param>
    /// <returns>Resulting quadrant</returns>
    protected virtual float GetRotation(float aAngle)
    {

        // Negative angles are shifted into the 0–360 range first, e.g. -30 becomes 330. Angles
        // below -360 stay negative.
        aAngle = aAngle < 0 ? 360 + aAngle : aAngle;

        int current_quadrant = Mathf.FloorToInt(aAngle / 90f);
        float remainder = aAngle % 90;
        // Exactly 45 rounds down. Example: 135 gives quadrant 1 with remainder 45, so the result
        // is 90; 330 gives quadrant 3 with remainder 60, so the result is 270 + 90 = 360, not 0.
        remainder = remainder <= 45 ? 0 : 90;

        return current_quadrant * 90 + remainder;
    }

    #endregion


    #region Accessors
    public AbstractParameter Parameters
    {
        get
        {
            return mParam;
        }
    }

    public Vector3 GizmoRotationOffset
    {
        get
        {
            return mGizmoRotationOffset;
        }
    }

    public bool Selectable
    {
        get
        {
            return mIsSelectable;
        }
    }

    public bool HasImageAttached
    {
        get
        {
            return mHasImageAttached;
        }
    }
    #endregion


}
