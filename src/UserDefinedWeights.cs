/*
 * Edits one user-defined weight row: description, weight, level and three centre-of-gravity
 * values, each bound to an editor widget. OnEnable resolves localization and binds every widget to
 * its property with BHPropertyUtil. It then hooks end-of-edit handlers, so edits are written
 * straight into the backing fields. Initialize supplies the callback that description and weight
 * edits can raise. SetLevelOptions fills the level dropdown.
 */
using System.Collections.Generic;
using System;
using System.Linq.Expressions;
using Battlehub;
using Battlehub.RTCommon;
using Battlehub.RTEditor;
using Battlehub.Utils;
using Sirenix.Utilities;
using UnityEngine;

public class UserDefinedWeights : MonoBehaviour
{
    [SerializeField]
    private StringCustomEditor m_description;
    private string description;
    public string Description
    {
        get { return description; }
        set { description = value; }
    }

    [SerializeField]
    private LbsTonsFloatEditor m_weight;
    private float weight;
    public float Weight
    {
        get { return weight; }
        set { weight = value; }
    }

    [SerializeField]
    private DropDownEditor m_level;
    private int level;
    public int Level
    {
        get { return level; }
        set { level = value; }
    }

    [SerializeField]
    private FeetMetersFloatEditor m_cogx;
    private float cogx;
    public float COGX
    {
        get { return cogx; }
        set { cogx = value; }
    }
    
    [SerializeField]
    private FeetMetersFloatEditor m_cogy;
    private float cogy;
    public float COGY
    {
        get { return cogy; }
        set { cogy = value; }
    }

    [SerializeField]
    private FeetMetersFloatEditor m_cogz;
    private float cogz;
    public float COGZ
    {
        get { return cogz; }
        set { cogz = value; }
    }

    public ILocalization m_localization;

    /// <summary>
    /// The level editor's choices come only from this call; Level stores the chosen option's index
    /// as an int.
    /// </summary>
    public void SetLevelOptions(List<string> options)
    {
        m_level.UpdateOptions(options);
    }

    /// <summary>
    /// Callback from Initialize; the handlers invoke it with ?., so edits made before Initialize
    /// raise nothing.
    /// </summary>
    Action sendUpdate;

    public void Initialize(Action sendUpdate)
    {
        this.sendUpdate = sendUpdate;
    }

    /// <summary>
    /// Localization is resolved first because each CreateProperty call below passes it along with a
    /// key and fallback label.
    /// </summary>
    private void OnEnable()
    {
        m_localization = IOC.Resolve<ILocalization>();

        BHPropertyUtil.CreateProperty(m_description, this, Strong.PropertyInfo((UserDefinedWeights x) => x.Description), m_localization, "ID_RTEditor_UserDefinedWeights_Description", "Description:");
        BHPropertyUtil.CreateProperty(m_weight, this, Strong.PropertyInfo((UserDefinedWeights x) => x.Weight), m_localization, "ID_RTEditor_UserDefinedWeights_Weight", "Description:");
        BHPropertyUtil.CreateProperty(m_level, this, Strong.PropertyInfo((UserDefinedWeights x) => x.Level), m_localization, "ID_RTEditor_UserDefinedWeights_Level", "Level:");
        BHPropertyUtil.CreateProperty(m_cogx, this, Strong.PropertyInfo((UserDefinedWeights x) => x.COGX), m_localization, "ID_RTEditor_UserDefinedWeights_COGX", "Cog X:");
        BHPropertyUtil.CreateProperty(m_cogy, this, Strong.PropertyInfo((UserDefinedWeights x) => x.COGY), m_localization, "ID_RTEditor_UserDefinedWeights_COGY", "Cog Y:");
        BHPropertyUtil.CreateProperty(m_cogz, this, Strong.PropertyInfo((UserDefinedWeights x) => x.COGZ), m_localization, "ID_RTEditor_UserDefinedWeights_COGZ", "Cog Z:");

        BHPropertyUtil.OnEndEditListenerToIF(m_description.transform, OnDescriptionChanged);
        BHPropertyUtil.OnEndEditListenerToIF(m_weight.transform, OnWeightChanged);
        BHPropertyUtil.OnEndEditListenerToEnumField(m_level.transform, OnLevelChanged);
        BHPropertyUtil.OnEndEditListenerToIF(m_cogx.transform, OnCOGXChanged);
        BHPropertyUtil.OnEndEditListenerToIF(m_cogy.transform, OnCOGYChanged);
        BHPropertyUtil.OnEndEditListenerToIF(m_cogz.transform, OnCOGZChanged);
    }

    private void OnDisable()
    {
    }

    /// <summary>
    /// Raises the callback only when the row is wholly blank or wholly filled. With description
    /// "Beam" and weight 0, nothing is sent; once weight becomes 2.5, it is sent.
    /// </summary>
    private void OnDescriptionChanged()
    {
        if (Description.IsNullOrWhitespace() && Weight == 0.0f)
        {
            sendUpdate?.Invoke();
        }
        else if(!Description.IsNullOrWhitespace() && Weight != 0.0f)
        {
            sendUpdate?.Invoke();
        }
    }

    /// <summary>
    /// Uses the same rule as the description handler, so whichever of the two fields is finished
    /// last completes the row. Weight is compared exactly with 0.0f.
    /// </summary>
    private void OnWeightChanged()
    {
        if (Description.IsNullOrWhitespace() && Weight == 0.0f)
        {
            sendUpdate?.Invoke();
        }
        else if (!Description.IsNullOrWhitespace() && Weight != 0.0f)
        {
            sendUpdate?.Invoke();
        }
    }

    private void OnCOGZChanged()
    {
        
    }
    
    private void OnCOGYChanged()
    {
        
    }
    
    private void OnCOGXChanged()
    {
        
    }

    private void OnLevelChanged()
    {

    }
}
