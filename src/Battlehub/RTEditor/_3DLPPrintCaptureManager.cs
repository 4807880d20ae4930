/*
 * Shows the server's print-capture progress and lets the user choose a background and image type
 * that are sent back to the server. The server state arrives through UpdateMenu as a
 * PrintCaptureParameter, which sets the button states, the image counter and the two enum
 * properties. When either enum editor finishes editing, SendUpdatesAtEndOfFrame runs, and
 * GetUpdatedParameter writes the current enum values into that same parameter object. Init must
 * run before OnEnable requests any refresh.
 */
using Battlehub.RTCommon;
using Battlehub.RTEditor;
using Battlehub.Utils;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Battlehub.RTEditor
{
  public class _3DLPPrintCaptureManager : NetworkedPanelManager
  {
    /// <summary>
    /// Created on first read, so GetUpdatedParameter can still return an object before any
    /// UpdateMenu has arrived.
    /// </summary>
    private PrintCaptureParameter panelParameter;
    private PrintCaptureParameter PanelParameter
    {
      get
      {
        if (panelParameter == null) { panelParameter = new PrintCaptureParameter(); }
        return panelParameter;
      }
      set { panelParameter = value; }
    }
    [SerializeField] TextMeshProUGUI imageNumberText;
    [SerializeField] Button screenShotButton;
    [SerializeField] Button openPrint;

    [Header("Editors")]
    [SerializeField] EnumEditor m_Background;
    [SerializeField] EnumEditor m_ImageType;

    /// <summary>
    /// The enum order is the integer sent to and read from the server, so White is 0 and Color is
    /// 1; reordering members changes the meaning of stored values.
    /// </summary>
    public enum BackgroundEnums
    {
      White,
      Color
    }

    public enum ImageTypeEnums {
      LiftPlan,
      RiggingDesign
    }

    BackgroundEnums background;
    public BackgroundEnums Background
    {
      get { return background; }
      set { background = value; }
    }

    ImageTypeEnums imageType;
    public ImageTypeEnums ImageType
    {
      get { return imageType; }
      set { imageType = value; }
    }

    public override void InitInspectors()
    {
      base.InitInspectors();
      // Reassigns the serialized editors with the editors bound to the property names; a failed
      // cast leaves null, which SetupInputFieldListeners would then dereference.
      m_Background = FindPropertyEditor(nameof(Background)) as EnumEditor;
      m_ImageType = FindPropertyEditor(nameof(ImageType)) as EnumEditor;
    }

    public override void CreateProperties()
    {
      base.CreateProperties();
      BHPropertyUtil.CreateProperty(m_Background, this, Strong.PropertyInfo((_3DLPPrintCaptureManager x) => x.Background), m_localization, "ID_RTEditor_3DLPPrintCaptureManager_3DLPPrintCaptureManager", "Background: ");
      BHPropertyUtil.CreateProperty(m_ImageType, this, Strong.PropertyInfo((_3DLPPrintCaptureManager x) => x.ImageType), m_localization, "ID_RTEditor_3DLPPrintCaptureManager_3DLPPrintCaptureManager", "Image Type: ");
    }

    public override void Init()
    {
      base.Init();
      // Properties must exist before listeners attach to their editors' transforms, and the panel
      // is cleared before the first server update fills it.
      CreateProperties();
      SetupInputFieldListeners();
      ClearPanel();
      RequestServerUpdate();
      initialized = true;
    }

    void OnEnable()
    {
      // Skips the request when the object is enabled before Init has run.
      if (initialized)
      {
        RequestServerUpdate();
      }
    }

    public override void OnDestroy()
    {

    }

    public override void ClearPanel()
    {
      base.ClearPanel();
    }

    public override void UpdatePanel(ObjectDataDisplay _objectDataDisplay)
    {
      base.UpdatePanel(_objectDataDisplay);
    }

    public override void UpdateActiveEditors()
    {
      base.UpdateActiveEditors();
    }

    public override void UpdateEditorValues(bool bTransformOnly = false)
    {
      base.UpdateEditorValues(bTransformOnly);
    }

    public override void UpdateMenu(AbstractParameter _abstractParameter)
    {
      PanelParameter = (PrintCaptureParameter)_abstractParameter;
      // With current 2 and max 3, screenshots stay enabled and the counter shows "Image #2 of 3";
      // with current 4 and max 3, only the print button is enabled.
      screenShotButton.interactable = PanelParameter.currentImageNumber <= PanelParameter.maxImageNumber;
      openPrint.interactable = PanelParameter.currentImageNumber > PanelParameter.maxImageNumber;
      if (openPrint.interactable)
      {
        WebCallsUtil.SetMenuState(EUserModes.View);
      }
      string imageCounterText;
      if (PanelParameter.currentImageNumber <= PanelParameter.maxImageNumber)
      {
        imageCounterText = string.Format("Image #{0} of {1}", PanelParameter.currentImageNumber, PanelParameter.maxImageNumber);
      }
      else
      {
        imageCounterText = "All Images Captured.";
      }
      // A single-image capture hides the counter, although its text is still set.
      imageNumberText.gameObject.SetActive(PanelParameter.maxImageNumber > 1);
      imageNumberText.text = imageCounterText;
      // The integers are cast straight to the enums without range checks.
      Background = (BackgroundEnums)PanelParameter.backgroundColor;
      ImageType = (ImageTypeEnums)PanelParameter.imageType;
    }

    public override string GetURI()
    {
      return URILibrary.PrintCapture();
    }

    public override string GetCommandName()
    {
      return "PrintCaptureCommand";
    }

    public override AbstractParameter GetUpdatedParameter()
    {
      // Mutates the shared parameter in place, so the next UpdateMenu replaces these values.
      PanelParameter.backgroundColor = (int)Background;
      PanelParameter.imageType = (int)ImageType;
      return PanelParameter;
    }

    public void OpenPrintPage()
    {
      Application.OpenURL(URILibrary.Open3DLPLiftPlanPrintPage()); 
    }

    public override void SetupInputFieldListeners()
    {
      base.SetupInputFieldListeners();
      BHPropertyUtil.OnEndEditListenerToEnumField(m_Background.transform, SendUpdatesAtEndOfFrame);
      BHPropertyUtil.OnEndEditListenerToEnumField(m_ImageType.transform, SendUpdatesAtEndOfFrame);
    }

    public void TakeScreenShot()
    {
    }
  }
}
