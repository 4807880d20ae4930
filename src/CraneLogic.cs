using UnityEngine;

/// <summary>
/// The root of a crane in the jobsite, named by its ID ("C0"). Its parts are the crane levels
/// below it ("C0_L1" the base, "C0_L4" the slewing part, "C0_L9" the boom ...).
/// </summary>
public class CraneLogic : AbstractObjectLogic
{
    /// <summary>
    /// Set when the crane is being replaced, so nothing waits for it any more.
    /// </summary>
    public bool markForDeletion;

    private CraneParameters mSettings;

    public CraneParameters Settings
    {
        get { return mSettings; }
        set
        {
            mSettings = value;
            mParam = value;
            if (value != null && !string.IsNullOrEmpty(value.ID))
            {
                gameObject.name = value.ID;
            }
        }
    }

    public GameObject Base { get { return GetLevel(CraneLevel.BASE); } }
    public GameObject Slewing { get { return GetLevel(CraneLevel.SLEWING); } }
    public GameObject Boom { get { return GetLevel(CraneLevel.BOOM); } }
    public GameObject Rigging { get { return GetLevel(CraneLevel.RIGGING); } }
    public GameObject Load { get { return GetLevel(CraneLevel.LOAD); } }

    /// <summary>
    /// A crane is loaded once its base level is there.
    /// </summary>
    public bool IsLoaded
    {
        get { return Base != null; }
    }

    public bool HasRigging()
    {
        return Rigging != null;
    }

    /// <summary>
    /// The level object of this crane, or null while it is not there.
    /// </summary>
    public GameObject GetLevel(CraneLevel aLevel)
    {
        Transform t_Level = FindLevel(transform, gameObject.name + "_L" + (int)aLevel);
        return t_Level != null ? t_Level.gameObject : null;
    }

    private static Transform FindLevel(Transform aParent, string aName)
    {
        foreach (Transform t_Child in aParent)
        {
            if (t_Child.name == aName)
            {
                return t_Child;
            }
            Transform t_Found = FindLevel(t_Child, aName);
            if (t_Found != null)
            {
                return t_Found;
            }
        }
        return null;
    }

    /// <summary>
    /// Colours the crane's part of that name ("Carrier", "Upperworks", "Counterweight" ...): the
    /// objects of the crane that their description names so ("Boom Section" is BoomSection), and
    /// those without one by their level's name ("Carrier" is the carrier level's own objects, not
    /// those of the levels mounted on it).
    /// </summary>
    public void SetPartColor(string aPart, Color aColor)
    {
        foreach (Renderer t_Renderer in GetComponentsInChildren<Renderer>())
        {
            if (string.Equals(PartName(t_Renderer.transform), aPart, System.StringComparison.OrdinalIgnoreCase))
            {
                t_Renderer.material.color = aColor;
            }
        }
    }

    private static string PartName(Transform aObject)
    {
        BasicObjectLogic t_Object = aObject.GetComponentInParent<BasicObjectLogic>();
        if (t_Object != null && t_Object.Settings != null && !string.IsNullOrEmpty(t_Object.Settings.Description))
        {
            return t_Object.Settings.Description.Replace(" ", "");
        }
        CranePartLogic t_Level = aObject.GetComponentInParent<CranePartLogic>();
        return t_Level != null && t_Level.Parameter != null ? Utilities.GetObjectDescription(t_Level.Parameter.Level) : null;
    }
}
