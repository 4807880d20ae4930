/*
 * Lets a corporate-account user pick a sketch plan from a server-supplied list and choose which
 * parts (jobsite, crane and load locations, load dimensions) to import. Init sends a GET to the
 * import-settings URI, and ReceiveProgressData turns each JSON reply into an ImportSketchParameter
 * that UpdateMenu pushes into the bound properties and a rebuilt list of sketch entries. Changing
 * the user dropdown or the Recent toggle posts the current parameter back, and the reply redraws
 * the panel. StartImport checks that at least one item and a sketch are selected, then posts to
 * the import URI. The waitingForImport flag makes RequestServerUpdate skip one GET after an import
 * starts.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using Battlehub.RTCommon;
using TMPro;
using LitJson;
using QuickType;
using UnityEngine.UI;
namespace Battlehub.RTEditor
{
public class _3DLPImportSketchpadPlanPanelManager : NetworkedPanelManager 
{
  /// <summary>
  /// Cached parameter shared by UpdateMenu, GetUpdatedParameter and SketchPlanSelected; each server
  /// reply replaces it as a whole.
  /// </summary>
  private ImportSketchParameter panelParameter;
    /// <summary>
    /// Set by StartImport and cleared by RequestServerUpdate or by a failed check in StartImport.
    /// </summary>
    private bool waitingForImport;
    /// <summary>
    /// Created lazily, so reads before the first server reply get an empty parameter instead of
    /// null.
    /// </summary>
    private ImportSketchParameter PanelParameter // local property for easy access
    {  
        get 
        { 
            if( panelParameter == null )
            {
                panelParameter = new ImportSketchParameter();
            }
            return panelParameter; 
        }
        set { panelParameter = value; }
    }
  

    /// <summary>
    /// Each editor field is paired with a backing property: InitInspectors finds the editor by the
    /// property's name, and CreateProperties binds the two.
    /// </summary>
    [Header( "Editors" )]
    [SerializeField] private StringEditor m_Username;
    private string username;
    public string Username
    { 
        get{ return username; }
        set{ username = value; }
    }
    [SerializeField] private DropDownEditor m_UserNameDropDown;
    private int userNameDropDown;
    public int UserNameDropDown
    { 
        get{ return userNameDropDown; }
        set{ userNameDropDown = value; }
    }
    [SerializeField] private BoolEditor m_RecentSketchpadPlans;
    private bool recentSketchpadPlans;
    public bool RecentSketchpadPlans
    { 
        get{ return recentSketchpadPlans; }
        set{ recentSketchpadPlans = value; }
    }
    [SerializeField] private BoolEditor m_AllSketchpadPlans;
    private bool allSketchpadPlans;
    public bool AllSketchpadPlans
    { 
        get{ return allSketchpadPlans; }
        set{ allSketchpadPlans = value; }
    }
    [SerializeField] private BoolEditor m_Jobsite;
    private bool jobsite;
    public bool Jobsite
    { 
        get{ return jobsite; }
        set{ jobsite = value; }
    }
    [SerializeField] private BoolEditor m_CraneAndLoadLocation;
    private bool craneAndLoadLocation;
    public bool CraneAndLoadLocation
    { 
        get{ return craneAndLoadLocation; }
        set{ craneAndLoadLocation = value; }
    }
    [SerializeField] private BoolEditor m_CraneLocation;
    private bool craneLocation;
    public bool CraneLocation
    { 
        get{ return craneLocation; }
        set{ craneLocation = value; }
    }
    [SerializeField] private BoolEditor m_LoadLocation;
    private bool loadLocation;
    public bool LoadLocation
    { 
        get{ return loadLocation; }
        set{ loadLocation = value; }
    }
    [SerializeField] private BoolEditor m_LoadDimensions;
    private bool loadDimensions;
    public bool LoadDimensions
    { 
        get{ return loadDimensions; }
        set{ loadDimensions = value; }
    }
    [Header( "Other Bits" )]
    [SerializeField] private GameObject userPanel;
    [SerializeField] private GameObject sketchpadPrefab;
    [SerializeField] private Transform sketchpadPlanContainer;
    [SerializeField] private ToggleGroup toggleGroup;
    public override void InitInspectors() 
    {
        base.InitInspectors();
        // nameof ties each lookup to the property name, so renaming a property changes which
        // editor is found; the as-cast yields null if the found editor is of another type.
        m_Username = FindPropertyEditor( nameof(Username) ) as StringEditor;
        m_UserNameDropDown = FindPropertyEditor( nameof(UserNameDropDown) ) as DropDownEditor;
        m_RecentSketchpadPlans = FindPropertyEditor( nameof(RecentSketchpadPlans) ) as BoolEditor;
        m_AllSketchpadPlans = FindPropertyEditor( nameof(AllSketchpadPlans) ) as BoolEditor;
        m_Jobsite = FindPropertyEditor( nameof(Jobsite) ) as BoolEditor;
        m_CraneAndLoadLocation = FindPropertyEditor( nameof(CraneAndLoadLocation) ) as BoolEditor;
        m_CraneLocation = FindPropertyEditor( nameof(CraneLocation) ) as BoolEditor;
        m_LoadLocation = FindPropertyEditor( nameof(LoadLocation) ) as BoolEditor;
        m_LoadDimensions = FindPropertyEditor( nameof(LoadDimensions) ) as BoolEditor;
    }
    public override void CreateProperties() 
    {
        base.CreateProperties();  
        // All nine bindings share one localization ID; each passes the editor, this panel, a
        // selector for the backing property and a label string.
        BHPropertyUtil.CreateProperty( m_Username, this, x => x.Username, m_localization, "ID_RTEditor__3DLPImportSketchpadPlanPanelManager__3DLPImportSketchpadPlanPanelManager"," Username:" );
        BHPropertyUtil.CreateProperty( m_UserNameDropDown, this, x => x.UserNameDropDown, m_localization, "ID_RTEditor__3DLPImportSketchpadPlanPanelManager__3DLPImportSketchpadPlanPanelManager"," User Name Drop Down: " );
        BHPropertyUtil.CreateProperty( m_RecentSketchpadPlans, this, x => x.RecentSketchpadPlans, m_localization, "ID_RTEditor__3DLPImportSketchpadPlanPanelManager__3DLPImportSketchpadPlanPanelManager"," Recent Sketchpad Plans: " );
        BHPropertyUtil.CreateProperty( m_AllSketchpadPlans, this, x => x.AllSketchpadPlans, m_localization, "ID_RTEditor__3DLPImportSketchpadPlanPanelManager__3DLPImportSketchpadPlanPanelManager"," All Sketchpad Plans: " );
        BHPropertyUtil.CreateProperty( m_Jobsite, this, x => x.Jobsite, m_localization, "ID_RTEditor__3DLPImportSketchpadPlanPanelManager__3DLPImportSketchpadPlanPanelManager","Jobsite" );
        BHPropertyUtil.CreateProperty( m_CraneAndLoadLocation, this, x => x.CraneAndLoadLocation, m_localization, "ID_RTEditor__3DLPImportSketchpadPlanPanelManager__3DLPImportSketchpadPlanPanelManager","Crane And Load Location" );
        BHPropertyUtil.CreateProperty( m_CraneLocation, this, x => x.CraneLocation, m_localization, "ID_RTEditor__3DLPImportSketchpadPlanPanelManager__3DLPImportSketchpadPlanPanelManager","Crane Location" );
        BHPropertyUtil.CreateProperty( m_LoadLocation, this, x => x.LoadLocation, m_localization, "ID_RTEditor__3DLPImportSketchpadPlanPanelManager__3DLPImportSketchpadPlanPanelManager","Load Location" );
        BHPropertyUtil.CreateProperty( m_LoadDimensions, this, x => x.LoadDimensions, m_localization, "ID_RTEditor__3DLPImportSketchpadPlanPanelManager__3DLPImportSketchpadPlanPanelManager","Load Dimensions" );
    }
    public override void Init()
    {
        // For non-corporate accounts the corporate-feature panel from Resources replaces this
        // menu, and the method returns before base.Init, so no properties, listeners or server
        // request are set up.
        if(SettingsManager.Instance.CurrentSettings.IsCorporateAccount == false)
        {  
            IXTELIXSceneManager.Instance.ActiveDialog.OverrideActiveMenu( Resources.Load<GameObject>( "3DLP/3DLPCorporateFeaturePanel" ) as GameObject, false );
            return;
        }


        // Properties are created before listeners are attached to their editors;
        // RequestServerUpdate comes last, and its reply fills the panel through
        // ReceiveProgressData.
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
    public override void UpdateMenu( AbstractParameter _abstractParameter )
    {
        // The parameter is stored before the corporate check, so a non-corporate account still
        // keeps the latest server data.
        PanelParameter = _abstractParameter as ImportSketchParameter;
        if(SettingsManager.Instance.CurrentSettings.IsCorporateAccount == false)
        {  
            return;
        }

        // The server decides whether the user text panel and the user dropdown are visible; the
        // dropdown's options are replaced with the server's list on every update.
        userPanel.gameObject.SetActive(PanelParameter.userText.visible);
        m_UserNameDropDown.gameObject.SetActive(PanelParameter.userList.visible);
        m_UserNameDropDown.UpdateOptions( PanelParameter.userList.listText );

        // Recent and All are driven by one server flag, so they are always opposite: recentSketch
        // true gives Recent on and All off.
        RecentSketchpadPlans = PanelParameter.recentSketch;
        AllSketchpadPlans = !PanelParameter.recentSketch;
        Jobsite = PanelParameter.jobsite;
        CraneAndLoadLocation = PanelParameter.craneLoadLocationForSearch;
        CraneLocation = PanelParameter.craneLocation;
        LoadLocation = PanelParameter.loadLocation;
        LoadDimensions = PanelParameter.loadDimensions;

        //sketchList
        Utilities.DestroyObjectsInList(spResults);
        // Entries from the previous update are destroyed first, then one prefab instance is made
        // per sketch name and given its index, the shared toggle group and SketchPlanSelected as
        // callback; three names give entries 0, 1 and 2.
        for(int i = 0; i < PanelParameter.sketchList.listText.Count; i++)
        {
            GameObject currentEntry = GameObject.Instantiate(sketchpadPrefab, sketchpadPlanContainer);
            currentEntry.GetComponent<PlanImportSelect>().SetLiftPlan(i, PanelParameter.sketchList.listText[i], toggleGroup, SketchPlanSelected);
            spResults.Add(currentEntry);
        }

        //Change the colors to match the selected theme
        IXTELIXSceneManager.Instance.ActiveDialog.m_RTEAppearance.ApplyColors();

    }
    /// <summary>
    /// Holds the instantiated sketch entries so the next UpdateMenu can destroy them before
    /// rebuilding.
    /// </summary>
    private List<GameObject> spResults = new List<GameObject>();
    public override string GetURI()
    {
        return URILibrary.ImportSketch();
    }
    public override string GetCommandName()
    {
        return "ImportSketchCommand";
    }
    /// <summary>
    /// Copies the bound values back into the cached parameter and returns that same instance;
    /// sketchList.selectedIndex is not set here, since SketchPlanSelected records it.
    /// </summary>
    public override AbstractParameter GetUpdatedParameter()
    {
        PanelParameter.userText.text = Username;
        PanelParameter.recentSketch = RecentSketchpadPlans;
        // The selected user is written only while the dropdown is active in the hierarchy; the
        // index is mapped to its text, e.g. UserNameDropDown 2 selects listText[2].
        if(m_UserNameDropDown.gameObject.activeInHierarchy == true)
        {
            PanelParameter.userList.selectedText = PanelParameter.userList.listText[UserNameDropDown];
        }
        PanelParameter.jobsite = Jobsite;
        PanelParameter.craneLoadLocationForSearch = CraneAndLoadLocation;
        PanelParameter.craneLocation = CraneLocation;
        PanelParameter.loadLocation = loadLocation;
        PanelParameter.loadDimensions = LoadDimensions;

        return PanelParameter;
    }
    /// <summary>
    /// Callback from each sketch entry; only the index is stored, and the name is not used.
    /// </summary>
    private void SketchPlanSelected(int index, string name)
    {
        PanelParameter.sketchList.selectedIndex = index;
    }
    public override void RequestServerUpdate()
    {
        // While an import is pending the GET is skipped; the flag is cleared either way, so each
        // StartImport blocks at most one request.
        if(waitingForImport == false)
        {
            //UI will handle the server update messages when the import is not anticipated, so just ignore the GET request
            CommLineOut.Instance.ReceiveDataFromServer( URILibrary.ImportSketchSettings() ,
                (Action<string>) ReceiveProgressData );
        }
        waitingForImport = false;//Used to unblock the system if it failed for some unknown reason before
    }
    public override void SendServerUpdates()
    {
        // The reply goes through ReceiveProgressData, which rebuilds the whole panel, including
        // the sketch list.
        CommLineOut.Instance.PostDataToServer( URILibrary.ImportSketchSettings(), GetUpdatedParameter(), 
            (Action<string>) ReceiveProgressData );
    }
    public void ReceiveProgressData(string aParams)
    {
        // The parsed reply replaces the cached parameter, so a sketch selection held only in the
        // old object is replaced by whatever index the server sends.
        PanelParameter = JsonMapper.ToObject<ImportSketchParameter>( aParams );
        UpdateMenu(panelParameter);
    }
    public void StartImport()
    {
        //Okay, so we don't want updates during import
        waitingForImport = true;
        // All five import items unchecked means there is nothing to import, so a warning is shown
        // and nothing is posted.
        if(Jobsite == false && CraneAndLoadLocation == false && CraneLocation == false && LoadLocation == false && loadDimensions == false )
        {
            GlobalDialogs.CustomWarningDialog("Warning", "You must select a items to import.",GlobalDialogs.Cancel, GlobalDialogs.Cancel, "You must select a items to import.");
            waitingForImport = false;
            return;
        }
        if(PanelParameter.sketchList.selectedIndex < 0)//Must have a sketch selected
        {
            GlobalDialogs.CustomWarningDialog("Warning", "You must select a sketch to import.",GlobalDialogs.Cancel, GlobalDialogs.Cancel, "You must select a sketch to import.");
            waitingForImport = false;
            return;
        }
        // Posted with no callback, so no reply is handled here; waitingForImport stays true until
        // the next RequestServerUpdate.
        CommLineOut.Instance.PostMenuToServer(URILibrary.ImportSketch(), GetUpdatedParameter(), null );
    }
     //Set field events
    public override void SetupInputFieldListeners()
    {
        // Only the user dropdown and Recent toggle handlers post to the server; the handlers for
        // the other toggles make no server call.
        base.SetupInputFieldListeners();
        
        //Add Enum events
        BHPropertyUtil.OnEndEditListenerToEnumField( m_UserNameDropDown.transform, OnUserNameDropDownChanged );
        
        //Add Bool events
        BHPropertyUtil.OnEndEditListenerToToggle( m_RecentSketchpadPlans.transform, OnRecentSketchpadPlansChanged );    
        BHPropertyUtil.OnEndEditListenerToToggle( m_AllSketchpadPlans.transform, OnAllSketchpadPlansChanged );  
        BHPropertyUtil.OnEndEditListenerToToggle( m_Jobsite.transform, OnJobsiteChanged );    
        BHPropertyUtil.OnEndEditListenerToToggle( m_CraneAndLoadLocation.transform, OnCraneAndLoadLocationChanged );  
        BHPropertyUtil.OnEndEditListenerToToggle( m_CraneLocation.transform, OnCraneLocationChanged );    
        BHPropertyUtil.OnEndEditListenerToToggle( m_LoadLocation.transform, OnLoadLocationChanged );  
        BHPropertyUtil.OnEndEditListenerToToggle( m_LoadDimensions.transform, OnLoadDimensionsChanged );  
    } 
    private void OnUserNameDropDownChanged ()
    {
        SendServerUpdates();
    }
    private void OnRecentSketchpadPlansChanged()
    {
        SendServerUpdates();
    }
    private void OnAllSketchpadPlansChanged()
    {

    }
    private void OnJobsiteChanged()
    {

    }
    private void OnCraneAndLoadLocationChanged()
    {

    }
    private void OnCraneLocationChanged()
    {

    }
    private void OnLoadLocationChanged()
    {

    }
    private void OnLoadDimensionsChanged()
    {

    }
}
}
