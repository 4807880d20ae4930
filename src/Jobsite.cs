using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The root object of the jobsite, named GlobalConsts.JOB_SITE_OBJECT_NAME ("Jobsite"): every
/// jobsite object, crane and crane level lives below it and is named by its ID. It keeps the
/// objects that registered themselves and the support lines.
/// </summary>
public class Jobsite : MonoBehaviour
{
    private static Jobsite mInstance;

    private readonly List<AbstractObjectLogic> mObjects = new List<AbstractObjectLogic>();
    private readonly List<SupportLinesLogic> mSupportLines = new List<SupportLinesLogic>();

    /// <summary>
    /// The Jobsite component in the scene. When there is none it is added to the object named
    /// "Jobsite", and that object is created when it is missing too.
    /// </summary>
    public static Jobsite Instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = FindObjectOfType<Jobsite>();
                if (mInstance == null)
                {
                    GameObject t_Root = GameObject.Find(GlobalConsts.JOB_SITE_OBJECT_NAME);
                    if (t_Root == null)
                    {
                        t_Root = new GameObject(GlobalConsts.JOB_SITE_OBJECT_NAME);
                    }
                    mInstance = t_Root.AddComponent<Jobsite>();
                }
            }
            return mInstance;
        }
    }

    /// <summary>
    /// Returns the jobsite itself when asked for its own name, else the first object below it
    /// (at any depth) with the given name, or null.
    /// </summary>
    public GameObject FindGameObjectInJobSite(string aName)
    {
        if (aName == gameObject.name)
        {
            return gameObject;
        }
        Transform t_Found = FindChild(transform, aName);
        return t_Found != null ? t_Found.gameObject : null;
    }

    private static Transform FindChild(Transform aParent, string aName)
    {
        foreach (Transform t_Child in aParent)
        {
            if (t_Child.name == aName)
            {
                return t_Child;
            }
        }
        foreach (Transform t_Child in aParent)
        {
            Transform t_Found = FindChild(t_Child, aName);
            if (t_Found != null)
            {
                return t_Found;
            }
        }
        return null;
    }

    /// <summary>
    /// An object registers each time it is enabled or gets settings; it is kept once.
    /// </summary>
    public void RegisterObject(AbstractObjectLogic aObject)
    {
        if (aObject != null && !mObjects.Contains(aObject))
        {
            mObjects.Add(aObject);
        }
    }

    public void UnregisterObject(AbstractObjectLogic aObject)
    {
        mObjects.Remove(aObject);
    }

    public void RegisterSupportLine(SupportLinesLogic aLine)
    {
        if (aLine != null && !mSupportLines.Contains(aLine))
        {
            mSupportLines.Add(aLine);
        }
    }

    public void UnregisterSupportLine(SupportLinesLogic aLine)
    {
        mSupportLines.Remove(aLine);
    }

    /// <summary>
    /// The registered objects that are basic jobsite objects and not destroyed, in the order they
    /// registered.
    /// </summary>
    public List<BasicObjectLogic> GetAllBasicLogics()
    {
        mObjects.RemoveAll(o => o == null);
        List<BasicObjectLogic> t_Logics = new List<BasicObjectLogic>();
        foreach (AbstractObjectLogic t_Object in mObjects)
        {
            BasicObjectLogic t_Basic = t_Object as BasicObjectLogic;
            if (t_Basic != null)
            {
                t_Logics.Add(t_Basic);
            }
        }
        return t_Logics;
    }
}
