namespace NovaEditors
{
using Battlehub.RTEditor;
using Nova;
using NovaSamples.UIControls;
using UnityEngine;
using TMPro;


/// <summary>
/// Class defines how the Advanced Lift Setup Page 3 panel's behaviors, as well as updates the parameter depending on what rigging style
/// the user selects, and then passes it to the <c>AdvancedLiftSetupPg3Command</c> which then packages the parameter to be sent to the server.
/// </summary>
public class _3DLPALSetupPg3PanelManager : NetworkedPanelManager
{
  /// <summary>
  /// A list of input fields that are used within this screen, that when changed, need to be visually wiped of any border colors that they may have.
  /// </summary>
  private TextField[] textFields;

  /// <summary>
  /// Panel parameters used to communicate data to the server when a user select an option.
  /// </summary>
  private AdvancedLiftSetupPg3Parameter panelParameter = null;

  /// <summary>
  /// Gets or sets the Panel parameters used to communicate data to the server when a user select an option.
  /// </summary>
  private AdvancedLiftSetupPg3Parameter PanelParameter
  {
    get
    {
      // Created lazily so a click before the first server response still has a parameter to fill
      // and send.
      if (panelParameter == null)
      {
        panelParameter = new AdvancedLiftSetupPg3Parameter();
      }

      return panelParameter;
    }
    set
    {
      panelParameter = value;
    }
  }

  #region Inspector Editor Inputs

  [Header("Menu Sub Sections")]
  [SerializeField]
  private Transform RiggingDesignerSection;

  [SerializeField]
  private Transform BridleHitchesSection;

  [SerializeField]
  private Transform BasketsAndChokersSection;

  [SerializeField]
  private Transform SnatchBlocksSection;

  [Header("Menu Buttons")]
  [SerializeField]
  private Button ImportRiggingDesignButton;

  [SerializeField]
  private Button OneSlingButton;

  [SerializeField]
  private Button TwoSlingButton;

  [SerializeField]
  private Button ThreeSlingButton;

  [SerializeField]
  private Button FourSlingButton;

  [SerializeField]
  private Button OneSpreaderButton;

  [SerializeField]
  private Button OneSpreaderTwoSlings;

  [SerializeField]
  private Button TwoSpreaderButton;

  [SerializeField]
  private Button TwoSpreaders8PickPointButton;

  [SerializeField]
  private Button ThreeSpreadersButton;

  [SerializeField]
  private Button ThreeSpreadersPerp8PickPointButton;

  [SerializeField]
  private Button ThreeSpreaderPar4PickPointButton;

  [SerializeField]
  private Button ThreeSpreaderPar8PickPointButton;

  [SerializeField]
  private Button Basket1Button1;

  [SerializeField]
  private Button Choker1Button2;

  [SerializeField]
  private Button Spreader1Basket2Button3;

  [SerializeField]
  private Button Spreader1Choker2Button4;

  [SerializeField]
  private Button Basket2Button5;

  [SerializeField]
  private Button Choker2Button6;

  [SerializeField]
  private Button OneSnatchBlock;

  [SerializeField]
  private Button TwoSnatchBlock;

  [SerializeField]
  private Button OneSpreaderTwoSnatchBlock;

  [SerializeField]
  private Button OneSnatchBlockX;

  [SerializeField]
  private Button TwoSnatchBlockX;

  [SerializeField]
  private Button OneSpreaderTwoSnatchBlockX;

  [SerializeField]
  private Button OneSpreaderFourSnatchBlockX;

  [SerializeField]
  private Button ThreeSpreaderTwoSnatchBlockX;

  [SerializeField]
  private Button ThreeSpreaderFourSnatchBlockX;

  [SerializeField]
  private Button OneSpreaderSixSnatchBlockX;

  [SerializeField]
  private Button ThreeSpreaderSixSnatchBlockX;

  [SerializeField]
  private Button ThreeSnatchBlockX;

  [SerializeField]
  private Button SixSnatchBlockX;

  [SerializeField]
  private Button OneSpreaderSixSnatchBlockX2;

  [SerializeField]
  private Button ThreeSpreaderSixSnatchBlockX2;

  [SerializeField]
  private Button ThreeSpeader12SnatchBlock;

  [SerializeField]
  private Button TwoSpreaderFourSnatchBlock;

  [SerializeField]
  private Button BackButton;

  [SerializeField]
  private Button NextButton;

  [Header("Warning Text")]
  [SerializeField]
  private TextBlock RiggingWarningText;

  [SerializeField]
  private TextBlock CorporateAccountText;

  [Header("Import Rigging")]
  [SerializeField]
  MenuPanelSelect ImportRiggingPanel;

  #endregion

  /// <summary>
  /// Subscribe to specified events, currently we need a new parameter response from server, a request was complete and we can send to the server event,
  /// and we also need to subscribe to panel value changes from the user.
  /// </summary>
  private void OnEnable()
  {
    // Collected on every enable with inactive children included, so fields hidden when the panel
    // opens are also wiped by HideFieldVisuals.
    textFields = GetComponentsInChildren<TextField>(true);

    CommLineOut.PostToServerComplete += RequestServerUpdate;
    AdvancedLiftSetupPg3Command.SettingsChanged += UpdateMenu;

    SetupInputFieldListeners();
    // Asks the server for current values as soon as the panel opens, so the warning and locked
    // buttons reflect the server state before any click.
    RequestServerUpdate();

    ImportRiggingDesignButton.Clicked += ImportRiggingPanel.LoadMenu;
    // Each click stores its value in the parameter and immediately sends it, then moves to
    // NextPanel, so a choice never waits for the Next button.
    OneSlingButton.Clicked += () => SetRiggingType(0);
    TwoSlingButton.Clicked += () => SetRiggingType(1);
    // The integer sent for each button is not in screen order (ThreeSling is 5, FourSling is 2);
    // the server reads these exact values, so change a mapping only together with the server.
    ThreeSlingButton.Clicked += () => SetRiggingType(5);
    FourSlingButton.Clicked += () => SetRiggingType(2);
    OneSpreaderButton.Clicked += () => SetRiggingType(3);
    OneSpreaderTwoSlings.Clicked += () => SetRiggingType(4);
    TwoSpreaderButton.Clicked += () => SetRiggingType(6);
    TwoSpreaders8PickPointButton.Clicked += () => SetRiggingType(11);
    ThreeSpreadersButton.Clicked += () => SetRiggingType(7);
    ThreeSpreadersPerp8PickPointButton.Clicked += () => SetRiggingType(10);
    ThreeSpreaderPar4PickPointButton.Clicked += () => SetRiggingType(8);
    ThreeSpreaderPar8PickPointButton.Clicked += () => SetRiggingType(9);
    Basket1Button1.Clicked += () => SetRiggingType(12);
    Choker1Button2.Clicked += () => SetRiggingType(15);
    Spreader1Basket2Button3.Clicked += () => SetRiggingType(14);
    Spreader1Choker2Button4.Clicked += () => SetRiggingType(17);
    Basket2Button5.Clicked += () => SetRiggingType(13);
    Choker2Button6.Clicked += () => SetRiggingType(16);
    OneSnatchBlock.Clicked += () => SetRiggingType(18);
    TwoSnatchBlock.Clicked += () => SetRiggingType(19);
    OneSpreaderTwoSnatchBlock.Clicked += () => SetRiggingType(20);
    OneSnatchBlockX.Clicked += () => SetRiggingType(21);
    TwoSnatchBlockX.Clicked += () => SetRiggingType(22);
    OneSpreaderTwoSnatchBlockX.Clicked += () => SetRiggingType(23);
    OneSpreaderFourSnatchBlockX.Clicked += () => SetRiggingType(24);
    ThreeSpreaderTwoSnatchBlockX.Clicked += () => SetRiggingType(25);
    ThreeSpreaderFourSnatchBlockX.Clicked += () => SetRiggingType(26);
    OneSpreaderSixSnatchBlockX.Clicked += () => SetRiggingType(27);
    ThreeSpreaderSixSnatchBlockX.Clicked += () => SetRiggingType(28);
    ThreeSnatchBlockX.Clicked += () => SetRiggingType(29);
    SixSnatchBlockX.Clicked += () => SetRiggingType(30);
    OneSpreaderSixSnatchBlockX2.Clicked += () => SetRiggingType(31);
    ThreeSpreaderSixSnatchBlockX2.Clicked += () => SetRiggingType(32);
    ThreeSpeader12SnatchBlock.Clicked += () => SetRiggingType(33);
    TwoSpreaderFourSnatchBlock.Clicked += () => SetRiggingType(34);
    BackButton.Clicked += PreviousPanel.LoadMenu;
    NextButton.Clicked += NextPanel.LoadMenu;

    // Lets the top and bottom bar trigger a fresh server request while this panel is visible.
    TopAndBottomBar.NetworkPanelManagerUpdate += RequestServerUpdate;
  }

  /// <summary>
  /// Unsubscribe to specified events, as this instance of the panel can not be seen anymore.
  /// </summary>
  private void OnDisable()
  {
    AdvancedLiftSetupPg3Command.SettingsChanged -= UpdateMenu;
    CommLineOut.PostToServerComplete -= RequestServerUpdate;
    // Click handlers are lambdas, so they cannot be removed with -=; clearing all listeners is
    // what stops a second OnEnable from adding a duplicate handler and sending the choice twice.
    ImportRiggingDesignButton.RemoveAllClickListeners();
    OneSlingButton.RemoveAllClickListeners();
    TwoSlingButton.RemoveAllClickListeners();
    ThreeSlingButton.RemoveAllClickListeners();
    FourSlingButton.RemoveAllClickListeners();
    OneSpreaderButton.RemoveAllClickListeners();
    OneSpreaderTwoSlings.RemoveAllClickListeners();
    TwoSpreaderButton.RemoveAllClickListeners();
    TwoSpreaders8PickPointButton.RemoveAllClickListeners();
    ThreeSpreadersButton.RemoveAllClickListeners();
    ThreeSpreadersPerp8PickPointButton.RemoveAllClickListeners();
    ThreeSpreaderPar4PickPointButton.RemoveAllClickListeners();
    ThreeSpreaderPar8PickPointButton.RemoveAllClickListeners();
    Basket1Button1.RemoveAllClickListeners();
    Choker1Button2.RemoveAllClickListeners();
    Spreader1Basket2Button3.RemoveAllClickListeners();
    Spreader1Choker2Button4.RemoveAllClickListeners();
    Basket2Button5.RemoveAllClickListeners();
    Choker2Button6.RemoveAllClickListeners();
    OneSnatchBlock.RemoveAllClickListeners();
    TwoSnatchBlock.RemoveAllClickListeners();
    OneSpreaderTwoSnatchBlock.RemoveAllClickListeners();
    OneSnatchBlockX.RemoveAllClickListeners();
    TwoSnatchBlockX.RemoveAllClickListeners();
    OneSpreaderTwoSnatchBlockX.RemoveAllClickListeners();
    OneSpreaderFourSnatchBlockX.RemoveAllClickListeners();
    ThreeSpreaderTwoSnatchBlockX.RemoveAllClickListeners();
    ThreeSpreaderFourSnatchBlockX.RemoveAllClickListeners();
    OneSpreaderSixSnatchBlockX.RemoveAllClickListeners();
    ThreeSpreaderSixSnatchBlockX.RemoveAllClickListeners();
    ThreeSnatchBlockX.RemoveAllClickListeners();
    SixSnatchBlockX.RemoveAllClickListeners();
    OneSpreaderSixSnatchBlockX2.RemoveAllClickListeners();
    ThreeSpreaderSixSnatchBlockX2.RemoveAllClickListeners();
    ThreeSpeader12SnatchBlock.RemoveAllClickListeners();
    TwoSpreaderFourSnatchBlock.RemoveAllClickListeners();
    BackButton.RemoveAllClickListeners();
    NextButton.RemoveAllClickListeners();

    // Every subscription made in OnEnable is removed here; a new subscription in OnEnable needs a
    // matching removal, or a hidden panel would keep answering server events.
    TopAndBottomBar.NetworkPanelManagerUpdate -= RequestServerUpdate;
  }

  public override void UpdateMenu(AbstractParameter _abstractParameter)
  {
    // The cast throws if a different parameter type arrives, so SettingsChanged must only deliver
    // AdvancedLiftSetupPg3Parameter here.
    PanelParameter = (AdvancedLiftSetupPg3Parameter)_abstractParameter;

    // yes, like this for now -> there aren't really many situations where you
    // need to HIDE the warning text, only SHOW it

    if (!string.IsNullOrEmpty(PanelParameter.errorMessage))
    {
      RiggingWarningText.Text = PanelParameter.errorMessage;
    }

    // The warning is shown only while the server sends a non-empty errorMessage; an empty or null
    // message hides it and leaves the old text in place.
    RiggingWarningText.gameObject.SetActive(!string.IsNullOrEmpty(PanelParameter.errorMessage));

    // Buttons are only ever disabled here and never re-enabled, so a corporate account sees them
    // interactable only if nothing disabled them earlier on this instance.
    if (!SettingsManager.Instance.CurrentSettings.IsCorporateAccount)
    {
      ToggleOffCorporateOnlyRiggingButtons();
    }

    // Runs after every server update, which includes the request made when the panel is enabled.
    HideFieldVisuals();
  }

  /// <summary>
  /// A non-corporate user only sees the first to riggings panels with their options. Hence this method changes the "Buttons and Chokers" and "Snatch Blocks"
  /// sections to have buttons that cannot be pressed. A corporate account is the only one allowed to use the functionality of these options, hence all other
  /// accounts see the button, but grayed out.
  /// </summary>
  private void ToggleOffCorporateOnlyRiggingButtons()
  {
    CorporateAccountText.gameObject.SetActive(true);

    // Only direct children of the section that carry a Button are disabled; a button nested deeper
    // under a child stays interactable.
    foreach (Transform t in BasketsAndChokersSection)
    {
      if (t.TryGetComponent(out Button b))
      {
        b.Interactable = false;
      }
    }

    foreach (Transform t in SnatchBlocksSection)
    {
      if (t.TryGetComponent(out Button b))
      {
        b.Interactable = false;
      }
    }
  }

  public override string GetURI()
  {
    // This searches for the proper URI to send in the HTTP post.

    return URILibrary.AdvancedLiftSetupPg3();
  }

  public override string GetCommandName()
  {
    // The server needs to know what command to execute, and will read the parameter that is given to it with that command. This
    // is how the server knows what parameter to package into a command before executing it.

    return nameof(AdvancedLiftSetupPg3Command);
  }

  public override AbstractParameter GetUpdatedParameter()
  {
    // Returns the same instance the buttons write to, so what is sent always holds the latest
    // riggingType.
    return PanelParameter;
  }

  public void SetRiggingType(int riggingType)
  {
    // Logic for what riggingType each "rigging preset" button corresponds to in the server code
    // hardcoded until a new program that uses the server is built and we don't have to worry about
    // backwards compatability with our current iPad app multiverse.
    PanelParameter.riggingType = riggingType;
    // The server is sent the parameter with only riggingType changed; other fields keep the values
    // from the last UpdateMenu.
    SendThenMoveTo(NextPanel);
  }

  /// <summary>
  /// This methods wipes the visuals from the various input fields of panels manager that should not stay lingering when the panel is loaded, but
  /// do not have "resets" whenever the user changes values. Think of it like an INPUT field Clear. This is needed because this class instance is
  /// a child GameObject of another panel instance, and hence is reused and kept "open" between panel changes within this panel's category (tab),
  /// and hence is why this method is only used when the panel is initially loaded.
  /// </summary>
  private void HideFieldVisuals()
  {
    foreach (TextField tf in textFields)
    {
      tf.HideAllVisuals();
    }
  }
}
}
