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
    /// Colours the part of the crane: every material of the part's level, not those of the
    /// levels mounted on it.
    /// </summary>
    public void SetPartColor(CraneParts aPart, Color aColor)
    {
        CraneLevel t_Level;
        if (!System.Enum.TryParse(aPart.ToString().ToUpper(), out t_Level))
        {
            return;
        }
        GameObject t_LevelObject = GetLevel(t_Level);
        if (t_LevelObject == null)
        {
            return;
        }
        foreach (Renderer t_Renderer in t_LevelObject.GetComponentsInChildren<Renderer>())
        {
            if (t_Renderer.GetComponentInParent<CranePartLogic>().gameObject == t_LevelObject)
            {
                t_Renderer.material.color = aColor;
            }
        }
    }
}
