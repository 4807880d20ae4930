/*
 * Prepares each loaded scene for the active sub-app and routes the shared menu, new-plan and
 * navigation commands to whichever sub-app is open. Start skips setup while the product launcher
 * scene is loaded; otherwise InitSettings loads server objects and waits until SceneCamera is set
 * before running Init3DLP or InitRD, both of which use the camera. Scene changes go through
 * IXTELIXSceneLoader, and several of them raise Utilities.appIsQuitting until a delayed call
 * clears it, which changes how OnDestroy handlers such as DoNotDestroyData's behave. The sub-app
 * stored in DoNotDestroyData picks the branch in most methods here.
 */
using Battlehub.RTCommon;
using Battlehub.RTEditor;
using Battlehub.RTHandles;
using Nova;
using Nova.UIControls.LayoutElements;
using System;
using System.Collections.Generic;
using System.Globalization;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// This class takes care of the initial setup of the scene and camera by communicating some commands to the rest of the scene.
/// </summary>
public class IXTELIXSceneManager : IXTELIXSingleton<IXTELIXSceneManager>
{

    /// <summary>
    /// Root of the placed objects; StartSceneReset reloads the lift plan scene only when this has
    /// at least one child.
    /// </summary>
    [Header("Jobsite")]
    public GameObject jobsite;


    [HideInInspector]
    CommLineIn mCommandLineIn;

    /// <summary>
    /// Searched for on first use and then cached; the setter ignores any assigned value.
    /// </summary>
    public CommLineIn CommandLineIn
    {
        get
        {
            if (mCommandLineIn == null)
            {
                mCommandLineIn = FindObjectOfType<CommLineIn>();
            }
            return mCommandLineIn;
        }
        set { }
    }


    [Header("Version Control")]
    public GameObject versionWarning;
    /// <summary>
    /// Compared with the value passed to StartSceneReset to decide whether versionWarning is shown.
    /// </summary>
    public string versionID;

    [HideInInspector]
    public bool nameEntered;

    [HideInInspector]
    public string userName;

    [Header("Corporate Account Blockers")]
    public List<GameObject> coporateAccountBlockers;
    public List<GameObject> coporateAccountBlockerMessages;


    private _3DLPMenuDialog m_3DLPMenuDialog;
    private _3DLPMenuDialogNova m_3DLPMenuDialogNova;
    private RiggingMenuDialog m_RiggingMenuDialog;
    private RTEAppearance m_RTEAppearance;

    public Camera SceneCamera { get; set; }
    public SceneGizmo SceneGizmo { get; set; }
    public RuntimeWindow SceneWindow { get; set; }

    /// <summary>
    /// Starts locked; ToggleLockCamera flips it.
    /// </summary>
    public bool CameraLock { get; set; } = true;

    /// <summary>
    /// Each lazy lookup searches the scene only while its cached reference is null, and a destroyed
    /// Unity object compares equal to null, so a replacement is found again after a scene load.
    /// </summary>
    public _3DLPMenuDialog LPMenuDialog
    {
        get
        {
            if (m_3DLPMenuDialog == null)
            {
                m_3DLPMenuDialog = GameObject.FindObjectOfType<_3DLPMenuDialog>();
            }
            return m_3DLPMenuDialog;
        }
    }

    public GameObject MasterCleared { get; set; }
    public GameObject MasterRemoved { get; set; }

    public _3DLPMenuDialogNova LPMenuDialogNova
    {
        get
        {
            if (m_3DLPMenuDialogNova == null)
            {
                m_3DLPMenuDialogNova = GameObject.FindObjectOfType<_3DLPMenuDialogNova>();
            }
            return m_3DLPMenuDialogNova;
        }
    }

    public RiggingMenuDialog RDMenuDialog
    {
        get
        {
            if (m_RiggingMenuDialog == null)
            {
                m_RiggingMenuDialog = GameObject.FindObjectOfType<RiggingMenuDialog>();
            }
            return m_RiggingMenuDialog;
        }
    }

    /// <summary>
    /// The menu dialog of the sub-app open in the scene (3DLP, Rigging Designer, GalraTix ...).
    /// </summary>
    public MenuDialogBase ActiveDialog
    {
        // Not cached: every read searches the scene and returns the first MenuDialogBase found, or
        // null if there is none.
        get { return GameObject.FindObjectOfType<MenuDialogBase>(); }
    }

    public RTEAppearance RTEAppearance
    {
        get
        {
            if (m_RTEAppearance == null)
            {
                m_RTEAppearance = GameObject.FindObjectOfType<RTEAppearance>();
            }
            return m_RTEAppearance;
        }
        // Assigning null makes the next read search the scene again.
        set
        {
            m_RTEAppearance = value;
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        // The launcher scene has no plan scene to set up, so initialization is skipped while it is
        // loaded.
        if (SceneManager.GetSceneByName(Scenes._ProductLauncherNova.ToString()).isLoaded)
        {
            return;
        }

        InitSettings();
    }

    public void InitSettings()
    {
        ServerObjectsManager.Instance.LoadDTOObjectsData();

        // The second lambda passed to DelayFunctionUntil is true while SceneCamera is still null;
        // Init3DLP and InitRD both dereference the camera, so neither may run before it is set.
        switch (DoNotDestroyData.Instance.ActiveSubApp)
        {
            case SubApps._RiggingDesigner:
                FunctionDelayer.Instance.DelayFunctionUntil(() => InitRD(), () => !SceneCameraLoaded());
                break;
            // GalraTix gets no init here, so neither SceneCamera nor the plan state is touched.
            case SubApps._GalraTix:
                // Nothing to set up because in LV
                break;
            // Covers None and any other sub-app, so returning to the lift plan with the sub-app
            // set to None leads to Init3DLP.
            default:
                FunctionDelayer.Instance.DelayFunctionUntil(() => Init3DLP(), () => !SceneCameraLoaded());
                break;
        }

    }

    public bool SceneCameraLoaded()
    {
        return SceneCamera != null;
    }

    private void Init3DLP()
    {
        // A mask of -1 has every bit set, so the camera renders every layer.
        SceneCamera.cullingMask = -1;

        // A plan that is already open is left as it is, and neither the reopen logic nor the
        // Getting Started dialog runs.
        if (LiftPlanManager.LiftPlanCurrentlyLoaded)
        {
            return;
        }


        // A plan name left by GalraTix is opened once, then cleared so it is not reopened on the
        // next init.
        if (!string.IsNullOrEmpty(LiftPlanManager.GalraTixPlanName) && DoNotDestroyData.Instance.ActiveSubApp != SubApps._GalraTix)
        {
            FindObjectOfType<LiftPlanManager>().OpenLiftPlanOnServer(LiftPlanManager.GalraTixPlanName);
            LiftPlanManager.GalraTixPlanName = string.Empty;

            ProgressDialog.CreateNew("Loading Lift Plan", "Loading lift plan from the server.").HideStopButton(true).StartSpin().HidePercentText(true).CloseWhenDoneLoadingAssets();
            return;
        }             

        // The same hand-off as GalraTix above for a plan name left by Rigging Designer: it is
        // opened once and then cleared.
        if (!string.IsNullOrEmpty(LiftPlanManager.RiggingDesignerPlanName) && DoNotDestroyData.Instance.ActiveSubApp != SubApps._RiggingDesigner)
        {
            FindObjectOfType<LiftPlanManager>().OpenLiftPlanOnServer(LiftPlanManager.RiggingDesignerPlanName);
            LiftPlanManager.RiggingDesignerPlanName = string.Empty;
            ProgressDialog.CreateNew("Loading Lift Plan", "Loading lift plan from the server.").HideStopButton(true).StartSpin().HidePercentText(true).CloseWhenDoneLoadingAssets();
            return;
        }       
        else
        {
            // With no plan loaded and no hand-off name, the user must pick Load Plan or New Plan
            // before doing anything else.
            DialogPopUp.CreateNew("", "Getting Started").
            AddButton(() => FindObjectOfType<LiftPlanManager>().OpenLoadLiftPlanDialog(), "Load Plan", true).
            AddButton(() => OpenNewScene(), "New Plan", true).
            SetWidth(250).
            SetHeight(100).
            CenterButtons().
            HideDoNotShow().
            HideCloseButton();
        }
    }
 
    public void InitRD()
    {
        SceneCamera.cullingMask = -1;
        // Runs before any of the preference reads below.
        PlayerPrefsUtil.ClearPrefsForNewSession();

        A1ABHUtils.IncrementValue = PlayerPrefsUtil.GetFloat("IncrementValue", 5f);
        // Hardware dimension display is reset to off on every Rigging Designer init.
        PlayerPrefsUtil.SetBool("toggleAllHardwareDimensions", false);

        IXTELIXSingleton<IXTELIXGrid>.Instance.SetGridSeeThrough(PlayerPrefsUtil.GetBool("showSeeThrough", false));
        IXTELIXSingleton<IXTELIXGrid>.Instance.SetLineXColor(PlayerPrefsUtil.GetColor("xLinesColor", Color.black));
        IXTELIXSingleton<IXTELIXGrid>.Instance.SetLineZColor(PlayerPrefsUtil.GetColor("zLinesColor", Color.black));
        IXTELIXSingleton<IXTELIXGrid>.Instance.SetGridThickness(PlayerPrefsUtil.GetInt("gridThickness", 2));

        // The settings JSON is built by string concatenation. Floats use InvariantCulture so the
        // decimal separator stays a dot under any locale, which keeps the JSON valid. Booleans are
        // lowercased because bool.ToString gives True or False, and ToHtmlStringRGB yields six hex
        // digits with no alpha, so colors read as #RRGGBB.
        CommandLineIn.EditSettings(
              "{\"Units\":" + PlayerPrefsUtil.GetInt("Units", 0)
            + ",\"Ground\":" + PlayerPrefsUtil.GetInt("ground", 3)
            + ",\"Sky\":" + PlayerPrefsUtil.GetInt("sky", 4)

            + ",\"strFontColor\":\"#000000\",\"FontSize\":5.0"
            + ",\"ShowGrid\":" + PlayerPrefsUtil.GetBool("showGrid", true).ToString().ToLower()
            + ",\"ShowGridLabels\":" + PlayerPrefsUtil.GetBool("showGridLabels", true).ToString().ToLower()
            + ",\"GridSpacing\":5.0"
            + ",\"ShowJobsiteOrigin\":" + PlayerPrefsUtil.GetBool("showOrigin", true).ToString().ToLower()
            + ",\"ShowJobsiteOriginY\":" + PlayerPrefsUtil.GetBool("showOriginY", false).ToString().ToLower()
            + ",\"DimensionMode\":0"

            + ",\"Zoom\":0.0"
            + ",\"sFeet\":\"&#39;\""
            + ",\"sMeters\":\" m\""

            + ",\"Shadows\":false"
            + ",\"ShowAxes\":false"
            + ",\"ShowCranes\":true"
            + ",\"NumberFormat\":0"
            + ",\"LanguageCode\":\"en\""

            + ",\"IsCorporateAccount\":true"
            + ",\"CheckClearances\":false"
            + ",\"CheckCraneToCraneClearances\":false"

            + ",\"DimensionZoomWithCamera\":false"
            + ",\"DimensionBackground\":true"

            + ",\"DimensionLineColor\":\"#" + ColorUtility.ToHtmlStringRGB(PlayerPrefsUtil.GetColor(PlayerPrefsUtil.DimensionLineColorPrefKey, Color.black)) + "\""
            + ",\"DimensionLineWidth\":" + PlayerPrefsUtil.GetFloat(PlayerPrefsUtil.DimensionLineSizePrefKey, 0.02f).ToString(CultureInfo.InvariantCulture) + ""

            + ",\"DimensionTextColor\":\"#" + ColorUtility.ToHtmlStringRGB(PlayerPrefsUtil.GetColor(PlayerPrefsUtil.DimensionTextColorPrefKey, Color.black)) + "\""
            + ",\"DimensionTextSize\":" + PlayerPrefsUtil.GetFloat(PlayerPrefsUtil.DimensionTextSizePrefKey, 0f).ToString(CultureInfo.InvariantCulture) + ""

            + ",\"ClearanceLineColor\":\"#008000\""
            + ",\"ClearanceLineWidth\":0.43"
            
            + ",\"ClearanceTextColor\":\"#000000\""
            + ",\"ClearanceTextSize\":0.0"

            + ",\"RiggingLineColor\":\"#" + ColorUtility.ToHtmlStringRGB(PlayerPrefsUtil.GetColor(PlayerPrefsUtil.RiggingLineColorPrefKey, Color.black)) + "\""
            + ",\"RiggingLineWidth\":" + PlayerPrefsUtil.GetFloat(PlayerPrefsUtil.RiggingLineSizePrefKey, 0.02f).ToString(CultureInfo.InvariantCulture) + ""

            + ",\"RiggingTextColor\":\"#" + ColorUtility.ToHtmlStringRGB(PlayerPrefsUtil.GetColor(PlayerPrefsUtil.RiggingTextColorPrefKey, Color.black)) + "\""
            + ",\"RiggingTextSize\":" + PlayerPrefsUtil.GetFloat(PlayerPrefsUtil.RiggingTextSizePrefKey, 0f).ToString(CultureInfo.InvariantCulture) + ""
            + "}"
         );

        // App-level overlay settings use the same #RRGGBB color form; text sizes default to 7 and
        // line widths to 2, while clearance uses 5 for both.
        SettingsManager.Instance.CurrentAppSettings.appRiggingTextColor = "#" + ColorUtility.ToHtmlStringRGB(PlayerPrefsUtil.GetColor(PlayerPrefsUtil.AppRiggingTextColorPrefKey, Color.black));
        SettingsManager.Instance.CurrentAppSettings.appRiggingLineColor = "#" + ColorUtility.ToHtmlStringRGB(PlayerPrefsUtil.GetColor(PlayerPrefsUtil.AppRiggingLineColorPrefKey, Color.black));
        SettingsManager.Instance.CurrentAppSettings.appRiggingTextSize = PlayerPrefsUtil.GetInt(PlayerPrefsUtil.AppRiggingTextSizePrefKey, 7);
        SettingsManager.Instance.CurrentAppSettings.appRiggingLineWidth = PlayerPrefsUtil.GetInt(PlayerPrefsUtil.AppRiggingLineSizePrefKey, 2);

        SettingsManager.Instance.CurrentAppSettings.appDimensionTextColor = "#" + ColorUtility.ToHtmlStringRGB(PlayerPrefsUtil.GetColor(PlayerPrefsUtil.AppDimensionTextColorPrefKey, Color.black));
        SettingsManager.Instance.CurrentAppSettings.appDimensionLineColor = "#" + ColorUtility.ToHtmlStringRGB(PlayerPrefsUtil.GetColor(PlayerPrefsUtil.AppDimensionLineColorPrefKey, Color.black));
        SettingsManager.Instance.CurrentAppSettings.appDimensionTextSize = PlayerPrefsUtil.GetInt(PlayerPrefsUtil.AppDimensionTextSizePrefKey, 7);
        SettingsManager.Instance.CurrentAppSettings.appDimensionLineWidth = PlayerPrefsUtil.GetInt(PlayerPrefsUtil.AppDimensionLineSizePrefKey, 2);

        SettingsManager.Instance.CurrentAppSettings.appClearanceTextColor = "#" + ColorUtility.ToHtmlStringRGB(PlayerPrefsUtil.GetColor(PlayerPrefsUtil.AppClearanceTextColorPrefKey, Color.black));
        SettingsManager.Instance.CurrentAppSettings.appClearanceLineColor = "#" + ColorUtility.ToHtmlStringRGB(PlayerPrefsUtil.GetColor(PlayerPrefsUtil.AppClearanceLineColorPrefKey, Color.black));
        SettingsManager.Instance.CurrentAppSettings.appClearanceTextSize = PlayerPrefsUtil.GetInt(PlayerPrefsUtil.AppClearanceTextSizePrefKey, 5);
        SettingsManager.Instance.CurrentAppSettings.appClearanceLineWidth = PlayerPrefsUtil.GetInt(PlayerPrefsUtil.AppClearanceLineSizePrefKey, 5);

        // File IO is initialized last, after the settings above are applied.
        FindObjectOfType<IXTELIXFileIO>().Init();
    }

    /// <summary>
    /// Example: with versionID "a" and an argument of "b", the warning is shown; the reload happens
    /// independently whenever the jobsite holds children.
    /// </summary>
    public void StartSceneReset(string _versionID)
    {
        if (versionID != _versionID)
        {
            versionWarning.SetActive(true);
        }
        else
        {
            versionWarning.SetActive(false);
        }
        if (jobsite.transform.childCount > 0)
        {
            IXTELIXSingleton<IXTELIXSceneLoader>.Instance.LoadScene(Scenes._3DLiftPlanNova.ToString());
        }
    }

    /// <summary>
    /// Passing true activates every blocker and hides every message; passing false does the
    /// reverse. Both lists must be non-null.
    /// </summary>
    public void CoporateAccountBlockers(bool corporateAccountEnabled)
    {
        for (int i = 0; i < coporateAccountBlockers.Count; i++)
        {
            coporateAccountBlockers[i].SetActive(corporateAccountEnabled);
        }
        for (int i = 0; i < coporateAccountBlockerMessages.Count; i++)
        {
            coporateAccountBlockerMessages[i].SetActive(!corporateAccountEnabled);
        }

    }

    public void ToggleLockCamera()
    {
        CameraLock = !CameraLock;
    }

    /// <summary>
    /// In Rigging Designer this opens the SETTINGS page, as OpenSettingsMenu and OpenShareMenu also
    /// do; OpenExportMenu does nothing there.
    /// </summary>
    public void OpenLiftPlanInfoMenu()
    {
        if (DoNotDestroyData.Instance.ActiveSubApp == SubApps._RiggingDesigner)
        {
            RDMenuDialog.RiggingMenu = RiggingMenuDialog.RiggingMenus.SETTINGS;
        }
        else
        {
            GlobalSettings.MenuData.LiftPlanInfo.LoadMenu();
        }
    }

    public void OpenSettingsMenu()
    {
        if (DoNotDestroyData.Instance.ActiveSubApp == SubApps._RiggingDesigner)
        {
            RDMenuDialog.RiggingMenu = RiggingMenuDialog.RiggingMenus.SETTINGS;
        }
        else
        {
            GlobalSettings.MenuData.Settings.LoadMenu();
        }
    }

    public void OpenPreferencesMenu()
    {
        GlobalSettings.MenuData.Preferences.LoadMenu();
    }

    public void OpenPrintMenu()
    {
        if (DoNotDestroyData.Instance.ActiveSubApp == SubApps._RiggingDesigner)
        {
            RDMenuDialog.RiggingMenu = RiggingMenuDialog.RiggingMenus.PRINT;
        }
        else
        {
            GlobalSettings.MenuData.Print.LoadMenu();
        }
    }

    public void OpenShareMenu()
    {
        if (DoNotDestroyData.Instance.ActiveSubApp == SubApps._RiggingDesigner)
        {
            RDMenuDialog.RiggingMenu = RiggingMenuDialog.RiggingMenus.SETTINGS;
        }
        else
        {
            GlobalSettings.MenuData.Share.LoadMenu();
        }
    }

    public void OpenExportMenu()
    {
        if (DoNotDestroyData.Instance.ActiveSubApp != SubApps._RiggingDesigner)
        {
            GlobalSettings.MenuData.Export.LoadMenu();
        }
    }

    

    /// <summary>
    /// In Rigging Designer the user confirms a data-loss warning that runs LoadNewScene; the last
    /// argument is keyed by the active scene name plus NewPlan. Other sub-apps open the create-plan
    /// dialog instead.
    /// </summary>
    public void OpenNewScene()
    {
        if (DoNotDestroyData.Instance.ActiveSubApp == SubApps._RiggingDesigner)
        {
            GlobalDialogs.CustomWarningDialog("New Plan", "Starting a new plan will erase any unsaved changes to your current plan",
                LoadNewScene,
                GlobalDialogs.Cancel,
                SceneManager.GetActiveScene().name+"NewPlan");
        }
        else
        {
            FindObjectOfType<CreateLiftPlanManager>().OpenCreateNewLiftPlanDialog();
        }
    }

    public void LoadNewScene()
    {
        // Rigging Designer clears its scene in place and shows the load setup menu without loading
        // any scene.
        if (DoNotDestroyData.Instance.ActiveSubApp == SubApps._RiggingDesigner)
        {
            Rigging.RiggingController.Instance.ClearEntireRiggingScene();
            RiggingMenuDialog riggingMenuDialog = FindObjectOfType<RiggingMenuDialog>();
            riggingMenuDialog.RiggingMenu = RiggingMenuDialog.RiggingMenus.ADVANCE_LOAD_SETUP;
            riggingMenuDialog.ReloadActiveMenu();
            return;
        }
        // appIsQuitting stays true while the jobsite children are destroyed and the scene loads,
        // and a delayed call with delay 0 clears it afterwards.
        Utilities.appIsQuitting = true;
        Utilities.DestroyChildren(Jobsite.Instance.gameObject);
        IXTELIXSingleton<IXTELIXSceneLoader>.Instance.LoadScene(Scenes._3DLiftPlanNova.ToString());
        IXTELIXSingleton<FunctionDelayer>.Instance.DelayFunction(() => Utilities.appIsQuitting = false, 0);        
    }

    public void QuitApp()
    {
        Application.Quit();
    }


    void OnApplicationQuit()
    {
        // This stops only the coroutines started by this component.
        StopAllCoroutines();
        Utilities.appIsQuitting = true;
    }

    public void QuitToLauncher()
    {
        // DoNotDestroyData.CheckID also calls this on a forced logout, so in Rigging Designer that
        // logout waits behind the save warning.
        if (DoNotDestroyData.Instance.ActiveSubApp == SubApps._RiggingDesigner)
        {
            DialogPopUp.CreateNew("Warning: Make sure you saved your work before leaving!", "Save Work Warning").AddButton(() => OnConfirmQuitToLauncher(), "Continue", true).AddCloseButton("Cancel");
        }
        else
        {
            // Clearing the hand-off name keeps Init3DLP from reopening the plan on the next init.
            LiftPlanManager.GalraTixPlanName = "";
            FindObjectOfType<LiftPlanManager>().CloseCurrentLiftPlanOnServer();
            OnConfirmQuitToLauncher();
        }
    }

    void OnConfirmQuitToLauncher()
    {
        // The flag makes destroyed objects behave as on app exit (DoNotDestroyData stops session
        // monitoring), then the delayed call clears it.
        Utilities.appIsQuitting = true;
        IXTELIXSingleton<IXTELIXSceneLoader>.Instance.LoadScene(Scenes._ProductLauncherNova.ToString());
        IXTELIXSingleton<FunctionDelayer>.Instance.DelayFunction(() => Utilities.appIsQuitting = false, 0);
    }


    public void ReturnToLiftPlan()
    {
        if (DoNotDestroyData.Instance.ActiveSubApp == SubApps._RiggingDesigner)
        {
            DialogPopUp.CreateNew("Warning: Make sure you saved your work before leaving!", "Save Work Warning").AddButton(() => OnConfirmReturnToLiftPlan(), "Continue", true).AddCloseButton("Cancel");
        }
        else
        {
            OnConfirmReturnToLiftPlan();
        }
    }

    void OnConfirmReturnToLiftPlan()
    {
        // Setting None makes InitSettings take its default branch in the reloaded lift plan scene.
        DoNotDestroyData.Instance.SetActiveSubApp(SubApps.None);

        IXTELIXSingleton<IXTELIXSceneLoader>.Instance.LoadScene(Scenes._3DLiftPlanNova.ToString());
    }

    public void ResetLVScene()
    {
        // The sub-app is cleared before the loading screen prefab from Resources is created and
        // told to reset GalraTix.
        DoNotDestroyData.Instance.SetActiveSubApp(SubApps.None);
        GameObject tempGO = Instantiate(Resources.Load("LV_LoadingScreen") as GameObject);
        tempGO.GetComponent<GalraTix.LV_LoadingScreen>().ResetGalraTix();
    }

    void OnApplicationFocus(bool hasFocus)
    {
        // Mirrors the focus state into Utilities.appIsFocused for code elsewhere that reads it.
        Utilities.appIsFocused = hasFocus;
    }

    void OnApplicationPause(bool pauseStatus)
    {
    }
}
