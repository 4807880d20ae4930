/*
 * Runs the print mode that frames a screenshot area and prepares the scene for capture.
 * TreatRequestImageCommand stores the incoming command and, unless the command asks for a coloured
 * background, hides the skybox and terrain behind a plain white clear colour. It then fits a
 * centred rectangle of the command's aspect ratio to the screen, which OnGUI redraws every GUI
 * pass. ShowPrintPreview and DoPrintSnapshot hand off to the PrintManager, and OnSnapshotTaken
 * undoes the scene changes and returns the user to View mode. The component is enabled only in
 * Print mode; enabling hides the grid labels and disabling restores their saved state.
 */
using Battlehub.RTEditor;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class PrintModeLogic : IXTELIXSingleton<PrintModeLogic>, IUserModeAffected
{
    #region Screenshots
    /// <summary>
    /// Screen-space corners of the current selection, refreshed by SetSelection on every GUI pass
    /// while a command is active.
    /// </summary>
    private Vector3 mStartPrintPos;
    private Vector3 mEndPrintPos;
    private int mOldGround;
    private int mOldSky;
    public GameObject baseTerrain;
    public Camera SceneCamera { get { return IXTELIXSceneManager.Instance.SceneCamera; } }

    #endregion

    #region Private Variables

    /// <summary>
    /// Grid-label visibility captured in OnEnable, so it can be put back after printing and in
    /// OnDisable.
    /// </summary>
    private bool mOldShowGridText = true;
    /// <summary>
    /// The command being served; null until the first request, and OnGUI draws nothing while it is
    /// null.
    /// </summary>
    private RequestImageCommand mTreatedCommand;
    private Vector2 mLastWindowSize;
    #endregion

    #region GUI
    public GUIStyle guiStyle;
    public Texture2D portrait;
    public Texture2D landscape;
    #endregion
    #region Unity Messages

    private void Start()
    {
        SetupSelectionLines();
    }

    private void SetupSelectionLines()
    {
        mLastWindowSize = new Vector2(Screen.width, Screen.height);
    }
    public void SetSelection(Vector3 aStart, Vector3 aFinish)
    {
        mStartPrintPos = aStart;
        mEndPrintPos = aFinish;
        SetupSelectionLines();
    }
    public Battlehub.RTEditor.PrintManager printManager;
    #endregion

    #region Layer Functions
    private void HideGroundAndSky()
    {
        // The settings are captured before the sky, clear flags and terrain change, and the same
        // object is handed back to ChangeSettings afterwards.
        Settings current = SettingsManager.Instance.CurrentSettings;
        IXTELIXSingleton<SkyboxHandler>.Instance.ToggleSkyBox(false);
        SceneCamera.clearFlags = CameraClearFlags.SolidColor;
        SceneCamera.backgroundColor = Color.white;
        baseTerrain.SetActive(false);
        SettingsManager.Instance.ChangeSettings(current);
    }
    private void RevertGroundAndSky()
    {
        Settings current = SettingsManager.Instance.CurrentSettings;
        IXTELIXSingleton<SkyboxHandler>.Instance.ToggleSkyBox(true);
        baseTerrain.SetActive(true);
        // Only the colour is set here; with the Skybox clear flag that follows, the skybox is
        // drawn instead.
        SceneCamera.backgroundColor = new Color32(49, 77, 121, 0);
        SceneCamera.clearFlags = CameraClearFlags.Skybox;
        SettingsManager.Instance.ChangeSettings(current);
    }

    public void ToggleObstructions(bool bActive)
    {
        Debug.Log(string.Format("Hiding Jobite Obstructions for printing: state = {0}",bActive));
        GameObject[] obstructions = GetChildrenOnLayer(Jobsite.Instance.gameObject, "Obstruction");

        for(int i = 0; i < obstructions.Length; ++i)
        {
            obstructions[i].SetActive(bActive);
            foreach(Transform child in obstructions[i].transform)
            {
                // Direct children are switched as well as the obstruction object itself.
                child.gameObject.SetActive(bActive); //need to do this so UI doesn't show up
            }
        }
    }
    /// <summary>
    /// Searches only the parent's direct children. A child is included if its own layer matches, or
    /// if it has exactly one child and that child is on the layer. If the layer name is unknown,
    /// NameToLayer returns -1 and an empty array is returned.
    /// </summary>
    public GameObject[] GetChildrenOnLayer(GameObject parent, string layerName)
    {
        int iLayer = LayerMask.NameToLayer(layerName);
        if (iLayer == -1)
        {
            Debug.LogError("Layer '" + layerName + "' does not exist.");
            return new GameObject[0]; // Retourner un tableau vide
        }

        List<GameObject> listLayeredObjects = new List<GameObject>();
        foreach (Transform child in parent.transform)
        {
            if (child.gameObject.layer == iLayer)
            {
                listLayeredObjects.Add(child.gameObject);
            }
            else if (child.childCount == 1 && child.GetChild(0).gameObject.layer == iLayer)
            {
                listLayeredObjects.Add(child.gameObject);
            }
            
        }

        return listLayeredObjects.ToArray();
    }
    #endregion

    #region Gui Functions

    private void Update()
    {
        if (mLastWindowSize.x != Screen.width || mLastWindowSize.y != Screen.height)
        {
            mLastWindowSize.x = Screen.width;
            mLastWindowSize.y = Screen.height;

        }
    }

    public void EndScreenShot()
    {
        ToggleObstructions(true);
    }
    #endregion

    #region Printing

    public void HideUI()
    {
    }
    public void TreatRequestImageCommand(RequestImageCommand aCommand)
    {
        // If the previous command hid the background, restore it before the new command is
        // applied, so the new command's ColorBackground setting starts from a visible sky and
        // terrain.
        if(mTreatedCommand != null && !mTreatedCommand.ImageParams.ColorBackground)
        {
            RevertGroundAndSky();
        }

        mTreatedCommand = aCommand;
        HideUI();
        UpdateSelectionWithCommand();

        if(!mTreatedCommand.ImageParams.ColorBackground)
        {
            HideGroundAndSky();
        }
    }

    private void UpdateSelectionWithCommand()
    {
        Vector3 selectionSize = ComputeSelectionSize();

        // Centres the rectangle on the screen. For a 1920x1080 screen and a 1611x1060 selection,
        // start is (960-805.5, 540-530) = (154.5, 10) and finish is (1765.5, 1070).
        Vector3 start = new Vector3(Screen.width / 2 - selectionSize.x / 2.0f, Screen.height / 2 - selectionSize.y / 2.0f, 0);
        Vector3 finish = new Vector3(Screen.width / 2 + selectionSize.x / 2.0f, Screen.height / 2 + selectionSize.y / 2.0f, 0);

        SetSelection(start, finish);
    }

    
    void OnGUI()
    {
        if(mTreatedCommand != null)
        {
            // The rectangle is recomputed on every GUI pass, so it follows window resizes and
            // keeps the stored selection in step with what is drawn.
            Vector3 selectionSize = ComputeSelectionSize();

            Vector3 start = new Vector3(Screen.width / 2 - selectionSize.x / 2.0f, Screen.height / 2 - selectionSize.y / 2.0f, 0);
            Vector3 finish = new Vector3(Screen.width / 2 + selectionSize.x / 2.0f, Screen.height / 2 + selectionSize.y / 2.0f, 0);

            GUI.Box(new Rect(start.x, start.y, selectionSize.x, selectionSize.y), "", guiStyle);
            SetSelection(start, finish);
        }
    }

    private Vector3 ComputeSelectionSize()
    {
        float aspectRatio = mTreatedCommand.ImageParams.AspectRatio;
        // Picks the frame texture: landscape for this ratio, and portrait for any other.
        if (aspectRatio == 1.52f)//pixel aspect ratio of backwall for landscape
        {
            guiStyle.normal.background = landscape;
        } else
        {
            guiStyle.normal.background = portrait;
        }
        int tileWidth, tileHeight;

        //if tiles will extend offscreen
        if (aspectRatio * Screen.height > Screen.width - 20) {
            tileWidth = Screen.width - 20;
            tileHeight =(int)(tileWidth / aspectRatio);

        }
        else
        {
            tileHeight = Screen.height - 20;
            tileWidth = (int)(tileHeight * aspectRatio);
        }

        return new Vector3(tileWidth, tileHeight);
    }

    public void ShowPrintPreview()
    {
        printManager.AspectRatio = mTreatedCommand.ImageParams.AspectRatio;
        printManager.SetPrintmode(true);
    }
    public void DoPrintSnapshot()
    {
        printManager.TakeScreenshot();
    }
    #endregion

    private void OnSnapshotTaken()
    {
        printManager.SetPrintmode(false);
        // Unsubscribes itself, so a later snapshot does not run this cleanup again unless it is
        // resubscribed.
        ScreenShot.Instance.OnSnapshotTaken -= OnSnapshotTaken;
        if (!mTreatedCommand.ImageParams.ColorBackground)
        {
            RevertGroundAndSky();
        }
        EndScreenShot();
        // Switching to View mode makes ChangeUserMode disable this component, which triggers
        // OnDisable.
        UserModeHandler.Instance.ChangeMode(EUserModes.View);
        ToggleGridText(mOldShowGridText);
        IXTELIXSingleton<IXTELIXGrid>.Instance.ResizeGrid();
    }

    #region Unity Messages
    private void OnEnable()
    {
        // Nothing is captured if the settings are not available yet, and the grid labels stay as
        // they are.
        if (SettingsManager.Instance == null || SettingsManager.Instance.CurrentSettings == null)
        {
            return;
        }
        mOldShowGridText = SettingsManager.Instance.CurrentSettings.ShowGridLabels;
        ToggleGridText(false);
    }

    private void ToggleGridText(bool aShowVal)
    {
        IXTELIXSingleton<IXTELIXGrid>.Instance.ToggleGridText(aShowVal);
    }

    private void OnDisable()
    {
        ToggleGridText(mOldShowGridText);
        EndScreenShot();
        if (mTreatedCommand != null && !mTreatedCommand.ImageParams.ColorBackground)
        {
            RevertGroundAndSky();
        }
    }

    #endregion

    #region IUserModeAffected
    public void ChangeUserMode(EUserModes aMode)
    {
        // Toggling enabled drives OnEnable and OnDisable, which save and restore the grid-label
        // state.
        enabled = aMode == EUserModes.Print;
    }
    #endregion

}
