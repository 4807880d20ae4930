/*
 * Edits a lift plan's name, description, customer and public flag. Init binds the editors and then
 * asks the server for data; UpdateMenu copies the received parameter into the bound properties,
 * turning the isPublic bool into a Yes/No enum and showing the public editor and its disclaimer
 * only when isPublicEnabled is set. GetUpdatedParameter writes the values back into the same
 * cached instance, turning the enum back into a bool. GetURI and GetCommandName identify the
 * endpoint and command.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using Battlehub.RTCommon;
using TMPro;
using LitJson;
using QuickType;
namespace Battlehub.RTEditor
{
public class _3DLPLiftPlanInfoPanelManager : NetworkedPanelManager 
{
  /// <summary>
  /// Cached parameter; UpdateMenu replaces it, and GetUpdatedParameter writes into it.
  /// </summary>
  private LiftPlanInfoParameter panelParameter;
    /// <summary>
    /// Created lazily, so GetUpdatedParameter before any server data gets an empty parameter
    /// instead of null.
    /// </summary>
    private LiftPlanInfoParameter PanelParameter // local property for easy access
    {  
        get 
        { 
            if( panelParameter == null )
            {
                panelParameter = new LiftPlanInfoParameter();
            }
            return panelParameter; 
        }
        set { panelParameter = value; }
    }
  
    /// <summary>
    /// Each editor field is paired with a backing property of the same name without the m_ prefix.
    /// </summary>
    [SerializeField] private StringEditor m_LPName;
    private string lPName;
    public string LPName
    { 
        get{ return lPName; }
        set{ lPName = value; }
    }
    [SerializeField] private StringEditor m_LPDescription;
    private string lPDescription;
    public string LPDescription
    { 
        get{ return lPDescription; }
        set{ lPDescription = value; }
    }
    [SerializeField] private StringEditor m_LPCustomer;
    private string lPCustomer;
    public string LPCustomer
    { 
        get{ return lPCustomer; }
        set{ lPCustomer = value; }
    }
    [SerializeField] private EnumEditor m_LPPublic;
    private LPPublicEnums lPPublic;
    public LPPublicEnums LPPublic
    { 
        get{ return lPPublic; }
        set{ lPPublic = value; }
    }
    /// <summary>
    /// Shown and hidden together with the public editor.
    /// </summary>
    [SerializeField] private Transform publicDisclaimer;
    public override void InitInspectors() 
    {
        base.InitInspectors();
        // nameof ties each lookup to the property name; the as-cast yields null if the found
        // editor is of another type.
        m_LPName = FindPropertyEditor( nameof(LPName) ) as StringEditor;
        m_LPDescription = FindPropertyEditor( nameof(LPDescription) ) as StringEditor;
        m_LPCustomer = FindPropertyEditor( nameof(LPCustomer) ) as StringEditor;
        m_LPPublic = FindPropertyEditor( nameof(LPPublic) ) as EnumEditor;
    }
    public override void CreateProperties() 
    {
        base.CreateProperties();  
        BHPropertyUtil.CreateProperty( m_LPName, this, x => x.LPName, m_localization, "ID_RTEditor__3DLPLiftPlanInfoPanelManager__3DLPLiftPlanInfoPanelManager","Name: " );
        BHPropertyUtil.CreateProperty( m_LPDescription, this, x => x.LPDescription, m_localization, "ID_RTEditor__3DLPLiftPlanInfoPanelManager__3DLPLiftPlanInfoPanelManager","Description: " );
        BHPropertyUtil.CreateProperty( m_LPCustomer, this, x => x.LPCustomer, m_localization, "ID_RTEditor__3DLPLiftPlanInfoPanelManager__3DLPLiftPlanInfoPanelManager","Customer: " );
        BHPropertyUtil.CreateProperty( m_LPPublic, this, x => x.LPPublic, m_localization, "ID_RTEditor__3DLPLiftPlanInfoPanelManager__3DLPLiftPlanInfoPanelManager","Public: " );
    }
    public override void Init()
    {
        // Properties are created before listeners are attached to their editors;
        // RequestServerUpdate runs last so the reply can fill them.
        base.Init();
        CreateProperties();
        SetupInputFieldListeners();
        ClearPanel();

        RequestServerUpdate();
     }
    public override void OnDestroy() 
    {
    }
    public override void ClearPanel() 
    {
        base.ClearPanel();
    }
    public override void UpdatePanel( ObjectDataDisplay _objectDataDisplay )
    {
        base.UpdatePanel( _objectDataDisplay );
    }
    public override void UpdateActiveEditors()
    {
        base.UpdateActiveEditors();
    }
    public override void UpdateEditorValues( bool bTransformOnly = false )
    {
        base.UpdateEditorValues( bTransformOnly );
    }

     //Set field events
    public override void SetupInputFieldListeners()
    {
        base.SetupInputFieldListeners();
        
        //Add Enum events
        BHPropertyUtil.OnEndEditListenerToEnumField( m_LPPublic.transform, OnLPPublicChanged );
        
    } 
    private void OnLPPublicChanged ()
    {
    }
    public override void UpdateMenu( AbstractParameter _abstractParameter )
    {
        PanelParameter = _abstractParameter as LiftPlanInfoParameter;
        LPName = PanelParameter.liftPlanName;
        LPDescription = PanelParameter.description;
        LPCustomer = PanelParameter.customer;
        // isPublic true maps to Yes and false to No.
        LPPublic = PanelParameter.isPublic ? LPPublicEnums.Yes : LPPublicEnums.No;
        // When isPublicEnabled is false both the editor and the disclaimer are hidden, while
        // LPPublic still holds the server value.
        m_LPPublic.gameObject.SetActive(PanelParameter.isPublicEnabled);
        publicDisclaimer.gameObject.SetActive(PanelParameter.isPublicEnabled);
    }
    public override string GetURI()
    {
        return URILibrary.LiftPlanInfo();
    }
    public override string GetCommandName()
    {
        return "LiftPlanInfoCommand";
    }
    public override AbstractParameter GetUpdatedParameter()
    {
        PanelParameter.liftPlanName = LPName;
        PanelParameter.description = LPDescription;
        PanelParameter.customer = LPCustomer;
        // Yes gives true and No gives false, the reverse of the mapping in UpdateMenu.
        PanelParameter.isPublic = LPPublic == LPPublicEnums.Yes ? true : false;
        return PanelParameter;
    }
    /// <summary>
    /// Two-value enum that stands in for the isPublic bool in the enum editor.
    /// </summary>
    public enum LPPublicEnums
    {
         No,
         Yes,
    }
}
}
