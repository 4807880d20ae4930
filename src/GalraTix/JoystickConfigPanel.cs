/*
 * Edits the controls of the crane chosen in the menus: how many joysticks sit on each side, which
 * physical stick fills each of six slots, each slot's axis and button actions, inversion and
 * deadzone, and crane motion settings. Init reads the active crane id, binds editors to this
 * panel's properties, wires listeners and loads the manager's CraneControlsParameter; disabling or
 * switching cranes saves them back to the server. Completed edits reach the live LVCraneController
 * at once. An Assign button arms a slot, and the next stick movement above assignThreshold fills
 * it, freeing any other slot that held that stick.
 */
using TelveVo;
using Battlehub.RTEditor;
using Battlehub.Utils;
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.InputSystem;

namespace GalraTix
{
    /// <summary>
    /// Every value lives in two places: a backing field that the bound editor reads and writes, and
    /// the crane's CraneControlsParameter, which only LoadCraneControlValues and
    /// SaveCraneControlValues touch. Between those two calls the panel's fields are the working
    /// copy, and the live crane controller is updated from them as each edit completes or each
    /// stick is assigned.
    /// </summary>
    public class JoystickConfigPanel : PanelManager
    {
        /// <summary>
        /// Cached manager reference, filled on first use by the property below.
        /// </summary>
        LVCraneControlManager craneControlManager;
        private LVCraneControlManager CraneControlManager { 
            get
            {
                // `is null` tests the C# reference only, not Unity's overloaded equality, so once
                // a manager has been found the cached reference is kept even if that Unity object
                // is later destroyed. While nothing has been found, every access repeats the
                // FindObjectOfType scene search.
                if( craneControlManager is null)
                {
                    craneControlManager = GameObject.FindObjectOfType<LVCraneControlManager>();
                }
                return craneControlManager;
                
            }
        }
        /// <summary>
        /// Not cached: every read asks the manager for the parameters of the current ActiveCraneID,
        /// so changing that id redirects all later reads and writes. Writing fields through this
        /// property compiles only because CraneControlsParameter is a reference type, so those
        /// writes land on the object GetCraneControls returns.
        /// </summary>
        private CraneControlsParameter CraneControlParameter
        {
            get
            {
                return CraneControlManager.GetCraneControls(this.ActiveCraneID);
            }
        }
        /// <summary>
        /// Crane id used for fetching, saving and resetting parameters and reported in
        /// joystickCountChanged; set in Init and replaced in ActiveCraneChanged.
        /// </summary>
        int ActiveCraneID;

        /// <summary>
        /// Minimum stick deflection, as the magnitude of the action's Vector2, that counts as the
        /// movement completing an assignment; the JoystickNAxis handlers compare against it.
        /// </summary>
        float assignThreshold = 0.25f;

        /// <summary>
        /// Assign-button captions for the three slot states: empty, armed and waiting for a stick,
        /// and holding a stick, where pressing the button removes the assignment (see
        /// SetAssignment).
        /// </summary>
        const string ASSIGN_BUTTONTEXT = "Assign";
        const string ASSIGNING_BUTTONTEXT = "Cancel";
        const string REASSIGN_BUTTONTEXT = "Remove";

        /// <summary>
        /// Helper text shown under an empty slot and under an armed slot; ClearHelperText empties
        /// it once a stick is held.
        /// </summary>
        const string ASSIGN_HELPLER_TEXT = "Press 'Assign' to assign a physical joystick.";
        const string MOVE_JOY_HELPER_TEXT = "Wiggle the physical joystick to finish.";

        /// <summary>
        /// Localization key passed with every editor label in CreateProperties.
        /// </summary>
        const string LOCALIZATION_ID = "ID_RTEditor_JoystickConfigMenuV2_JoystickConfigMenuV2";

        /// <summary>
        /// These six-element arrays are indexed by (int)slot - 1, so their Inspector order must
        /// follow slot order: left 1 to 3, then right 1 to 3. assignText is not serialized;
        /// SetupAssignButtons fills it from the text component under each assign button.
        /// </summary>
        [Header("Assign Buttons")]
        [SerializeField] Button[] assignButtons = new Button[6];
        TextMeshProUGUI[] assignText = new TextMeshProUGUI[6];
        [Header("Helper Text")]
        [SerializeField] TextMeshProUGUI[] helperText = new TextMeshProUGUI[6];
        [SerializeField] TextMeshProUGUI[] joyLabels = new TextMeshProUGUI[6];

        /// <summary>
        /// Buttons 0 to 3 set how many joysticks show on that side. countOnLeft and countOnRight
        /// hold the current counts; SetJoystickLabel reads them to choose the label wording, and
        /// SaveCraneControlValues stores them.
        /// </summary>
        [Header("Number on Left Buttons")]
        [SerializeField] Button leftButton0;
        [SerializeField] Button leftButton1;
        [SerializeField] Button leftButton2;
        [SerializeField] Button leftButton3;
        int countOnLeft;

        [Header("Number on Right Buttons")]
        [SerializeField] Button rightButton0;
        [SerializeField] Button rightButton1;
        [SerializeField] Button rightButton2;
        [SerializeField] Button rightButton3;
        int countOnRight;

        /// <summary>
        /// Slot armed for assignment, or VRJoystickSlot.NONE when idle. AssignJoystick consumes it
        /// and sets it back to NONE, so one stick movement fills at most one slot.
        /// </summary>
        VRJoystickSlot currentAssign;

        /// <summary>
        /// Physical stick held by each slot, VRJoystick.NONE when empty. LoadCraneControlValues
        /// overwrites all six from the stored parameters, so values set in the Inspector only last
        /// until the first load.
        /// </summary>
        [Header("Current Joystick Assignments")]
        [SerializeField] VRJoystick LeftJoystick1;
        [SerializeField] VRJoystick LeftJoystick2;
        [SerializeField] VRJoystick LeftJoystick3;
        [SerializeField] VRJoystick RightJoystick1;
        [SerializeField] VRJoystick RightJoystick2;
        [SerializeField] VRJoystick RightJoystick3;

        /// <summary>
        /// The count setters show or hide these panels; each slider drives the matching deadzone
        /// property through the listeners added in SetupDeadzoneSliders, and the deadzone handlers
        /// move the slider back.
        /// </summary>
        [Header("Joystick Panels")]
        [SerializeField] GameObject LeftJoy1Panel;
        [SerializeField] GameObject LeftJoy2Panel;
        [SerializeField] GameObject LeftJoy3Panel;
        [SerializeField] Slider LeftJoy1DeadzoneSlider;
        [SerializeField] Slider LeftJoy2DeadzoneSlider;
        [SerializeField] Slider LeftJoy3DeadzoneSlider;
        [SerializeField] GameObject RightJoy1Panel;
        [SerializeField] GameObject RightJoy2Panel;
        [SerializeField] GameObject RightJoy3Panel;
        [SerializeField] Slider RightJoy1DeadzoneSlider;
        [SerializeField] Slider RightJoy2DeadzoneSlider;
        [SerializeField] Slider RightJoy3DeadzoneSlider;

        [Header("Reset Buttons")]
        [SerializeField] Button resetCraneSettingsButton;
        [SerializeField] Button resetControlsButton;

        /// <summary>
        /// Input System actions whose CraneJoystick map has one action per physical stick;
        /// subscribed and enabled only while the panel is enabled.
        /// </summary>
        JoystickInputActions joystickActions;

        /// <summary>
        /// Runs before OnEnable on the same object, and OnEnable subscribes to joystickActions, so
        /// the action object has to be created here rather than in Init.
        /// </summary>
        void Awake()
        {
            // Localization service from the Battlehub IOC container; CreateProperties hands it to
            // every editor.
            m_localization = Battlehub.RTCommon.IOC.Resolve<Battlehub.ILocalization>();
            joystickActions = new JoystickInputActions();
        }

        /// <summary>
        /// Resolves editor fields by name through the base class's FindPropertyEditor. The `as`
        /// casts leave a field null when no editor of that name and type is found, and
        /// CreateProperties would then throw on that field. The invert toggles, CabSwingAlarm and
        /// TelescopingType editors are not looked up here and keep their serialized references.
        /// </summary>
        public override void InitInspectors()
        {
            base.InitInspectors();

            m_LJoy1VerticalAxis = FindPropertyEditor("LJoy1VerticalAxis") as EnumEditor;
            m_LJoy1VerticalAxisAlt = FindPropertyEditor("LJoy1VerticalAxisAlt") as EnumEditor;
            m_LJoy1HorzizontalAxis = FindPropertyEditor("LJoy1HorzizontalAxis") as EnumEditor;
            m_LJoy1HorzizontalAxisAlt = FindPropertyEditor("LJoy1HorzizontalAxisAlt") as EnumEditor;
            m_LJoy1Button1 = FindPropertyEditor("LJoy1Button1") as EnumEditor;
            m_LJoy1Button2 = FindPropertyEditor("LJoy1Button2") as EnumEditor;
            m_LJoy1Button3 = FindPropertyEditor("LJoy1Button3") as EnumEditor;
            m_LJoy1Deadzone = FindPropertyEditor("Joy1Deadzone") as NoUnitsFloatEditor;

            m_LJoy2VerticalAxis = FindPropertyEditor("LJoy2VerticalAxis") as EnumEditor;
            m_LJoy2VerticalAxisAlt = FindPropertyEditor("LJoy2VerticalAxisAlt") as EnumEditor;
            m_LJoy2HorizontalAxis = FindPropertyEditor("LJoy2HorizontalAxis") as EnumEditor;
            m_LJoy2HorizontalAxisAlt = FindPropertyEditor("LJoy2HorizontalAxisAlt") as EnumEditor;
            m_LJoy2Button1 = FindPropertyEditor("LJoy2Button1") as EnumEditor;
            m_LJoy2Button2 = FindPropertyEditor("LJoy2Button2") as EnumEditor;
            m_LJoy2Button3 = FindPropertyEditor("LJoy2Button3") as EnumEditor;
            m_LJoy2Deadzone = FindPropertyEditor("LJoy2Deadzone") as NoUnitsFloatEditor;

            m_LJoy3VerticalAxis = FindPropertyEditor("LJoy3VerticalAxis") as EnumEditor;
            m_LJoy3VerticalAxisAlt = FindPropertyEditor("LJoy3VerticalAxisAlt") as EnumEditor;
            m_Joy3HorizontalAxis = FindPropertyEditor("Joy3HorizontalAxis") as EnumEditor;
            m_Joy3HorizontalAxisAlt = FindPropertyEditor("Joy3HorizontalAxisAlt") as EnumEditor;
            m_LJoy3Button1 = FindPropertyEditor("LJoy3Button1") as EnumEditor;
            m_LJoy3Button2 = FindPropertyEditor("LJoy3Button2") as EnumEditor;
            m_LJoy3Button3 = FindPropertyEditor("LJoy3Button3") as EnumEditor;
            m_LJoy3Deadzone = FindPropertyEditor("LJoy3Deadzone") as NoUnitsFloatEditor;

            m_HoistSpeedUp = FindPropertyEditor("HoistSpeedUp") as FPSMPSFloatEditor;
            m_HoistSpeedDown = FindPropertyEditor("HoistSpeedDown") as FPSMPSFloatEditor;
            m_BoomSpeedUp = FindPropertyEditor("BoomSpeedUp") as AngularSpeedFloatEditor;
            m_BoomSpeedDown = FindPropertyEditor("BoomSpeedDown") as AngularSpeedFloatEditor;
            m_TelescopeOutSpeed = FindPropertyEditor("TelescopeOutSpeed") as FPSMPSFloatEditor;
            m_TelescopeInSpeed = FindPropertyEditor("TelescopeInSpeed") as FPSMPSFloatEditor;
            m_CabSwingSpeed = FindPropertyEditor("CabSwingSpeed") as AngularSpeedFloatEditor;
            m_CabSwingAccel = FindPropertyEditor("CabSwingAccel") as AngularAccelerationFloatEditor;
            m_GlideFriction = FindPropertyEditor("CabGlideAngle") as AngularSpeedFloatEditor;
            m_JibSpeedUp = FindPropertyEditor("JibSpeedUp") as AngularSpeedFloatEditor;
            m_JibSpeedDown = FindPropertyEditor("JibSpeedDown") as AngularSpeedFloatEditor;
            m_MaxDriveSpeed = FindPropertyEditor("MaxDriveSpeed") as FPSMPSFloatEditor;
            m_MaxRotationSpeed = FindPropertyEditor("MaxRotationSpeed") as AngularSpeedFloatEditor;
            m_CabFreeSwingToggle = FindPropertyEditor("CabFreeSwingToggle") as BoolEditor;

            m_RJoy1VerticalAxis = FindPropertyEditor("RJoy1VerticalAxis") as EnumEditor;
            m_RJoy1VerticalAxisAlt = FindPropertyEditor("RJoy1VerticalAxisAlt") as EnumEditor;
            m_RJoy1HorzizontalAxis = FindPropertyEditor("RJoy1HorzizontalAxis") as EnumEditor;
            m_RJoy1HorzizontalAxisAlt = FindPropertyEditor("RJoy1HorzizontalAxisAlt") as EnumEditor;
            m_RJoy1Button1 = FindPropertyEditor("RJoy1Button1") as EnumEditor;
            m_RJoy1Button2 = FindPropertyEditor("RJoy1Button2") as EnumEditor;
            m_RJoy1Button3 = FindPropertyEditor("RJoy1Button3") as EnumEditor;
            m_RJoy1Deadzone = FindPropertyEditor("RJoy1Deadzone") as NoUnitsFloatEditor;

            m_RJoy2VerticalAxis = FindPropertyEditor("RJoy2VerticalAxis") as EnumEditor;
            m_RJoy2VerticalAxisAlt = FindPropertyEditor("RJoy2VerticalAxisAlt") as EnumEditor;
            m_RJoy2HorizontalAxis = FindPropertyEditor("RJoy2HorizontalAxis") as EnumEditor;
            m_RJoy2HorizontalAxisAlt = FindPropertyEditor("RJoy2HorizontalAxisAlt") as EnumEditor;
            m_RJoy2Button1 = FindPropertyEditor("RJoy2Button1") as EnumEditor;
            m_RJoy2Button2 = FindPropertyEditor("RJoy2Button2") as EnumEditor;
            m_RJoy2Button3 = FindPropertyEditor("RJoy2Button3") as EnumEditor;
            m_RJoy2Deadzone = FindPropertyEditor("RJoy2Deadzone") as NoUnitsFloatEditor;

            m_RJoy3VerticalAxis = FindPropertyEditor("RJoy3VerticalAxis") as EnumEditor;
            m_RJoy3VerticalAxisAlt = FindPropertyEditor("RJoy3VerticalAxisAlt") as EnumEditor;
            m_RJoy3HorizontalAxis = FindPropertyEditor("RJoy3HorizontalAxis") as EnumEditor;
            m_RJoy3HorizontalAxisAlt = FindPropertyEditor("RJoy3HorizontalAxisAlt") as EnumEditor;
            m_RJoy3Button1 = FindPropertyEditor("RJoy3Button1") as EnumEditor;
            m_RJoy3Button2 = FindPropertyEditor("RJoy3Button2") as EnumEditor;
            m_RJoy3Button3 = FindPropertyEditor("RJoy3Button3") as EnumEditor;
            m_RJoy3Deadzone = FindPropertyEditor("RJoy3Deadzone") as NoUnitsFloatEditor;
        }

        /// <summary>
        /// Binds every editor to one of this panel's public properties, built by
        /// Strong.PropertyInfo from a lambda, together with the localization service, key and
        /// fallback label. Because editors write through those properties, a user edit runs the
        /// property setter; for the six deadzones that setter pushes the value to the crane
        /// controller at once. Every editor field used here must be non-null by this point.
        /// </summary>
        public override void CreateProperties()
        {
            base.CreateProperties();
            m_LJoy1VerticalAxis.CreateProperty(this, Strong.PropertyInfo((JoystickConfigPanel x) => x.LJoy1VerticalAxis), m_localization, LOCALIZATION_ID, "Vertical Axis: ");
            m_LJoy1VerticalAxisAlt.CreateProperty(this, Strong.PropertyInfo((JoystickConfigPanel x) => x.LJoy1VerticalAxisAlt), m_localization, LOCALIZATION_ID, "(Alt.) Vertical Axis: ");
            m_LJoy1HorzizontalAxis.CreateProperty(this, Strong.PropertyInfo((JoystickConfigPanel x) => x.LJoy1HorizontalAxis), m_localization, LOCALIZATION_ID, "Horzizontal Axis: ");
            m_LJoy1HorzizontalAxisAlt.CreateProperty(this, Strong.PropertyInfo((JoystickConfigPanel x) => x.LJoy1HorizontalAxisAlt), m_localization, LOCALIZATION_ID, "(Alt.) Horzizontal Axis: ");
            // Vertical and horizontal invert toggles share the same label text; only their
            // position in the slot's panel tells them apart.
            m_LJoy1VertInvertAxis.CreateProperty(this, Strong.PropertyInfo((JoystickConfigPanel x) => x.LJoy1VertInvertAxis), m_localization, LOCALIZATION_ID, "Invert Axis: ");
            m_LJoy1HorizInvertAxis.CreateProperty(this, Strong.PropertyInfo((JoystickConfigPanel x) => x.LJoy1HorizInvertAxis), m_localization, LOCALIZATION_ID, "Invert Axis: ");
            m_LJoy1Button1.CreateProperty(this, Strong.PropertyInfo((JoystickConfigPanel x) => x.LJoy1Button1), m_localization, LOCALIZATION_ID, "Button 1: ");
            m_LJoy1Button2.CreateProperty(this, Strong.PropertyInfo((JoystickConfigPanel x) => x.LJoy1Button2), m_localization, LOCALIZATION_ID, "Button 2: ");
            m_LJoy1Button3.CreateProperty(this, Strong.PropertyInfo((JoystickConfigPanel x) => x.LJoy1Button3), m_localization, LOCALIZATION_ID, "Button 3: ");
            m_LJoy1Deadzone.CreateProperty(this, Strong.PropertyInfo((JoystickConfigPanel x) => x.LJoy1Deadzone), m_localization, LOCALIZATION_ID, "Deadzone: ");

            m_LJoy2VerticalAxis.CreateProperty(this, Strong.PropertyInfo((JoystickConfigPanel x) => x.LJoy2VerticalAxis), m_localization, LOCALIZATION_ID, "Vertical Axis: ");
            m_LJoy2VerticalAxisAlt.CreateProperty(this, Strong.PropertyInfo((JoystickConfigPanel x) => x.LJoy2VerticalAxisAlt), m_localization, LOCALIZATION_ID, "(Alt.) Vertical Axis: ");
            m_LJoy2HorizontalAxis.CreateProperty(this, Strong.PropertyInfo((JoystickConfigPanel x) => x.LJoy2HorizontalAxis), m_localization, LOCALIZATION_ID, "Horizontal Axis: ");
            m_LJoy2HorizontalAxisAlt.CreateProperty(this, Strong.PropertyInfo((JoystickConfigPanel x) => x.LJoy2HorizontalAxisAlt), m_localization, LOCALIZATION_ID, "(Alt.) Horizontal Axis: ");
            m_LJoy2VertInvertAxis.CreateProperty(this, Strong.PropertyInfo((JoystickConfigPanel x) => x.LJoy2VertInvertAxis), m_localization, LOCALIZATION_ID, "Invert Axis: ");
            m_LJoy2HorizInvertAxis.CreateProperty(this, Strong.PropertyInfo((JoystickConfigPanel x) => x.LJoy2HorizInvertAxis), m_localization, LOCALIZATION_ID, "Invert Axis: ");
            m_LJoy2Button1.CreateProperty(this, Strong.PropertyInfo((JoystickConfigPanel x) => x.LJoy2Button1), m_localization, LOCALIZATION_ID, "Button 1: ");
            m_LJoy2Button2.CreateProperty(this, Strong.PropertyInfo((JoystickConfigPanel x) => x.LJoy2Button2), m_localization, LOCALIZATION_ID, "Button 2: ");
            m_LJoy2Button3.CreateProperty(this, Strong.PropertyInfo((JoystickConfigPanel x) => x.LJoy2Button3), m_localization, LOCALIZATION_ID, "Button 3: ");
            m_LJoy2Deadzone.CreateProperty(this, Strong.PropertyInfo((JoystickConfigPanel x) => x.LJoy2Deadzone), m_localization, LOCALIZATION_ID, "Deadzone: ");

            m_LJoy3VerticalAxis.CreateProperty(this, Strong.PropertyInfo((JoystickConfigPanel x) => x.LJoy3VerticalAxis), m_localization, LOCALIZATION_ID, "Vertical Axis: ");
            m_LJoy3VerticalAxisAlt.CreateProperty(this, Strong.PropertyInfo((JoystickConfigPanel x) => x.LJoy3VerticalAxisAlt), m_localization, LOCALIZATION_ID, "(Alt.) Vertical Axis: ");
            m_Joy3HorizontalAxis.CreateProperty(this, Strong.PropertyInfo((JoystickConfigPanel x) => x.LJoy3HorizontalAxis), m_localization, LOCALIZATION_ID, "Horizontal Axis: ");
            m_Joy3HorizontalAxisAlt.CreateProperty(this, Strong.PropertyInfo((JoystickConfigPanel x) => x.LJoy3HorizontalAxisAlt), m_localization, LOCALIZATION_ID, "(Alt.) Horizontal Axis: ");
            m_LJoy3VertInvertAxis.CreateProperty(this, Strong.PropertyInfo((JoystickConfigPanel x) => x.LJoy3VertInvertAxis), m_localization, LOCALIZATION_ID, "Invert Axis: ");
            m_LJoy3HorizInvertAxis.CreateProperty(this, Strong.PropertyInfo((JoystickConfigPanel x) => x.LJoy3HorizInvertAxis), m_localization, LOCALIZATION_ID, "Invert Axis: ");
            m_LJoy3Button1.CreateProperty(this, Strong.PropertyInfo((JoystickConfigPanel x) => x.LJoy3Button1), m_localization, LOCALIZATION_ID, "Button 1: ");
            m_LJoy3Button2.CreateProperty(this, Strong.PropertyInfo((JoystickConfigPanel x) => x.LJoy3Button2), m_localization, LOCALIZATION_ID, "Button 2: ");
            m_LJoy3Button3.CreateProperty(this, Strong.PropertyInfo((JoystickConfigPanel x) => x.LJoy3Button3), m_localization, LOCALIZATION_ID, "Button 3: ");
            m_LJoy3Deadzone.CreateProperty(this, Strong.PropertyInfo((JoystickConfigPanel x) => x.LJoy3Deadzone), m_localization, LOCALIZATION_ID, "Deadzone: ");

            // Crane motion settings are bound to plain properties, so edits reach the crane
            // components only through the end-edit listeners registered in
            // SetupInputFieldListeners.
            m_HoistSpeedUp.CreateProperty(this, Strong.PropertyInfo((JoystickConfigPanel x) => x.HoistSpeedUp), m_localization, LOCALIZATION_ID, "Hoist Speed Up: ");
            m_HoistSpeedDown.CreateProperty(this, Strong.PropertyInfo((JoystickConfigPanel x) => x.HoistSpeedDown), m_localization, LOCALIZATION_ID, "Hoist Speed Down: ");
            m_BoomSpeedUp.CreateProperty(this, Strong.PropertyInfo((JoystickConfigPanel x) => x.BoomSpeedUp), m_localization, LOCALIZATION_ID, "Boom Speed Up: ");
            m_BoomSpeedDown.CreateProperty(this, Strong.PropertyInfo((JoystickConfigPanel x) => x.BoomSpeedDown), m_localization, LOCALIZATION_ID, "Boom Speed Down: ");
            m_TelescopeInSpeed.CreateProperty(this, Strong.PropertyInfo((JoystickConfigPanel x) => x.TelescopeInSpeed), m_localization, LOCALIZATION_ID, "Telescope In Speed: ");
            m_TelescopeOutSpeed.CreateProperty(this, Strong.PropertyInfo((JoystickConfigPanel x) => x.TelescopeOutSpeed), m_localization, LOCALIZATION_ID, "Telescope Out Speed: ");
            m_CabSwingSpeed.CreateProperty(this, Strong.PropertyInfo((JoystickConfigPanel x) => x.CabSwingSpeed), m_localization, LOCALIZATION_ID, "Cab Swing Speed: ");
            m_CabSwingAccel.CreateProperty(this, Strong.PropertyInfo((JoystickConfigPanel x) => x.CabSwingAccel), m_localization, LOCALIZATION_ID, "Cab Swing Accel: ");
            m_GlideFriction.CreateProperty(this, Strong.PropertyInfo((JoystickConfigPanel x) => x.GlideFriction), m_localization, LOCALIZATION_ID, "Glide Friction: ");
            m_JibSpeedUp.CreateProperty(this, Strong.PropertyInfo((JoystickConfigPanel x) => x.JibSpeedUp), m_localization, LOCALIZATION_ID, "Jib Speed Up: ");
            m_JibSpeedDown.CreateProperty(this, Strong.PropertyInfo((JoystickConfigPanel x) => x.JibSpeedDown), m_localization, LOCALIZATION_ID, "Jib Speed Down: ");
            m_MaxDriveSpeed.CreateProperty(this, Strong.PropertyInfo((JoystickConfigPanel x) => x.MaxDriveSpeed), m_localization, LOCALIZATION_ID, "Max Drive Speed: ");
            m_MaxRotationSpeed.CreateProperty(this, Strong.PropertyInfo((JoystickConfigPanel x) => x.MaxRotationSpeed), m_localization, LOCALIZATION_ID, "Max Rotation Speed: ");
            m_CabFreeSwingToggle.CreateProperty(this, Strong.PropertyInfo((JoystickConfigPanel x) => x.CabFreeSwingToggle), m_localization, LOCALIZATION_ID, "Cab Free Swing: ");
            m_CabSwingAlarm.CreateProperty(this, Strong.PropertyInfo((JoystickConfigPanel x) => x.CabSwingAlarm), m_localization, LOCALIZATION_ID, "Cab Swing Alarm: ");
            m_TelescopingType.CreateProperty(this, Strong.PropertyInfo((JoystickConfigPanel x) => x.TelescopingType), m_localization, LOCALIZATION_ID, "Telescoping Type: ");

            // Right slots are bound exactly like the left ones, to the RJoy properties that load
            // from and save to stored indexes 3 to 5.
            m_RJoy1VerticalAxis.CreateProperty(this, Strong.PropertyInfo((JoystickConfigPanel x) => x.RJoy1VerticalAxis), m_localization, LOCALIZATION_ID, "Vertical Axis: ");
            m_RJoy1VerticalAxisAlt.CreateProperty(this, Strong.PropertyInfo((JoystickConfigPanel x) => x.RJoy1VerticalAxisAlt), m_localization, LOCALIZATION_ID, "(Alt.) Vertical Axis: ");
            m_RJoy1HorzizontalAxis.CreateProperty(this, Strong.PropertyInfo((JoystickConfigPanel x) => x.RJoy1HorizontalAxis), m_localization, LOCALIZATION_ID, "Horzizontal Axis: ");
            m_RJoy1HorzizontalAxisAlt.CreateProperty(this, Strong.PropertyInfo((JoystickConfigPanel x) => x.RJoy1HorizontalAxisAlt), m_localization, LOCALIZATION_ID, "(Alt.) Horzizontal Axis: ");
            m_RJoy1VertInvertAxis.CreateProperty(this, Strong.PropertyInfo((JoystickConfigPanel x) => x.RJoy1VertInvertAxis), m_localization, LOCALIZATION_ID, "Invert Axis: ");
            m_RJoy1HorizInvertAxis.CreateProperty(this, Strong.PropertyInfo((JoystickConfigPanel x) => x.RJoy1HorizInvertAxis), m_localization, LOCALIZATION_ID, "Invert Axis: ");
            m_RJoy1Button1.CreateProperty(this, Strong.PropertyInfo((JoystickConfigPanel x) => x.RJoy1Button1), m_localization, LOCALIZATION_ID, "Button 1: ");
            m_RJoy1Button2.CreateProperty(this, Strong.PropertyInfo((JoystickConfigPanel x) => x.RJoy1Button2), m_localization, LOCALIZATION_ID, "Button 2: ");
            m_RJoy1Button3.CreateProperty(this, Strong.PropertyInfo((JoystickConfigPanel x) => x.RJoy1Button3), m_localization, LOCALIZATION_ID, "Button 3: ");
            m_RJoy1Deadzone.CreateProperty(this, Strong.PropertyInfo((JoystickConfigPanel x) => x.RJoy1Deadzone), m_localization, LOCALIZATION_ID, "Deadzone: ");

            m_RJoy2VerticalAxis.CreateProperty(this, Strong.PropertyInfo((JoystickConfigPanel x) => x.RJoy2VerticalAxis), m_localization, LOCALIZATION_ID, "Vertical Axis: ");
            m_RJoy2VerticalAxisAlt.CreateProperty(this, Strong.PropertyInfo((JoystickConfigPanel x) => x.RJoy2VerticalAxisAlt), m_localization, LOCALIZATION_ID, "(Alt.) Vertical Axis: ");
            m_RJoy2HorizontalAxis.CreateProperty(this, Strong.PropertyInfo((JoystickConfigPanel x) => x.RJoy2HorizontalAxis), m_localization, LOCALIZATION_ID, "Horizontal Axis: ");
            m_RJoy2HorizontalAxisAlt.CreateProperty(this, Strong.PropertyInfo((JoystickConfigPanel x) => x.RJoy2HorizontalAxisAlt), m_localization, LOCALIZATION_ID, "(Alt.) Horizontal Axis: ");
            m_RJoy2VertInvertAxis.CreateProperty(this, Strong.PropertyInfo((JoystickConfigPanel x) => x.RJoy2VertInvertAxis), m_localization, LOCALIZATION_ID, "Invert Axis: ");
            m_RJoy2HorizInvertAxis.CreateProperty(this, Strong.PropertyInfo((JoystickConfigPanel x) => x.RJoy2HorizInvertAxis), m_localization, LOCALIZATION_ID, "Invert Axis: ");
            m_RJoy2Button1.CreateProperty(this, Strong.PropertyInfo((JoystickConfigPanel x) => x.RJoy2Button1), m_localization, LOCALIZATION_ID, "Button 1: ");
            m_RJoy2Button2.CreateProperty(this, Strong.PropertyInfo((JoystickConfigPanel x) => x.RJoy2Button2), m_localization, LOCALIZATION_ID, "Button 2: ");
            m_RJoy2Button3.CreateProperty(this, Strong.PropertyInfo((JoystickConfigPanel x) => x.RJoy2Button3), m_localization, LOCALIZATION_ID, "Button 3: ");
            m_RJoy2Deadzone.CreateProperty(this, Strong.PropertyInfo((JoystickConfigPanel x) => x.RJoy2Deadzone), m_localization, LOCALIZATION_ID, "Deadzone: ");

            m_RJoy3VerticalAxis.CreateProperty(this, Strong.PropertyInfo((JoystickConfigPanel x) => x.RJoy3VerticalAxis), m_localization, LOCALIZATION_ID, "Vertical Axis: ");
            m_RJoy3VerticalAxisAlt.CreateProperty(this, Strong.PropertyInfo((JoystickConfigPanel x) => x.RJoy3VerticalAxisAlt), m_localization, LOCALIZATION_ID, "(Alt.) Vertical Axis: ");
            m_RJoy3HorizontalAxis.CreateProperty(this, Strong.PropertyInfo((JoystickConfigPanel x) => x.RJoy3HorizontalAxis), m_localization, LOCALIZATION_ID, "Horizontal Axis: ");
            m_RJoy3HorizontalAxisAlt.CreateProperty(this, Strong.PropertyInfo((JoystickConfigPanel x) => x.RJoy3HorizontalAxisAlt), m_localization, LOCALIZATION_ID, "(Alt.) Horizontal Axis: ");
            m_RJoy3VertInvertAxis.CreateProperty(this, Strong.PropertyInfo((JoystickConfigPanel x) => x.RJoy3VertInvertAxis), m_localization, LOCALIZATION_ID, "Invert Axis: ");
            m_RJoy3HorizInvertAxis.CreateProperty(this, Strong.PropertyInfo((JoystickConfigPanel x) => x.RJoy3HorizInvertAxis), m_localization, LOCALIZATION_ID, "Invert Axis: ");
            m_RJoy3Button1.CreateProperty(this, Strong.PropertyInfo((JoystickConfigPanel x) => x.RJoy3Button1), m_localization, LOCALIZATION_ID, "Button 1: ");
            m_RJoy3Button2.CreateProperty(this, Strong.PropertyInfo((JoystickConfigPanel x) => x.RJoy3Button2), m_localization, LOCALIZATION_ID, "Button 2: ");
            m_RJoy3Button3.CreateProperty(this, Strong.PropertyInfo((JoystickConfigPanel x) => x.RJoy3Button3), m_localization, LOCALIZATION_ID, "Button 3: ");
            m_RJoy3Deadzone.CreateProperty(this, Strong.PropertyInfo((JoystickConfigPanel x) => x.RJoy3Deadzone), m_localization, LOCALIZATION_ID, "Deadzone: ");
        }

        #region Left Joystick Propterties

        /// <summary>
        /// Each setting pairs a serialized editor (m_ prefix) with a backing field exposed by a
        /// public property of the same meaning. The layout repeats for three left slots, the crane
        /// settings and three right slots.
        /// </summary>
        [Header("Left Joysticks")]
        [SerializeField] EnumEditor m_LJoy1VerticalAxis;
        VRJoystickActions lJoy1VerticalAxis;

        [SerializeField] EnumEditor m_LJoy1VerticalAxisAlt;
        VRJoystickActions lJoy1VerticalAxisAlt;

        [SerializeField] EnumEditor m_LJoy1HorzizontalAxis;
        VRJoystickActions lJoy1HorzizontalAxis;

        [SerializeField] EnumEditor m_LJoy1HorzizontalAxisAlt;
        VRJoystickActions lJoy1HorzizontalAxisAlt;

        [SerializeField] BoolEditor m_LJoy1VertInvertAxis;
        bool ljoy1VertInvertAxis;
        [SerializeField] BoolEditor m_LJoy1HorizInvertAxis;
        bool ljoy1HorizInvertAxis;

        [SerializeField] EnumEditor m_LJoy1Button1;
        VRButtonActions lJoy1Button1;

        [SerializeField] EnumEditor m_LJoy1Button2;
        VRButtonActions lJoy1Button2;

        [SerializeField] EnumEditor m_LJoy1Button3;
        VRButtonActions lJoy1Button3;

        [SerializeField] NoUnitsFloatEditor m_LJoy1Deadzone;
        float lJoy1Deadzone;

        [SerializeField] EnumEditor m_LJoy2VerticalAxis;
        VRJoystickActions lJoy2VerticalAxis;

        [SerializeField] EnumEditor m_LJoy2VerticalAxisAlt;
        VRJoystickActions lJoy2VerticalAxisAlt;

        [SerializeField] EnumEditor m_LJoy2HorizontalAxis;
        VRJoystickActions lJoy2HorizontalAxis;

        [SerializeField] EnumEditor m_LJoy2HorizontalAxisAlt;
        VRJoystickActions lJoy2HorizontalAxisAlt;

        [SerializeField] BoolEditor m_LJoy2VertInvertAxis;
        bool ljoy2VertInvertAxis;
        [SerializeField] BoolEditor m_LJoy2HorizInvertAxis;
        bool ljoy2HorizInvertAxis;
        [SerializeField] EnumEditor m_LJoy2Button1;
        VRButtonActions lJoy2Button1;

        [SerializeField] EnumEditor m_LJoy2Button2;
        VRButtonActions lJoy2Button2;

        [SerializeField] EnumEditor m_LJoy2Button3;
        VRButtonActions lJoy2Button3;

        [SerializeField] NoUnitsFloatEditor m_LJoy2Deadzone;
        float lJoy2Deadzone;

        [SerializeField] EnumEditor m_LJoy3VerticalAxis;
        VRJoystickActions lJoy3VerticalAxis;

        [SerializeField] EnumEditor m_LJoy3VerticalAxisAlt;
        VRJoystickActions lJoy3VerticalAxisAlt;

        [SerializeField] EnumEditor m_Joy3HorizontalAxis;
        VRJoystickActions lJoy3HorizontalAxis;

        [SerializeField] EnumEditor m_Joy3HorizontalAxisAlt;
        VRJoystickActions lJoy3HorizontalAxisAlt;

        [SerializeField] BoolEditor m_LJoy3VertInvertAxis;
        bool ljoy3VertInvertAxis;
        [SerializeField] BoolEditor m_LJoy3HorizInvertAxis;
        bool ljoy3HorizInvertAxis;

        [SerializeField] EnumEditor m_LJoy3Button1;
        VRButtonActions lJoy3Button1;

        [SerializeField] EnumEditor m_LJoy3Button2;
        VRButtonActions lJoy3Button2;

        [SerializeField] EnumEditor m_LJoy3Button3;
        VRButtonActions lJoy3Button3;

        [SerializeField] NoUnitsFloatEditor m_LJoy3Deadzone;
        float lJoy3Deadzone;

        /// <summary>
        /// Axis and button properties only store the value; it reaches the controller when
        /// SetJoystickConfig(slot) or SetButtonConfig(slot) next runs for this slot.
        /// </summary>
        public VRJoystickActions LJoy1VerticalAxis
        {
            get => lJoy1VerticalAxis;
            set =>
                 lJoy1VerticalAxis = value;
        }
        public VRJoystickActions LJoy1VerticalAxisAlt
        {
            get => lJoy1VerticalAxisAlt;
            set =>
                 lJoy1VerticalAxisAlt = value;
        }
        public VRJoystickActions LJoy1HorizontalAxis
        {
            get => lJoy1HorzizontalAxis;
            set => lJoy1HorzizontalAxis = value;
        }
        public VRJoystickActions LJoy1HorizontalAxisAlt
        {
            get => lJoy1HorzizontalAxisAlt;
            set =>
                lJoy1HorzizontalAxisAlt = value;
        }
        /// <summary>
        /// Inversion flags are pushed by OnLJoy1VertInvertAxisChanged and its siblings, which
        /// always send both flags of the slot together.
        /// </summary>
        public bool LJoy1VertInvertAxis
        {
            get => ljoy1VertInvertAxis;
            set =>
                ljoy1VertInvertAxis = value;
        }

        public bool LJoy1HorizInvertAxis
        {
            get => ljoy1HorizInvertAxis;
            set =>
                ljoy1HorizInvertAxis = value;
        }

        public VRButtonActions LJoy1Button1
        {
            get => lJoy1Button1;
            set =>
                lJoy1Button1 = value;
        }
        public VRButtonActions LJoy1Button2
        {
            get => lJoy1Button2;
            set => lJoy1Button2 = value;
        }
        public VRButtonActions LJoy1Button3
        {
            get => lJoy1Button3;
            set => lJoy1Button3 = value;
        }
        /// <summary>
        /// Unlike the other joystick properties this setter acts immediately: it forwards the value
        /// to the controller for LeftJoystick1 and moves the slider. Loading sets LeftJoystick1
        /// before this property, so the loaded deadzone goes to the loaded stick.
        /// </summary>
        public float LJoy1Deadzone
        {
            get => lJoy1Deadzone;
            set
            {
                lJoy1Deadzone = value;
                OnLJoy1DeadzoneChanged();
            }
        }
        public VRJoystickActions LJoy2VerticalAxis
        {
            get => lJoy2VerticalAxis;
            set =>
                 lJoy2VerticalAxis = value;
        }
        public VRJoystickActions LJoy2VerticalAxisAlt
        {
            get => lJoy2VerticalAxisAlt;
            set =>
                 lJoy2VerticalAxisAlt = value;
        }
        public VRJoystickActions LJoy2HorizontalAxis
        {
            get => lJoy2HorizontalAxis;
            set => lJoy2HorizontalAxis = value;
        }
        public VRJoystickActions LJoy2HorizontalAxisAlt
        {
            get => lJoy2HorizontalAxisAlt;
            set =>
                lJoy2HorizontalAxisAlt = value;
        }
        public bool LJoy2VertInvertAxis
        {
            get => ljoy2VertInvertAxis;
            set =>
                ljoy2VertInvertAxis = value;
        }
        public bool LJoy2HorizInvertAxis
        {
            get => ljoy2HorizInvertAxis;
            set =>
                ljoy2HorizInvertAxis = value;
        }
        public VRButtonActions LJoy2Button1
        {
            get => lJoy2Button1;
            set =>
                lJoy2Button1 = value;
        }
        public VRButtonActions LJoy2Button2
        {
            get => lJoy2Button2;
            set => lJoy2Button2 = value;
        }
        public VRButtonActions LJoy2Button3
        {
            get => lJoy2Button3;
            set => lJoy2Button3 = value;
        }
        /// <summary>
        /// Same immediate forwarding as LJoy1Deadzone, aimed at LeftJoystick2 and its slider.
        /// </summary>
        public float LJoy2Deadzone
        {
            get => lJoy2Deadzone;
            set
            {
                lJoy2Deadzone = value;
                OnLJoy2DeadzoneChanged();
            }
        }
        public VRJoystickActions LJoy3VerticalAxis
        {
            get => lJoy3VerticalAxis;
            set =>
                 lJoy3VerticalAxis = value;
        }
        public VRJoystickActions LJoy3VerticalAxisAlt
        {
            get => lJoy3VerticalAxisAlt;
            set =>
                 lJoy3VerticalAxisAlt = value;
        }
        public VRJoystickActions LJoy3HorizontalAxis
        {
            get => lJoy3HorizontalAxis;
            set => lJoy3HorizontalAxis = value;
        }
        public VRJoystickActions LJoy3HorizontalAxisAlt
        {
            get => lJoy3HorizontalAxisAlt;
            set =>
                lJoy3HorizontalAxisAlt = value;
        }
        public bool LJoy3VertInvertAxis
        {
            get => ljoy3VertInvertAxis;
            set =>
                ljoy3VertInvertAxis = value;
        }
        public bool LJoy3HorizInvertAxis
        {
            get => ljoy3HorizInvertAxis;
            set =>
                ljoy3HorizInvertAxis = value;
        }
        public VRButtonActions LJoy3Button1
        {
            get => lJoy3Button1;
            set =>
                lJoy3Button1 = value;
        }
        public VRButtonActions LJoy3Button2
        {
            get => lJoy3Button2;
            set => lJoy3Button2 = value;
        }
        public VRButtonActions LJoy3Button3
        {
            get => lJoy3Button3;
            set => lJoy3Button3 = value;
        }
        /// <summary>
        /// Same immediate forwarding, aimed at LeftJoystick3 and its slider.
        /// </summary>
        public float LJoy3Deadzone
        {
            get => lJoy3Deadzone;
            set
            {
                lJoy3Deadzone = value;
                OnLJoy3DeadzoneChanged();
            }
        }
        #endregion

        #region Crane Propterties
        /// <summary>
        /// Backing values for the crane motion settings. Only HoistSpeedUp and HoistSpeedDown pass
        /// through ConvertIfFeet on their way to a component; the rest are sent as stored.
        /// </summary>
        [Header("Crane Settings")]
        [SerializeField] FPSMPSFloatEditor m_HoistSpeedUp;
        float hoistSpeedUp;
        [SerializeField] FPSMPSFloatEditor m_HoistSpeedDown;
        float hoistSpeedDown;
        [SerializeField] AngularSpeedFloatEditor m_BoomSpeedUp;
        float boomSpeedUp;
        [SerializeField] AngularSpeedFloatEditor m_BoomSpeedDown;
        float boomSpeedDown;
        [SerializeField] FPSMPSFloatEditor m_TelescopeInSpeed;
        float telescopeInSpeed;
        [SerializeField] FPSMPSFloatEditor m_TelescopeOutSpeed;
        float telesccopeOutSpeed;
        [SerializeField] AngularSpeedFloatEditor m_CabSwingSpeed;
        float cabSwingSpeed;
        [SerializeField] AngularAccelerationFloatEditor m_CabSwingAccel;
        float cabSwingAccel;
        [SerializeField] AngularSpeedFloatEditor m_GlideFriction;
        float glideFriction;
        [SerializeField] AngularSpeedFloatEditor m_JibSpeedUp;
        float jibSpeedUp;
        [SerializeField] AngularSpeedFloatEditor m_JibSpeedDown;
        float jibSpeedDown;
        [SerializeField] FPSMPSFloatEditor m_MaxDriveSpeed;
        float maxDriveSpeed;
        [SerializeField] AngularSpeedFloatEditor m_MaxRotationSpeed;
        float maxRotationSpeed;
        [SerializeField] BoolEditor m_CabFreeSwingToggle;
        bool cabFreeSwingToggle;

        [SerializeField] BoolEditor m_CabSwingAlarm;
        bool cabSwingAlarm;

        [SerializeField] EnumEditor m_TelescopingType;
        TelescopingType telescopingType;

        /// <summary>
        /// Component accessors are resolved through CraneController on every use and never cached,
        /// so they always refer to the controller the cranes manager currently reports as active in
        /// menus.
        /// </summary>
        public HoistControl HoistControl
        {
            get
            {
                return this.CraneController.HoistControl;
            }
        }
        public BoomControl BoomControl
        {
            get
            {
                return this.CraneController.BoomControl;
            }
        }
        public CabSwingControl CabSwingControl
        {
            get
            {
                return this.CraneController.CabSwingControl;
            }
        }
        public JibControl JibControl
        {
            get
            {
                return this.CraneController.Jibcontrol1;
            }
        }
        public CraneDrive CraneDrive
        {
            get
            {
                return this.CraneController.CraneDrive;
            }
        }
        public CraneRotate CraneRotate
        {
            get
            {
                return this.CraneController.CraneRotate;
            }
        }
        public TelescopingBoom TelescopingBoom
        {
            get
            {
                return this.CraneController.TelescopingBoom;
            }

        }
        /// <summary>
        /// Looked up separately from ActiveCraneID: stored parameters follow ActiveCraneID, while
        /// live edits go to whichever controller the LVCranesManager singleton reports here at the
        /// moment of the call.
        /// </summary>
        public LVCraneController CraneController
        {
            get
            {
                return IXTELIXSingleton<LVCranesManager>.Instance.ActiveCraneControllerInMenus;
            }
        }
        /// <summary>
        /// Plain stores; LoadCraneControlValues fills them without pushing anything to the crane
        /// components, which receive a value only when its editor fires an end-edit listener.
        /// </summary>
        public float HoistSpeedUp { get => hoistSpeedUp; set => hoistSpeedUp = value; }
        public float HoistSpeedDown { get => hoistSpeedDown; set => hoistSpeedDown = value; }
        public float BoomSpeedUp { get => boomSpeedUp; set => boomSpeedUp = value; }
        public float BoomSpeedDown { get => boomSpeedDown; set => boomSpeedDown = value; }
        public float TelescopeOutSpeed { get => telesccopeOutSpeed; set => telesccopeOutSpeed = value; }
        public float TelescopeInSpeed { get => telescopeInSpeed; set => telescopeInSpeed = value; }
        public float CabSwingSpeed { get => cabSwingSpeed; set => cabSwingSpeed = value; }
        public float CabSwingAccel { get => cabSwingAccel; set => cabSwingAccel = value; }
        public float GlideFriction { get => glideFriction; set => glideFriction = value; }
        public float JibSpeedUp { get => jibSpeedUp; set => jibSpeedUp = value; }
        public float JibSpeedDown { get => jibSpeedDown; set => jibSpeedDown = value; }
        public float MaxDriveSpeed { get => maxDriveSpeed; set => maxDriveSpeed = value; }
        public float MaxRotationSpeed { get => maxRotationSpeed; set => maxRotationSpeed = value; }
        public bool CabSwingAlarm { get => cabSwingAlarm; set => cabSwingAlarm = value; }
        public bool CabFreeSwingToggle { get => cabFreeSwingToggle; set => cabFreeSwingToggle = value; }
        public TelescopingType TelescopingType { get => telescopingType; set => telescopingType = value; }
        #endregion

        #region Right Joystick Properties

        // right joystick 1
        [Header("Right Joysticks")]
        [SerializeField] EnumEditor m_RJoy1VerticalAxis;
        VRJoystickActions rJoy1VerticalAxis;

        [SerializeField] EnumEditor m_RJoy1VerticalAxisAlt;
        VRJoystickActions rJoy1VerticalAxisAlt;

        [SerializeField] EnumEditor m_RJoy1HorzizontalAxis;
        VRJoystickActions rJoy1HorzizontalAxis;

        [SerializeField] EnumEditor m_RJoy1HorzizontalAxisAlt;
        VRJoystickActions rJoy1HorzizontalAxisAlt;


        [SerializeField] BoolEditor m_RJoy1VertInvertAxis;
        bool rjoy1VertInvertAxis;
        [SerializeField] BoolEditor m_RJoy1HorizInvertAxis;
        bool rjoy1HorizInvertAxis;

        [SerializeField] EnumEditor m_RJoy1Button1;
        VRButtonActions rJoy1Button1;

        [SerializeField] EnumEditor m_RJoy1Button2;
        VRButtonActions rJoy1Button2;

        [SerializeField] EnumEditor m_RJoy1Button3;
        VRButtonActions rJoy1Button3;

        [SerializeField] NoUnitsFloatEditor m_RJoy1Deadzone;
        float rJoy1Deadzone;

        // right joystick 2
        [SerializeField] EnumEditor m_RJoy2VerticalAxis;
        VRJoystickActions rJoy2VerticalAxis;

        [SerializeField] EnumEditor m_RJoy2VerticalAxisAlt;
        VRJoystickActions rJoy2VerticalAxisAlt;

        [SerializeField] EnumEditor m_RJoy2HorizontalAxis;
        VRJoystickActions rJoy2HorizontalAxis;

        [SerializeField] EnumEditor m_RJoy2HorizontalAxisAlt;
        VRJoystickActions rJoy2HorizontalAxisAlt;

        [SerializeField] BoolEditor m_RJoy2VertInvertAxis;
        bool rjoy2VertInvertAxis;
        [SerializeField] BoolEditor m_RJoy2HorizInvertAxis;
        bool rjoy2HorizInvertAxis;

        [SerializeField] EnumEditor m_RJoy2Button1;
        VRButtonActions rJoy2Button1;

        [SerializeField] EnumEditor m_RJoy2Button2;
        VRButtonActions rJoy2Button2;

        [SerializeField] EnumEditor m_RJoy2Button3;
        VRButtonActions rJoy2Button3;

        [SerializeField] NoUnitsFloatEditor m_RJoy2Deadzone;
        float rJoy2Deadzone;

        // right joystick 3
        [SerializeField] EnumEditor m_RJoy3VerticalAxis;
        VRJoystickActions rJoy3VerticalAxis;

        [SerializeField] EnumEditor m_RJoy3VerticalAxisAlt;
        VRJoystickActions rJoy3VerticalAxisAlt;

        [SerializeField] EnumEditor m_RJoy3HorizontalAxis;
        VRJoystickActions rJoy3HorizontalAxis;

        [SerializeField] EnumEditor m_RJoy3HorizontalAxisAlt;
        VRJoystickActions rJoy3HorizontalAxisAlt;

        [SerializeField] BoolEditor m_RJoy3VertInvertAxis;
        bool rjoy3VertInvertAxis;
        [SerializeField] BoolEditor m_RJoy3HorizInvertAxis;
        bool rjoy3HorizInvertAxis;

        [SerializeField] EnumEditor m_RJoy3Button1;
        VRButtonActions rJoy3Button1;

        [SerializeField] EnumEditor m_RJoy3Button2;
        VRButtonActions rJoy3Button2;

        [SerializeField] EnumEditor m_RJoy3Button3;
        VRButtonActions rJoy3Button3;

        [SerializeField] NoUnitsFloatEditor m_RJoy3Deadzone;
        float rJoy3Deadzone;

        /// <summary>
        /// Right-side properties mirror the left side; stored indexes 3 to 5 feed RJoy1 to RJoy3.
        /// </summary>
        public VRJoystickActions RJoy1VerticalAxis
        {
            get => rJoy1VerticalAxis;
            set =>
                 rJoy1VerticalAxis = value;
        }
        public VRJoystickActions RJoy1VerticalAxisAlt
        {
            get => rJoy1VerticalAxisAlt;
            set =>
                 rJoy1VerticalAxisAlt = value;
        }
        public VRJoystickActions RJoy1HorizontalAxis
        {
            get => rJoy1HorzizontalAxis;
            set => rJoy1HorzizontalAxis = value;
        }
        public VRJoystickActions RJoy1HorizontalAxisAlt
        {
            get => rJoy1HorzizontalAxisAlt;
            set =>
                rJoy1HorzizontalAxisAlt = value;
        }
        public bool RJoy1VertInvertAxis
        {
            get => rjoy1VertInvertAxis;
            set =>
                rjoy1VertInvertAxis = value;
        }
        public bool RJoy1HorizInvertAxis
        {
            get => rjoy1HorizInvertAxis;
            set =>
                rjoy1HorizInvertAxis = value;
        }
        public VRButtonActions RJoy1Button1
        {
            get => rJoy1Button1;
            set =>
                rJoy1Button1 = value;
        }
        public VRButtonActions RJoy1Button2
        {
            get => rJoy1Button2;
            set => rJoy1Button2 = value;
        }
        public VRButtonActions RJoy1Button3
        {
            get => rJoy1Button3;
            set => rJoy1Button3 = value;
        }
        /// <summary>
        /// Forwards to RightJoystick1 and its slider immediately, like the left deadzones.
        /// </summary>
        public float RJoy1Deadzone
        {
            get => rJoy1Deadzone;
            set
            {
                rJoy1Deadzone = value;
                OnRJoy1DeadzoneChanged();
            }
        }
        public VRJoystickActions RJoy2VerticalAxis
        {
            get => rJoy2VerticalAxis;
            set =>
                 rJoy2VerticalAxis = value;
        }
        public VRJoystickActions RJoy2VerticalAxisAlt
        {
            get => rJoy2VerticalAxisAlt;
            set =>
                 rJoy2VerticalAxisAlt = value;
        }
        public VRJoystickActions RJoy2HorizontalAxis
        {
            get => rJoy2HorizontalAxis;
            set => rJoy2HorizontalAxis = value;
        }
        public VRJoystickActions RJoy2HorizontalAxisAlt
        {
            get => rJoy2HorizontalAxisAlt;
            set =>
                rJoy2HorizontalAxisAlt = value;
        }
        public bool RJoy2VertInvertAxis
        {
            get => rjoy2VertInvertAxis;
            set =>
                rjoy2VertInvertAxis = value;
        }

        public bool RJoy2HorizInvertAxis
        {
            get => rjoy2HorizInvertAxis;
            set =>
                rjoy2HorizInvertAxis = value;
        }

        public VRButtonActions RJoy2Button1
        {
            get => rJoy2Button1;
            set =>
                rJoy2Button1 = value;
        }
        public VRButtonActions RJoy2Button2
        {
            get => rJoy2Button2;
            set => rJoy2Button2 = value;
        }
        public VRButtonActions RJoy2Button3
        {
            get => rJoy2Button3;
            set => rJoy2Button3 = value;
        }
        /// <summary>
        /// Forwards to RightJoystick2 and its slider immediately.
        /// </summary>
        public float RJoy2Deadzone
        {
            get => rJoy2Deadzone;
            set
            {
                rJoy2Deadzone = value;
                OnRJoy2DeadzoneChanged();
            }
        }
        public VRJoystickActions RJoy3VerticalAxis
        {
            get => rJoy3VerticalAxis;
            set =>
                 rJoy3VerticalAxis = value;
        }
        public VRJoystickActions RJoy3VerticalAxisAlt
        {
            get => rJoy3VerticalAxisAlt;
            set =>
                 rJoy3VerticalAxisAlt = value;
        }
        public VRJoystickActions RJoy3HorizontalAxis
        {
            get => rJoy3HorizontalAxis;
            set => rJoy3HorizontalAxis = value;
        }
        public VRJoystickActions RJoy3HorizontalAxisAlt
        {
            get => rJoy3HorizontalAxisAlt;
            set =>
                rJoy3HorizontalAxisAlt = value;
        }
        public bool RJoy3VertInvertAxis
        {
            get => rjoy3VertInvertAxis;
            set =>
                rjoy3VertInvertAxis = value;
        }
        public bool RJoy3HorizInvertAxis
        {
            get => rjoy3HorizInvertAxis;
            set =>
                rjoy3HorizInvertAxis = value;
        }
        public VRButtonActions RJoy3Button1
        {
            get => rJoy3Button1;
            set =>
                rJoy3Button1 = value;
        }
        public VRButtonActions RJoy3Button2
        {
            get => rJoy3Button2;
            set => rJoy3Button2 = value;
        }
        public VRButtonActions RJoy3Button3
        {
            get => rJoy3Button3;
            set => rJoy3Button3 = value;
        }
        /// <summary>
        /// Forwards to RightJoystick3 and its slider immediately.
        /// </summary>
        public float RJoy3Deadzone
        {
            get => rJoy3Deadzone;
            set
            {
                rJoy3Deadzone = value;
                OnRJoy3DeadzoneChanged();
            }
        }

        #endregion

        /// <summary>
        /// Static events, so subscribers hear from every instance and must unsubscribe themselves.
        /// joyStickAssigned reports a slot and the stick now in it, VRJoystick.NONE after a
        /// removal; joystickChanged follows axis, button or inversion changes for a slot together
        /// with its current stick.
        /// </summary>
        public static event Action<VRJoystickSlot, VRJoystick> joyStickAssigned;
        public static event Action<VRJoystickSlot, VRJoystick> joystickChanged;
        /// <summary>
        /// configMenuActive is raised true on enable and false as the last step of disable, after
        /// settings are saved; joystickCountChanged carries left count, right count and crane id,
        /// in that order.
        /// </summary>
        public static event Action<bool> configMenuActive;
        public static event Action<int, int, int> joystickCountChanged;

        /// <summary>
        /// Every subscription made here is undone one for one in OnDisable. The static
        /// activeCraneInMenusChanged event in particular would otherwise keep calling into this
        /// panel after it is disabled.
        /// </summary>
        void OnEnable()
        {
            configMenuActive?.Invoke(true);

            LVCranesManager.activeCraneInMenusChanged += ActiveCraneChanged;

            // Six actions, one per physical stick, each routed to the handler that names its
            // VRJoystick.
            joystickActions.CraneJoystick.Joystick1.performed += Joystick1Axis;
            joystickActions.CraneJoystick.Joystick2.performed += Joystick2Axis;
            joystickActions.CraneJoystick.Joystick3.performed += Joystick3Axis;
            joystickActions.CraneJoystick.Joystick4.performed += Joystick4Axis;
            joystickActions.CraneJoystick.Joystick5.performed += Joystick5Axis;
            joystickActions.CraneJoystick.Joystick6.performed += Joystick6Axis;


            // Actions only raise performed while enabled, so stick movement is observed only while
            // the panel is enabled.
            joystickActions.Enable();

            // Reset listeners are added on every enable and removed with RemoveAllListeners on
            // disable, so they do not accumulate; RemoveAllListeners leaves listeners set up in
            // the Inspector in place.
            resetCraneSettingsButton.onClick.AddListener(() => ResetCraneSettings());
            resetControlsButton.onClick.AddListener(() => ResetControls());
        }

        /// <summary>
        /// Input is switched off before saving, so no stick movement can complete an assignment
        /// while values are written back.
        /// </summary>
        void OnDisable()
        {
            LVCranesManager.activeCraneInMenusChanged -= ActiveCraneChanged;

            joystickActions.CraneJoystick.Joystick1.performed -= Joystick1Axis;
            joystickActions.CraneJoystick.Joystick2.performed -= Joystick2Axis;
            joystickActions.CraneJoystick.Joystick3.performed -= Joystick3Axis;
            joystickActions.CraneJoystick.Joystick4.performed -= Joystick4Axis;
            joystickActions.CraneJoystick.Joystick5.performed -= Joystick5Axis;
            joystickActions.CraneJoystick.Joystick6.performed -= Joystick6Axis;

            joystickActions.Disable();

            // Closing the panel is what persists edits: values are written to the parameter object
            // and sent to the server here and in ActiveCraneChanged.
            SaveCraneControlValues();

            resetCraneSettingsButton.onClick.RemoveAllListeners();
            resetControlsButton.onClick.RemoveAllListeners();

            configMenuActive?.Invoke(false);
        }


        /// <summary>
        /// Order matters: the crane id is needed by loading, editors must be bound before listeners
        /// are attached, and assignText must be filled before loading sets helper and button text.
        /// Listeners are added with AddListener and never removed, so a second Init call would
        /// register every slider and button listener twice.
        /// </summary>
        public override void Init()
        {
            base.Init();
            // Read before LoadCraneControlValues, whose CraneControlParameter reads this id.
            ActiveCraneID = IXTELIXSingleton<LVCranesManager>.Instance.ActiveCraneInMenusId;

            CreateProperties();

            SetupInputFieldListeners();
            ClearPanel();

            SetupDeadzoneSliders();
            SetupJoystickCountButtons();
            // SetupAssignButtons fills assignText, which the helper text methods index during
            // loading, so it must precede LoadCraneControlValues.
            SetupAssignButtons();

            LoadCraneControlValues();
        }

        /// <summary>
        /// Raised by the cranes manager while the panel is enabled. Saving before the id changes is
        /// essential: CraneControlParameter is keyed by ActiveCraneID, so reversing the order would
        /// write the previous crane's panel values into the new crane's parameters.
        /// </summary>
        private void ActiveCraneChanged(int craneID)
        {
            SaveCraneControlValues();

            ActiveCraneID = craneID;

            // Refills every field and replays the new crane's stick assignments onto the
            // controller.
            LoadCraneControlValues();
        }

        /// <summary>
        /// Copies stored parameters into the panel and replays them onto the live controller. Side
        /// counts are applied first, then the six slots, each through the same AssignJoystick path
        /// as a manual assignment, then the crane settings.
        /// </summary>
        private void LoadCraneControlValues()
        {
            // Checked on every load, including crane switches and both resets, so this dialog can
            // appear again each time the check fails.
            if (!CraneControlManager.CanSaveControlsToServer(this.CraneControlParameter))
            {
                DialogPopUp.CreateNew($"We are unable to save the controls for {CraneControlParameter.make} {CraneControlParameter.model} to our server. Our support team has be notified. The controls will save locally to this computer.", "Local Save Only")
                     .AddCloseButton("")
                     .HideDoNotShow();
            }

            // Counts are applied before the joystick data guard, so panel visibility follows the
            // stored counts even when there is no joystick data. SetRightJoystickCount and
            // SetLeftJoystickCount clear slots beyond the count, but the blocks below still load
            // and assign all six slots from stored data.
            countOnRight = CraneControlParameter.numberRightJoysticks;
            countOnLeft = CraneControlParameter.numberLeftJoysticks;

            SetRightJoystickCount(countOnRight);
            SetLeftJoystickCount(countOnLeft);

            // A non-empty array must hold at least six entries, since indexes 0 to 5 are read
            // unconditionally below.
            if (CraneControlParameter.joysticks == null || CraneControlParameter.joysticks.Length == 0)
            {
                Debug.LogError("No joystick data to load");
                return;
            }

            #region Left Joystick 1
            // Stored index 0 is Left1, 1 and 2 are Left2 and Left3, and 3 to 5 are Right1 to
            // Right3; SaveCraneControlValues uses the same layout.
            LeftJoystick1 = CraneControlParameter.joysticks[0].joystick;
            LJoy1VerticalAxis = CraneControlParameter.joysticks[0].verticalControl;
            LJoy1HorizontalAxis = CraneControlParameter.joysticks[0].horizontalControl;
            LJoy1VerticalAxisAlt = CraneControlParameter.joysticks[0].verticalControlAlt;
            LJoy1HorizontalAxisAlt = CraneControlParameter.joysticks[0].horizontalControlAlt;
            LJoy1VertInvertAxis = CraneControlParameter.joysticks[0].invertVert;
            LJoy1HorizInvertAxis = CraneControlParameter.joysticks[0].invertHoriz;
            LJoy1Button1 = CraneControlParameter.joysticks[0].button1;
            LJoy1Button2 = CraneControlParameter.joysticks[0].button2;
            LJoy1Button3 = CraneControlParameter.joysticks[0].button3;
            // Setting the deadzone through the property forwards it to LeftJoystick1 and moves the
            // slider; a value outside the slider's range comes back through the slider listener
            // clamped to that range.
            LJoy1Deadzone = CraneControlParameter.joysticks[0].deadzone;
            // Arming the slot and calling AssignJoystick reuses the manual assignment path: it
            // pushes this slot's axis and button mapping, updates label and helper text, raises
            // the events and disarms again, which is why every block re-arms its own slot. Any
            // assignment the user had in progress is dropped.
            currentAssign = VRJoystickSlot.Left1;
            AssignJoystick(LeftJoystick1);
            #endregion

            #region Left Joystick 2
            LeftJoystick2 = CraneControlParameter.joysticks[1].joystick;
            LJoy2VerticalAxis = CraneControlParameter.joysticks[1].verticalControl;
            LJoy2HorizontalAxis = CraneControlParameter.joysticks[1].horizontalControl;
            LJoy2VerticalAxisAlt = CraneControlParameter.joysticks[1].verticalControlAlt;
            LJoy2HorizontalAxisAlt = CraneControlParameter.joysticks[1].horizontalControlAlt;
            LJoy2VertInvertAxis = CraneControlParameter.joysticks[1].invertVert;
            LJoy2HorizInvertAxis = CraneControlParameter.joysticks[1].invertHoriz;
            LJoy2Button1 = CraneControlParameter.joysticks[1].button1;
            LJoy2Button2 = CraneControlParameter.joysticks[1].button2;
            LJoy2Button3 = CraneControlParameter.joysticks[1].button3;
            LJoy2Deadzone = CraneControlParameter.joysticks[1].deadzone;
            currentAssign = VRJoystickSlot.Left2;
            // With a stored stick of NONE, AssignJoystick still pushes an empty mapping and leaves
            // the slot showing 'Assign'.
            AssignJoystick(LeftJoystick2);
            #endregion

            #region Left Joystick 3
            LeftJoystick3 = CraneControlParameter.joysticks[2].joystick;
            LJoy3VerticalAxis = CraneControlParameter.joysticks[2].verticalControl;
            LJoy3HorizontalAxis = CraneControlParameter.joysticks[2].horizontalControl;
            LJoy3VerticalAxisAlt = CraneControlParameter.joysticks[2].verticalControlAlt;
            LJoy3HorizontalAxisAlt = CraneControlParameter.joysticks[2].horizontalControlAlt;
            LJoy3VertInvertAxis = CraneControlParameter.joysticks[2].invertVert;
            LJoy3HorizInvertAxis = CraneControlParameter.joysticks[2].invertHoriz;
            LJoy3Button1 = CraneControlParameter.joysticks[2].button1;
            LJoy3Button2 = CraneControlParameter.joysticks[2].button2;
            LJoy3Button3 = CraneControlParameter.joysticks[2].button3;
            LJoy3Deadzone = CraneControlParameter.joysticks[2].deadzone;
            currentAssign = VRJoystickSlot.Left3;
            AssignJoystick(LeftJoystick3);
            #endregion

            #region Right Joystick 1
            RightJoystick1 = CraneControlParameter.joysticks[3].joystick;
            RJoy1VerticalAxis = CraneControlParameter.joysticks[3].verticalControl;
            RJoy1HorizontalAxis = CraneControlParameter.joysticks[3].horizontalControl;
            RJoy1VerticalAxisAlt = CraneControlParameter.joysticks[3].verticalControlAlt;
            RJoy1HorizontalAxisAlt = CraneControlParameter.joysticks[3].horizontalControlAlt;
            RJoy1VertInvertAxis = CraneControlParameter.joysticks[3].invertVert;
            RJoy1HorizInvertAxis = CraneControlParameter.joysticks[3].invertHoriz;
            RJoy1Button1 = CraneControlParameter.joysticks[3].button1;
            RJoy1Button2 = CraneControlParameter.joysticks[3].button2;
            RJoy1Button3 = CraneControlParameter.joysticks[3].button3;
            RJoy1Deadzone = CraneControlParameter.joysticks[3].deadzone;
            currentAssign = VRJoystickSlot.Right1;
            AssignJoystick(RightJoystick1);
            #endregion
            #region Right Joystick 2
            RightJoystick2 = CraneControlParameter.joysticks[4].joystick;
            RJoy2VerticalAxis = CraneControlParameter.joysticks[4].verticalControl;
            RJoy2HorizontalAxis = CraneControlParameter.joysticks[4].horizontalControl;
            RJoy2VerticalAxisAlt = CraneControlParameter.joysticks[4].verticalControlAlt;
            RJoy2HorizontalAxisAlt = CraneControlParameter.joysticks[4].horizontalControlAlt;
            RJoy2VertInvertAxis = CraneControlParameter.joysticks[4].invertVert;
            RJoy2HorizInvertAxis = CraneControlParameter.joysticks[4].invertHoriz;
            RJoy2Button1 = CraneControlParameter.joysticks[4].button1;
            RJoy2Button2 = CraneControlParameter.joysticks[4].button2;
            RJoy2Button3 = CraneControlParameter.joysticks[4].button3;
            RJoy2Deadzone = CraneControlParameter.joysticks[4].deadzone;
            currentAssign = VRJoystickSlot.Right2;
            AssignJoystick(RightJoystick2);
            #endregion
            #region Right Joystick 3
            RightJoystick3 = CraneControlParameter.joysticks[5].joystick;
            RJoy3VerticalAxis = CraneControlParameter.joysticks[5].verticalControl;
            RJoy3HorizontalAxis = CraneControlParameter.joysticks[5].horizontalControl;
            RJoy3VerticalAxisAlt = CraneControlParameter.joysticks[5].verticalControlAlt;
            RJoy3HorizontalAxisAlt = CraneControlParameter.joysticks[5].horizontalControlAlt;
            RJoy3VertInvertAxis = CraneControlParameter.joysticks[5].invertVert;
            RJoy3HorizInvertAxis = CraneControlParameter.joysticks[5].invertHoriz;
            RJoy3Button1 = CraneControlParameter.joysticks[5].button1;
            RJoy3Button2 = CraneControlParameter.joysticks[5].button2;
            RJoy3Button3 = CraneControlParameter.joysticks[5].button3;
            RJoy3Deadzone = CraneControlParameter.joysticks[5].deadzone;
            currentAssign = VRJoystickSlot.Right3;
            AssignJoystick(RightJoystick3);
            #endregion

            // These setters only store the values; inversion flags loaded above are stored the
            // same way. The crane components and InvertJoystick receive them when the matching
            // field is next edited.
            HoistSpeedUp = CraneControlParameter.hoistSpeedUp;
            HoistSpeedDown = CraneControlParameter.hoistSpeedDown;
            BoomSpeedUp = CraneControlParameter.boomSpeedUp;
            BoomSpeedDown = CraneControlParameter.boomSpeedDown;
            TelescopeOutSpeed = CraneControlParameter.telescopeOutSpeed;
            TelescopeInSpeed = CraneControlParameter.telescopeInSpeed;
            CabSwingSpeed = CraneControlParameter.cabSwingSpeed;
            CabSwingAccel = CraneControlParameter.cabSwingAccel;
            GlideFriction = CraneControlParameter.cabGlideAngle;
            JibSpeedUp = CraneControlParameter.jibSpeedUp;
            JibSpeedDown = CraneControlParameter.jibSpeedDown;
            MaxDriveSpeed = CraneControlParameter.maxDriveSpeed;
            MaxRotationSpeed = CraneControlParameter.maxRotationSpeed;
            CabFreeSwingToggle = CraneControlParameter.cabFreeSwing;
            CabSwingAlarm = CraneControlParameter.cabSwingAlarm;
            this.TelescopingType = CraneControlParameter.telescopingType;
        }

        /// <summary>
        /// Writes the working values back into the crane's parameter object with the same index
        /// layout as loading, then asks the manager to save them to the server for ActiveCraneID.
        /// </summary>
        private void SaveCraneControlValues()
        {
            // Counts are written before the guard, so they change on the parameter object even
            // when the method returns early and skips the server save.
            CraneControlParameter.numberRightJoysticks = countOnRight;
            CraneControlParameter.numberLeftJoysticks = countOnLeft;

            if (CraneControlParameter.joysticks == null || CraneControlParameter.joysticks.Length == 0)
            {
                Debug.LogError("No joystick data to save");
                return;
            }

            #region Left Joystick 1
            CraneControlParameter.joysticks[0].joystick = LeftJoystick1;
            CraneControlParameter.joysticks[0].verticalControl = LJoy1VerticalAxis;
            CraneControlParameter.joysticks[0].horizontalControl = LJoy1HorizontalAxis;
            CraneControlParameter.joysticks[0].verticalControlAlt = LJoy1VerticalAxisAlt;
            CraneControlParameter.joysticks[0].horizontalControlAlt = LJoy1HorizontalAxisAlt;
            CraneControlParameter.joysticks[0].invertVert = LJoy1VertInvertAxis;
            CraneControlParameter.joysticks[0].invertHoriz = LJoy1HorizInvertAxis;
            CraneControlParameter.joysticks[0].button1 = LJoy1Button1;
            CraneControlParameter.joysticks[0].button2 = LJoy1Button2;
            CraneControlParameter.joysticks[0].button3 = LJoy1Button3;
            CraneControlParameter.joysticks[0].deadzone = LJoy1Deadzone;
            #endregion

            #region Left Joystick 2
            CraneControlParameter.joysticks[1].joystick = LeftJoystick2;
            CraneControlParameter.joysticks[1].verticalControl = LJoy2VerticalAxis;
            CraneControlParameter.joysticks[1].horizontalControl = LJoy2HorizontalAxis;
            CraneControlParameter.joysticks[1].verticalControlAlt = LJoy2VerticalAxisAlt;
            CraneControlParameter.joysticks[1].horizontalControlAlt = LJoy2HorizontalAxisAlt;
            CraneControlParameter.joysticks[1].invertVert = LJoy2VertInvertAxis;
            CraneControlParameter.joysticks[1].invertHoriz = LJoy2HorizInvertAxis;
            CraneControlParameter.joysticks[1].button1 = LJoy2Button1;
            CraneControlParameter.joysticks[1].button2 = LJoy2Button2;
            CraneControlParameter.joysticks[1].button3 = LJoy2Button3;
            CraneControlParameter.joysticks[1].deadzone = LJoy2Deadzone;
            #endregion

            #region Left Joystick 3
            CraneControlParameter.joysticks[2].joystick = LeftJoystick3;
            CraneControlParameter.joysticks[2].verticalControl = LJoy3VerticalAxis;
            CraneControlParameter.joysticks[2].horizontalControl = LJoy3HorizontalAxis;
            CraneControlParameter.joysticks[2].verticalControlAlt = LJoy3VerticalAxisAlt;
            CraneControlParameter.joysticks[2].horizontalControlAlt = LJoy3HorizontalAxisAlt;
            CraneControlParameter.joysticks[2].invertVert = LJoy3VertInvertAxis;
            CraneControlParameter.joysticks[2].invertHoriz = LJoy3HorizInvertAxis;
            CraneControlParameter.joysticks[2].button1 = LJoy3Button1;
            CraneControlParameter.joysticks[2].button2 = LJoy3Button2;
            CraneControlParameter.joysticks[2].button3 = LJoy3Button3;
            CraneControlParameter.joysticks[2].deadzone = LJoy3Deadzone;
            #endregion

            #region Right Joystick 1
            CraneControlParameter.joysticks[3].joystick=RightJoystick1;
            CraneControlParameter.joysticks[3].verticalControl = RJoy1VerticalAxis;
            CraneControlParameter.joysticks[3].horizontalControl = RJoy1HorizontalAxis;
            CraneControlParameter.joysticks[3].verticalControlAlt = RJoy1VerticalAxisAlt;
            CraneControlParameter.joysticks[3].horizontalControlAlt = RJoy1HorizontalAxisAlt;
            CraneControlParameter.joysticks[3].invertVert = RJoy1VertInvertAxis;
            CraneControlParameter.joysticks[3].invertHoriz = RJoy1HorizInvertAxis;
            CraneControlParameter.joysticks[3].button1 = RJoy1Button1;
            CraneControlParameter.joysticks[3].button2 = RJoy1Button2;
            CraneControlParameter.joysticks[3].button3 = RJoy1Button3;
            CraneControlParameter.joysticks[3].deadzone = RJoy1Deadzone;
            #endregion

            #region Right Joystick 2
            CraneControlParameter.joysticks[4].joystick = RightJoystick2;
            CraneControlParameter.joysticks[4].verticalControl= RJoy2VerticalAxis;
            CraneControlParameter.joysticks[4].horizontalControl= RJoy2HorizontalAxis;
            CraneControlParameter.joysticks[4].verticalControlAlt = RJoy2VerticalAxisAlt;
            CraneControlParameter.joysticks[4].horizontalControlAlt = RJoy2HorizontalAxisAlt;
            CraneControlParameter.joysticks[4].invertVert = RJoy2VertInvertAxis;
            CraneControlParameter.joysticks[4].invertHoriz = RJoy2HorizInvertAxis;
            CraneControlParameter.joysticks[4].button1 = RJoy2Button1;
            CraneControlParameter.joysticks[4].button2 = RJoy2Button2;
            CraneControlParameter.joysticks[4].button3 = RJoy2Button3;
            CraneControlParameter.joysticks[4].deadzone = RJoy2Deadzone;
            #endregion
            #region Right Joystick 3
            CraneControlParameter.joysticks[5].joystick= RightJoystick3;
            CraneControlParameter.joysticks[5].verticalControl= RJoy3VerticalAxis;
            CraneControlParameter.joysticks[5].horizontalControl= RJoy3HorizontalAxis;
            CraneControlParameter.joysticks[5].verticalControlAlt = RJoy3VerticalAxisAlt;
            CraneControlParameter.joysticks[5].horizontalControlAlt = RJoy3HorizontalAxisAlt;
            CraneControlParameter.joysticks[5].invertVert = RJoy3VertInvertAxis;
            CraneControlParameter.joysticks[5].invertHoriz = RJoy3HorizInvertAxis;
            CraneControlParameter.joysticks[5].button1 = RJoy3Button1;
            CraneControlParameter.joysticks[5].button2 = RJoy3Button2;
            CraneControlParameter.joysticks[5].button3= RJoy3Button3;
            CraneControlParameter.joysticks[5].deadzone = RJoy3Deadzone;
            #endregion

            CraneControlParameter.hoistSpeedUp = HoistSpeedUp;
            CraneControlParameter.hoistSpeedDown = HoistSpeedDown;
            CraneControlParameter.boomSpeedUp = BoomSpeedUp;
            CraneControlParameter.boomSpeedDown = BoomSpeedDown;
            CraneControlParameter.telescopeOutSpeed = TelescopeOutSpeed;
            CraneControlParameter.telescopeInSpeed = TelescopeInSpeed;
            CraneControlParameter.cabSwingSpeed = CabSwingSpeed;
            CraneControlParameter.cabSwingAccel= CabSwingAccel;
            CraneControlParameter.cabGlideAngle = GlideFriction.Trim();
            CraneControlParameter.jibSpeedUp = JibSpeedUp;
            CraneControlParameter.jibSpeedDown = JibSpeedDown;
            CraneControlParameter.maxDriveSpeed = MaxDriveSpeed;
            CraneControlParameter.maxRotationSpeed = MaxRotationSpeed;
            CraneControlParameter.cabFreeSwing = CabFreeSwingToggle;
            CraneControlParameter.cabSwingAlarm = CabSwingAlarm;
            CraneControlParameter.telescopingType = this.TelescopingType;

            // Only reached when joystick data exists; the manager receives both the id and the
            // updated parameter object.
            CraneControlManager.SaveCraneControlsToServer(this.ActiveCraneID, CraneControlParameter);
        }

        /// <summary>
        /// Dragging a slider sets the deadzone property to the Round(2) result, whose setter pushes
        /// it to the controller and writes it back to the slider. Unity raises onValueChanged only
        /// when the slider value actually changes, so the round trip stops once slider and property
        /// hold the same value.
        /// </summary>
        void SetupDeadzoneSliders()
        {
            LeftJoy1DeadzoneSlider.onValueChanged.AddListener((x) => LJoy1Deadzone = x.Round(2));
            LeftJoy2DeadzoneSlider.onValueChanged.AddListener((x) => LJoy2Deadzone = x.Round(2));
            LeftJoy3DeadzoneSlider.onValueChanged.AddListener((x) => LJoy3Deadzone = x.Round(2));

            RightJoy1DeadzoneSlider.onValueChanged.AddListener((x) => RJoy1Deadzone = x.Round(2));
            RightJoy2DeadzoneSlider.onValueChanged.AddListener((x) => RJoy2Deadzone = x.Round(2));
            RightJoy3DeadzoneSlider.onValueChanged.AddListener((x) => RJoy3Deadzone = x.Round(2));
        }

        /// <summary>
        /// Button i drives slot value i + 1, so assignButtons[0] arms slot 1 and assignButtons[5]
        /// arms slot 6, matching the (int)slot - 1 indexing of the text arrays.
        /// </summary>
        void SetupAssignButtons()
        {
            for (int i = 0; i < assignButtons.Length; i++)
            {
                // Copying the slot into a variable declared inside the loop gives each lambda its
                // own value; capturing i directly would leave every lambda reading the value i has
                // after the loop ends.
                var slot = (VRJoystickSlot)(i + 1);
                assignButtons[i].onClick.AddListener(() => SetAssignment(slot));
                // The first TextMeshProUGUI under each button becomes its caption target for
                // 'Assign', 'Cancel' and 'Remove'.
                assignText[i] = assignButtons[i].GetComponentInChildren<TextMeshProUGUI>();
            }
        }

        void SetupJoystickCountButtons()
        {
            // Each count button passes its fixed count, 0 to 3, to the side's count setter, which
            // updates panels, labels, slot assignments and the controller's active slots.
            leftButton0.onClick.AddListener(() => SetLeftJoystickCount(0));
            leftButton1.onClick.AddListener(() => SetLeftJoystickCount(1));
            leftButton2.onClick.AddListener(() => SetLeftJoystickCount(2));
            leftButton3.onClick.AddListener(() => SetLeftJoystickCount(3));

            rightButton0.onClick.AddListener(() => SetRightJoystickCount(0));
            rightButton1.onClick.AddListener(() => SetRightJoystickCount(1));
            rightButton2.onClick.AddListener(() => SetRightJoystickCount(2));
            rightButton3.onClick.AddListener(() => SetRightJoystickCount(3));
        }


        #region Propertie Fills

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

        #endregion

        #region Editor Input Field Listeners

        /// <summary>
        /// Setup an action to run whenever a value is changed (i.e. the user confirms the value in the input field
        /// </summary>
        public override void SetupInputFieldListeners()
        {
            base.SetupInputFieldListeners();

            #region Left Joystick Listeners
            // Each listener fires when the user confirms an edit. Axis and button fields funnel
            // into SetJoystickConfig(slot) or SetButtonConfig(slot), which resend the slot's whole
            // mapping; deadzone fields call the same handler the property setter has already run,
            // so the controller receives the value twice.
            m_LJoy1VerticalAxis.transform.OnEndEditListenerToEnumField(OnLJoy1VerticalAxisChanged);
            m_LJoy1VerticalAxisAlt.transform.OnEndEditListenerToEnumField(OnLJoy1VerticalAxisAltChanged);
            m_LJoy1HorzizontalAxis.transform.OnEndEditListenerToEnumField(OnLJoy1HorzizontalAxisChanged);
            m_LJoy1HorzizontalAxisAlt.transform.OnEndEditListenerToEnumField(OnLJoy1HorzizontalAxisAltChanged);
            m_LJoy1VertInvertAxis.transform.OnEndEditListenerToToggle(OnLJoy1VertInvertAxisChanged);
            m_LJoy1HorizInvertAxis.transform.OnEndEditListenerToToggle(OnLJoy1HorizInvertAxisChanged);
            m_LJoy1Button1.transform.OnEndEditListenerToEnumField(OnLJoy1Button1Changed);
            m_LJoy1Button2.transform.OnEndEditListenerToEnumField(OnLJoy1Button2Changed);
            m_LJoy1Button3.transform.OnEndEditListenerToEnumField(OnLJoy1Button3Changed);
            m_LJoy1Deadzone.transform.OnEndEditListenerToIF(OnLJoy1DeadzoneChanged);

            m_LJoy2VerticalAxis.transform.OnEndEditListenerToEnumField(OnLJoy2VerticalAxisChanged);
            m_LJoy2VerticalAxisAlt.transform.OnEndEditListenerToEnumField(OnLJoy2VerticalAxisAltChanged);
            m_LJoy2HorizontalAxis.transform.OnEndEditListenerToEnumField(OnLJoy2HorizontalAxisChanged);
            m_LJoy2HorizontalAxisAlt.transform.OnEndEditListenerToEnumField(OnLJoy2HorizontalAxisAltChanged);
            m_LJoy2VertInvertAxis.transform.OnEndEditListenerToToggle(OnLJoy2VertInvertAxisChanged);
            m_LJoy2HorizInvertAxis.transform.OnEndEditListenerToToggle(OnLJoy2HorizInvertAxisChanged);
            m_LJoy2Button1.transform.OnEndEditListenerToEnumField(OnLJoy2Button1Changed);
            m_LJoy2Button2.transform.OnEndEditListenerToEnumField(OnLJoy2Button2Changed);
            m_LJoy2Button3.transform.OnEndEditListenerToEnumField(OnLJoy2Button3Changed);
            m_LJoy2Deadzone.transform.OnEndEditListenerToIF(OnLJoy2DeadzoneChanged);

            m_LJoy3VerticalAxis.transform.OnEndEditListenerToEnumField(OnLJoy3VerticalAxisChanged);
            m_LJoy3VerticalAxisAlt.transform.OnEndEditListenerToEnumField(OnLJoy3VerticalAxisAltChanged);
            m_Joy3HorizontalAxis.transform.OnEndEditListenerToEnumField(OnJoy3HorizontalAxisChanged);
            m_Joy3HorizontalAxisAlt.transform.OnEndEditListenerToEnumField(OnJoy3HorizontalAxisAltChanged);
            m_LJoy3VertInvertAxis.transform.OnEndEditListenerToToggle(OnLJoy3VertInvertAxisChanged);
            m_LJoy3HorizInvertAxis.transform.OnEndEditListenerToToggle(OnLJoy3HorizInvertAxisChanged);
            m_LJoy3Button1.transform.OnEndEditListenerToEnumField(OnLJoy3Button1Changed);
            m_LJoy3Button2.transform.OnEndEditListenerToEnumField(OnLJoy3Button2Changed);
            m_LJoy3Button3.transform.OnEndEditListenerToEnumField(OnLJoy3Button3Changed);
            m_LJoy3Deadzone.transform.OnEndEditListenerToIF(OnLJoy3DeadzoneChanged);
            #endregion

            #region Crane Listeners
            // Each crane handler resends the full parameter set of its component, so editing one
            // value reapplies its partners from the panel's current fields.
            m_HoistSpeedUp.transform.OnEndEditListenerToIF(OnHoistSpeedUpChanged);
            m_HoistSpeedDown.transform.OnEndEditListenerToIF(OnHoistSpeedDownChanged);
            m_BoomSpeedUp.transform.OnEndEditListenerToIF(OnBoomSpeedUpChanged);
            m_BoomSpeedDown.transform.OnEndEditListenerToIF(OnBoomSpeedDownChanged);
            m_TelescopeInSpeed.transform.OnEndEditListenerToIF(OnTelescopeInSpeedChanged);
            m_TelescopeOutSpeed.transform.OnEndEditListenerToIF(OnTelescopeOutSpeedChanged);
            m_CabSwingSpeed.transform.OnEndEditListenerToIF(OnCabSwingSpeedChanged);
            m_CabSwingAccel.transform.OnEndEditListenerToIF(OnCabSwingAccelChanged);
            m_GlideFriction.transform.OnEndEditListenerToIF(OnGlideFrictionChanged);
            m_JibSpeedUp.transform.OnEndEditListenerToIF(OnJibSpeedUpChanged);
            m_JibSpeedDown.transform.OnEndEditListenerToIF(OnJibSpeedDownChanged);
            m_MaxDriveSpeed.transform.OnEndEditListenerToIF(OnMaxDriveSpeedChanged);
            m_MaxRotationSpeed.transform.OnEndEditListenerToIF(OnMaxRotationSpeedChanged);
            m_CabFreeSwingToggle.transform.OnEndEditListenerToToggle(OnCabFreeSwingToggleChanged);
            m_CabSwingAlarm.transform.OnEndEditListenerToToggle(OnCabSwingAlarmChanged);
            m_TelescopingType.transform.OnEndEditListenerToEnumField(OnTelescopingTypeChanged);
            #endregion


            #region Right Joystick Listeners
            m_RJoy1VerticalAxis.transform.OnEndEditListenerToEnumField(OnRJoy1VerticalAxisChanged);
            m_RJoy1VerticalAxisAlt.transform.OnEndEditListenerToEnumField(OnRJoy1VerticalAxisAltChanged);
            m_RJoy1HorzizontalAxis.transform.OnEndEditListenerToEnumField(OnRJoy1HorzizontalAxisChanged);
            m_RJoy1HorzizontalAxisAlt.transform.OnEndEditListenerToEnumField(OnRJoy1HorzizontalAxisAltChanged);
            m_RJoy1VertInvertAxis.transform.OnEndEditListenerToToggle(OnRJoy1VertInvertAxisChanged);
            m_RJoy1HorizInvertAxis.transform.OnEndEditListenerToToggle(OnRJoy1HorizInvertAxisChanged);
            m_RJoy1Button1.transform.OnEndEditListenerToEnumField(OnRJoy1Button1Changed);
            m_RJoy1Button2.transform.OnEndEditListenerToEnumField(OnRJoy1Button2Changed);
            m_RJoy1Button3.transform.OnEndEditListenerToEnumField(OnRJoy1Button3Changed);
            m_RJoy1Deadzone.transform.OnEndEditListenerToIF(OnRJoy1DeadzoneChanged);

            m_RJoy2VerticalAxis.transform.OnEndEditListenerToEnumField(OnRJoy2VerticalAxisChanged);
            m_RJoy2VerticalAxisAlt.transform.OnEndEditListenerToEnumField(OnRJoy2VerticalAxisAltChanged);
            m_RJoy2HorizontalAxis.transform.OnEndEditListenerToEnumField(OnRJoy2HorizontalAxisChanged);
            m_RJoy2HorizontalAxisAlt.transform.OnEndEditListenerToEnumField(OnRJoy2HorizontalAxisAltChanged);
            m_RJoy2VertInvertAxis.transform.OnEndEditListenerToToggle(OnRJoy2VertInvertAxisChanged);
            m_RJoy2HorizInvertAxis.transform.OnEndEditListenerToToggle(OnRJoy2HorizInvertAxisChanged);
            m_RJoy2Button1.transform.OnEndEditListenerToEnumField(OnRJoy2Button1Changed);
            m_RJoy2Button2.transform.OnEndEditListenerToEnumField(OnRJoy2Button2Changed);
            m_RJoy2Button3.transform.OnEndEditListenerToEnumField(OnRJoy2Button3Changed);
            m_RJoy2Deadzone.transform.OnEndEditListenerToIF(OnRJoy2DeadzoneChanged);

            m_RJoy3VerticalAxis.transform.OnEndEditListenerToEnumField(OnRJoy3VerticalAxisChanged);
            m_RJoy3VerticalAxisAlt.transform.OnEndEditListenerToEnumField(OnRJoy3VerticalAxisAltChanged);
            m_RJoy3HorizontalAxis.transform.OnEndEditListenerToEnumField(OnRJoy3HorizontalAxisChanged);
            m_RJoy3HorizontalAxisAlt.transform.OnEndEditListenerToEnumField(OnRJoy3HorizontalAxisAltChanged);
            m_RJoy3VertInvertAxis.transform.OnEndEditListenerToToggle(OnRJoy3VertInvertAxisChanged);
            m_RJoy3HorizInvertAxis.transform.OnEndEditListenerToToggle(OnRJoy3HorizInvertAxisChanged);
            m_RJoy3Button1.transform.OnEndEditListenerToEnumField(OnRJoy3Button1Changed);
            m_RJoy3Button2.transform.OnEndEditListenerToEnumField(OnRJoy3Button2Changed);
            m_RJoy3Button3.transform.OnEndEditListenerToEnumField(OnRJoy3Button3Changed);
            m_RJoy3Deadzone.transform.OnEndEditListenerToIF(OnRJoy3DeadzoneChanged);
            #endregion
        }
        #endregion

        #region Joystick Listeners
        /// <summary>
        /// The vertical and horizontal handlers of a slot are identical: both pass the slot's two
        /// flags to InvertJoystick, then report the slot's current stick through joystickChanged,
        /// which may be VRJoystick.NONE.
        /// </summary>
        private void OnRJoy3HorizInvertAxisChanged() 
        {
            this.CraneController.InvertJoystick(VRJoystickSlot.Right3, RJoy3VertInvertAxis, RJoy3HorizInvertAxis);
            joystickChanged?.Invoke(VRJoystickSlot.Right3, RightJoystick3);
        }
        private void OnRJoy3VertInvertAxisChanged()
        {
            this.CraneController.InvertJoystick(VRJoystickSlot.Right3, RJoy3VertInvertAxis, RJoy3HorizInvertAxis);
            joystickChanged?.Invoke(VRJoystickSlot.Right3, RightJoystick3);
        }
        private void OnRJoy2HorizInvertAxisChanged()
        {
            this.CraneController.InvertJoystick(VRJoystickSlot.Right2, RJoy2VertInvertAxis, RJoy2HorizInvertAxis);
            joystickChanged?.Invoke(VRJoystickSlot.Right2, RightJoystick2);
        }
        private void OnRJoy2VertInvertAxisChanged()
        {
            this.CraneController.InvertJoystick(VRJoystickSlot.Right2, RJoy2VertInvertAxis, RJoy2HorizInvertAxis);
            joystickChanged?.Invoke(VRJoystickSlot.Right2, RightJoystick2);
        }
        private void OnRJoy1HorizInvertAxisChanged()
        {
            this.CraneController.InvertJoystick(VRJoystickSlot.Right1, RJoy1VertInvertAxis, RJoy1HorizInvertAxis);
            joystickChanged?.Invoke(VRJoystickSlot.Right1, RightJoystick1);
        }
        private void OnRJoy1VertInvertAxisChanged()
        {
            this.CraneController.InvertJoystick(VRJoystickSlot.Right1, RJoy1VertInvertAxis, RJoy1HorizInvertAxis);
            joystickChanged?.Invoke(VRJoystickSlot.Right1, RightJoystick1);
        }

        private void OnLJoy3HorizInvertAxisChanged()
        {
            this.CraneController.InvertJoystick(VRJoystickSlot.Left3, LJoy3VertInvertAxis, LJoy3HorizInvertAxis);
            joystickChanged?.Invoke(VRJoystickSlot.Left3, LeftJoystick3);
        }
        private void OnLJoy3VertInvertAxisChanged()
        {
            this.CraneController.InvertJoystick(VRJoystickSlot.Left3, LJoy3VertInvertAxis, LJoy3HorizInvertAxis);
            joystickChanged?.Invoke(VRJoystickSlot.Left3, LeftJoystick3);
        }
        private void OnLJoy2HorizInvertAxisChanged()
        {
            this.CraneController.InvertJoystick(VRJoystickSlot.Left2, LJoy2VertInvertAxis, LJoy2HorizInvertAxis);
            joystickChanged?.Invoke(VRJoystickSlot.Left2, LeftJoystick2);
        }
        private void OnLJoy2VertInvertAxisChanged()
        {
            this.CraneController.InvertJoystick(VRJoystickSlot.Left2, LJoy2VertInvertAxis, LJoy2HorizInvertAxis);
            joystickChanged?.Invoke(VRJoystickSlot.Left2, LeftJoystick2);
        }
        private void OnLJoy1HorizInvertAxisChanged()
        {
            this.CraneController.InvertJoystick(VRJoystickSlot.Left1, LJoy1VertInvertAxis, LJoy1HorizInvertAxis);
            joystickChanged?.Invoke(VRJoystickSlot.Left1, LeftJoystick1);
        }
        private void OnLJoy1VertInvertAxisChanged()
        {
            this.CraneController.InvertJoystick(VRJoystickSlot.Left1, LJoy1VertInvertAxis, LJoy1HorizInvertAxis);
            joystickChanged?.Invoke(VRJoystickSlot.Left1, LeftJoystick1);
        }
        #region Lefted Joystick Callbacks

        /// <summary>
        /// Any of the four axis fields resends the slot's full axis mapping; which field changed
        /// does not matter because SetJoystickConfig reads all four.
        /// </summary>
        private void OnLJoy1VerticalAxisChanged()
        {
            SetJoystickConfig(VRJoystickSlot.Left1);
        }
        private void OnLJoy1VerticalAxisAltChanged()
        {
            SetJoystickConfig(VRJoystickSlot.Left1);
        }
        private void OnLJoy1HorzizontalAxisChanged()
        {
            SetJoystickConfig(VRJoystickSlot.Left1);
        }
        private void OnLJoy1HorzizontalAxisAltChanged()
        {
            SetJoystickConfig(VRJoystickSlot.Left1);
        }

        /// <summary>
        /// Any button field resends all three button actions together with the slot's current
        /// stick.
        /// </summary>
        private void OnLJoy1Button1Changed()
        {
            SetButtonConfig(VRJoystickSlot.Left1);
        }
        private void OnLJoy1Button2Changed()
        {
            SetButtonConfig(VRJoystickSlot.Left1);
        }
        private void OnLJoy1Button3Changed()
        {
            SetButtonConfig(VRJoystickSlot.Left1);
        }
        /// <summary>
        /// Runs from the property setter and again from the editor's end-edit listener. Setting the
        /// slider raises onValueChanged only when the value differs, which writes the rounded value
        /// back through the property and settles once they agree.
        /// </summary>
        private void OnLJoy1DeadzoneChanged()
        {
            CraneController.SetJoyStickDeadzone(LeftJoystick1, LJoy1Deadzone);

            LeftJoy1DeadzoneSlider.value = LJoy1Deadzone;
        }

        private void OnLJoy2VerticalAxisChanged()
        {
            SetJoystickConfig(VRJoystickSlot.Left2);
        }
        private void OnLJoy2VerticalAxisAltChanged()
        {
            SetJoystickConfig(VRJoystickSlot.Left2);
        }
        private void OnLJoy2HorizontalAxisChanged()
        {
            SetJoystickConfig(VRJoystickSlot.Left2);
        }
        private void OnLJoy2HorizontalAxisAltChanged()
        {
            SetJoystickConfig(VRJoystickSlot.Left2);
        }

        private void OnLJoy2Button1Changed()
        {
            SetButtonConfig(VRJoystickSlot.Left2);
        }
        private void OnLJoy2Button2Changed()
        {
            SetButtonConfig(VRJoystickSlot.Left2);
        }
        private void OnLJoy2Button3Changed()
        {
            SetButtonConfig(VRJoystickSlot.Left2);
        }

        private void OnLJoy2DeadzoneChanged()
        {
            CraneController.SetJoyStickDeadzone(LeftJoystick2, LJoy2Deadzone);

            LeftJoy2DeadzoneSlider.value = LJoy2Deadzone;
        }

        private void OnLJoy3VerticalAxisChanged()
        {
            SetJoystickConfig(VRJoystickSlot.Left3);
        }
        private void OnLJoy3VerticalAxisAltChanged()
        {
            SetJoystickConfig(VRJoystickSlot.Left3);
        }
        private void OnJoy3HorizontalAxisChanged()
        {
            SetJoystickConfig(VRJoystickSlot.Left3);
        }
        private void OnJoy3HorizontalAxisAltChanged()
        {
            SetJoystickConfig(VRJoystickSlot.Left3);
        }

        private void OnLJoy3Button1Changed()
        {
            SetButtonConfig(VRJoystickSlot.Left3);
        }
        private void OnLJoy3Button2Changed()
        {
            SetButtonConfig(VRJoystickSlot.Left3);
        }
        private void OnLJoy3Button3Changed()
        {
            SetButtonConfig(VRJoystickSlot.Left3);
        }

        private void OnLJoy3DeadzoneChanged()
        {
            CraneController.SetJoyStickDeadzone(LeftJoystick3, LJoy3Deadzone);
            LeftJoy3DeadzoneSlider.value = LJoy3Deadzone;
        }
        #endregion

        #region Crane Callbacks

        /// <summary>
        /// Hoist speeds pass through ConvertIfFeet before reaching HoistControl; the other crane
        /// handlers send their stored numbers unchanged.
        /// </summary>
        private void OnHoistSpeedUpChanged()
        {
            this.HoistControl.SetParameters(HoistSpeedUp.ConvertIfFeet(), HoistSpeedDown.ConvertIfFeet());
        }
        private void OnHoistSpeedDownChanged()
        {
            this.HoistControl.SetParameters(HoistSpeedUp.ConvertIfFeet(), HoistSpeedDown.ConvertIfFeet());
        }
        /// <summary>
        /// Boom up and down speeds always travel as a pair, so editing either reapplies both.
        /// </summary>
        private void OnBoomSpeedUpChanged()
        {
            this.BoomControl.SetParameters(BoomSpeedUp, BoomSpeedDown);
        }
        private void OnBoomSpeedDownChanged()
        {
            this.BoomControl.SetParameters(BoomSpeedUp, BoomSpeedDown);
        }
        /// <summary>
        /// Both telescoping speeds and the telescoping type are sent in one call, so editing any of
        /// the three reapplies all of them.
        /// </summary>
        private void OnTelescopeOutSpeedChanged()
        {
            this.TelescopingBoom.SetParameters(TelescopeInSpeed, TelescopeOutSpeed,this.TelescopingType);
        }
        private void OnTelescopeInSpeedChanged()
        {
            this.TelescopingBoom.SetParameters(TelescopeInSpeed, TelescopeOutSpeed, this.TelescopingType);
        }
        private void OnTelescopingTypeChanged()
        {
            // The null-conditional skips the update when the active controller reports no
            // TelescopingBoom; the two speed handlers above call through it without that check.
            this.TelescopingBoom?.SetParameters(TelescopeInSpeed, TelescopeOutSpeed, this.TelescopingType);
        }
        /// <summary>
        /// Five cab swing values go in one call; each of the five cab handlers, including
        /// OnCabFreeSwingToggleChanged below, sends the same full set.
        /// </summary>
        private void OnCabSwingAlarmChanged()
        {
            this.CabSwingControl.SetParameters(CabSwingSpeed, CabSwingAccel, GlideFriction, CabFreeSwingToggle, CabSwingAlarm);
        }
        private void OnCabSwingSpeedChanged()
        {
            this.CabSwingControl.SetParameters(CabSwingSpeed, CabSwingAccel, GlideFriction, CabFreeSwingToggle, CabSwingAlarm);
        }
        private void OnCabSwingAccelChanged()
        {
            this.CabSwingControl.SetParameters(CabSwingSpeed, CabSwingAccel, GlideFriction, CabFreeSwingToggle, CabSwingAlarm);
        }
        private void OnGlideFrictionChanged()
        {
            this.CabSwingControl.SetParameters(CabSwingSpeed, CabSwingAccel, GlideFriction, CabFreeSwingToggle, CabSwingAlarm);
        }
        /// <summary>
        /// Reads the backing fields directly and passes 0 for the last two arguments on every call,
        /// from either jib handler.
        /// </summary>
        private void OnJibSpeedUpChanged()
        {
            this.JibControl.SetParameters(jibSpeedUp, jibSpeedDown, 0, 0);
        }
        private void OnJibSpeedDownChanged()
        {
            this.JibControl.SetParameters(jibSpeedUp, jibSpeedDown, 0, 0);
        }
        /// <summary>
        /// Drive and rotation each take a single value, so their handlers send only that setting.
        /// </summary>
        private void OnMaxDriveSpeedChanged()
        {
            this.CraneDrive.SetParameters(MaxDriveSpeed);
        }
        private void OnMaxRotationSpeedChanged()
        {
            this.CraneRotate.SetParameters(MaxRotationSpeed);
        }
        private void OnCabFreeSwingToggleChanged()
        {
            this.CabSwingControl.SetParameters(CabSwingSpeed, CabSwingAccel, GlideFriction, CabFreeSwingToggle, CabSwingAlarm);
        }
        #endregion

        #region Right Joystick Callbacks

        /// <summary>
        /// Right-side callbacks follow the left-side pattern, routing each field to its slot's
        /// joystick or button config.
        /// </summary>
        private void OnRJoy1VerticalAxisChanged()
        {
            SetJoystickConfig(VRJoystickSlot.Right1);
        }
        private void OnRJoy1VerticalAxisAltChanged()
        {
            SetJoystickConfig(VRJoystickSlot.Right1);
        }
        private void OnRJoy1HorzizontalAxisChanged()
        {
            SetJoystickConfig(VRJoystickSlot.Right1);
        }
        private void OnRJoy1HorzizontalAxisAltChanged()
        {
            SetJoystickConfig(VRJoystickSlot.Right1);
        }

        private void OnRJoy1Button1Changed()
        {
            SetButtonConfig(VRJoystickSlot.Right1);
        }
        private void OnRJoy1Button2Changed()
        {
            SetButtonConfig(VRJoystickSlot.Right1);
        }
        private void OnRJoy1Button3Changed()
        {
            SetButtonConfig(VRJoystickSlot.Right1);
        }

        private void OnRJoy1DeadzoneChanged()
        {
            CraneController.SetJoyStickDeadzone(RightJoystick1, RJoy1Deadzone);
            RightJoy1DeadzoneSlider.value = RJoy1Deadzone;
        }

        private void OnRJoy2VerticalAxisChanged()
        {
            SetJoystickConfig(VRJoystickSlot.Right2);
        }
        private void OnRJoy2VerticalAxisAltChanged()
        {
            SetJoystickConfig(VRJoystickSlot.Right2);
        }
        private void OnRJoy2HorizontalAxisChanged()
        {
            SetJoystickConfig(VRJoystickSlot.Right2);
        }
        private void OnRJoy2HorizontalAxisAltChanged()
        {
            SetJoystickConfig(VRJoystickSlot.Right2);
        }

        private void OnRJoy2Button1Changed()
        {
            SetButtonConfig(VRJoystickSlot.Right2);
        }
        private void OnRJoy2Button2Changed()
        {
            SetButtonConfig(VRJoystickSlot.Right2);
        }
        private void OnRJoy2Button3Changed()
        {
            SetButtonConfig(VRJoystickSlot.Right2);
        }

        private void OnRJoy2DeadzoneChanged()
        {
            CraneController.SetJoyStickDeadzone(RightJoystick2, RJoy2Deadzone);
            RightJoy2DeadzoneSlider.value = RJoy2Deadzone;
        }

        private void OnRJoy3VerticalAxisChanged()
        {
            SetJoystickConfig(VRJoystickSlot.Right3);
        }
        private void OnRJoy3VerticalAxisAltChanged()
        {
            SetJoystickConfig(VRJoystickSlot.Right3);
        }
        private void OnRJoy3HorizontalAxisChanged()
        {
            SetJoystickConfig(VRJoystickSlot.Right3);
        }
        private void OnRJoy3HorizontalAxisAltChanged()
        {
            SetJoystickConfig(VRJoystickSlot.Right3);
        }

        private void OnRJoy3Button1Changed()
        {
            SetButtonConfig(VRJoystickSlot.Right3);
        }
        private void OnRJoy3Button2Changed()
        {
            SetButtonConfig(VRJoystickSlot.Right3);
        }
        private void OnRJoy3Button3Changed()
        {
            SetButtonConfig(VRJoystickSlot.Right3);
        }

        private void OnRJoy3DeadzoneChanged()
        {
            CraneController.SetJoyStickDeadzone(RightJoystick3, RJoy3Deadzone);
            RightJoy3DeadzoneSlider.value = RJoy3Deadzone;
        }
        #endregion


        #endregion

        /// <summary>
        /// Each of these six handlers maps one input action to one VRJoystick value. They run on
        /// every performed callback while enabled, but AssignJoystick returns at once unless a slot
        /// is armed, so ordinary stick use while the panel is open changes nothing.
        /// </summary>
        void Joystick6Axis(InputAction.CallbackContext obj)
        {
            // Example: a reading of (0.2, 0.1) has magnitude about 0.224 and is ignored; (0.2,
            // 0.2) has about 0.283, exceeds 0.25 and completes the armed assignment.
            if (obj.ReadValue<Vector2>().magnitude > assignThreshold)
                AssignJoystick(VRJoystick.JOYSTICK_6);
        }

        void Joystick5Axis(InputAction.CallbackContext obj)
        {
            if (obj.ReadValue<Vector2>().magnitude > assignThreshold)
                AssignJoystick(VRJoystick.JOYSTICK_5);
        }

        void Joystick4Axis(InputAction.CallbackContext obj)
        {
            if (obj.ReadValue<Vector2>().magnitude > assignThreshold)
                AssignJoystick(VRJoystick.JOYSTICK_4);
        }

        void Joystick3Axis(InputAction.CallbackContext obj)
        {
            if (obj.ReadValue<Vector2>().magnitude > assignThreshold)
                AssignJoystick(VRJoystick.JOYSTICK_3);
        }

        void Joystick2Axis(InputAction.CallbackContext obj)
        {
            if (obj.ReadValue<Vector2>().magnitude > assignThreshold)
                AssignJoystick(VRJoystick.JOYSTICK_2);
        }

        void Joystick1Axis(InputAction.CallbackContext obj)
        {
            if (obj.ReadValue<Vector2>().magnitude > assignThreshold)
                AssignJoystick(VRJoystick.JOYSTICK_1);
        }

        /// <summary>
        /// Applies a right-side count of 0 to 3: shows the first count panels, empties slots beyond
        /// the count, refreshes labels, unassigns the dropped slots, tells the controller which
        /// slots are active and reports the new counts.
        /// </summary>
        void SetRightJoystickCount(int count)
        {
            // Stored first because SetJoystickLabel reads countOnRight when wording the labels
            // below.
            countOnRight = count;
            RightJoy1Panel.gameObject.SetActive(count > 0);
            RightJoy2Panel.gameObject.SetActive(count > 1);
            RightJoy3Panel.gameObject.SetActive(count > 2);

            // Slots at or beyond the count lose their stick; for example count 1 keeps
            // RightJoystick1 and sets RightJoystick2 and RightJoystick3 to NONE.
            RightJoystick1 = count < 1 ? VRJoystick.NONE : RightJoystick1;
            RightJoystick2 = count < 2 ? VRJoystick.NONE : RightJoystick2;
            RightJoystick3 = count < 3 ? VRJoystick.NONE : RightJoystick3;

            // With a count of 1 every right label reads 'Right:'; with 0, 2 or 3 they read Inside,
            // Middle and Outside, including labels of hidden slots.
            SetJoystickLabel(VRJoystickSlot.Right1, RightJoystick1);
            SetJoystickLabel(VRJoystickSlot.Right2, RightJoystick2);
            SetJoystickLabel(VRJoystickSlot.Right3, RightJoystick3);

            // Unassigning runs from the outermost slot inward; each call resets the slot's helper
            // text and sends an empty config for it to the controller.
            if (count < 3)
                UnAssignSlot(VRJoystickSlot.Right3);
            if (count < 2)
                UnAssignSlot(VRJoystickSlot.Right2);
            if (count < 1)
                UnAssignSlot(VRJoystickSlot.Right1);

            // Example: count 2 activates Right1 and Right2 and deactivates Right3 on the
            // controller.
            this.CraneController.SetJoystickActive(VRJoystickSlot.Right1, count > 0);
            this.CraneController.SetJoystickActive(VRJoystickSlot.Right2, count > 1);
            this.CraneController.SetJoystickActive(VRJoystickSlot.Right3, count > 2);

            // Raised with both side counts and the crane id on every call, including the two calls
            // made while loading.
            joystickCountChanged?.Invoke(this.countOnLeft, this.countOnRight, this.ActiveCraneID);
        }

        /// <summary>
        /// Left-side counterpart of SetRightJoystickCount with identical steps and ordering;
        /// countOnLeft is stored first because the label wording below reads it.
        /// </summary>
        void SetLeftJoystickCount(int count)
        {
            countOnLeft = count;
            LeftJoy1Panel.gameObject.SetActive(count > 0);
            LeftJoy2Panel.gameObject.SetActive(count > 1);
            LeftJoy3Panel.gameObject.SetActive(count > 2);

            LeftJoystick1 = count < 1 ? VRJoystick.NONE : LeftJoystick1;
            LeftJoystick2 = count < 2 ? VRJoystick.NONE : LeftJoystick2;
            LeftJoystick3 = count < 3 ? VRJoystick.NONE : LeftJoystick3;

            SetJoystickLabel(VRJoystickSlot.Left1, LeftJoystick1);
            SetJoystickLabel(VRJoystickSlot.Left2, LeftJoystick2);
            SetJoystickLabel(VRJoystickSlot.Left3, LeftJoystick3);

            if (count < 3)
                UnAssignSlot(VRJoystickSlot.Left3);
            if (count < 2)
                UnAssignSlot(VRJoystickSlot.Left2);
            if (count < 1)
                UnAssignSlot(VRJoystickSlot.Left1);

            this.CraneController.SetJoystickActive(VRJoystickSlot.Left1, count > 0);
            this.CraneController.SetJoystickActive(VRJoystickSlot.Left2, count > 1);
            this.CraneController.SetJoystickActive(VRJoystickSlot.Left3, count > 2);

            joystickCountChanged?.Invoke(this.countOnLeft, this.countOnRight, this.ActiveCraneID);
        }

        /// <summary>
        /// Handles a click on a slot's assign button, whose caption shows which of the three
        /// branches applies.
        /// </summary>
        void SetAssignment(VRJoystickSlot slot)
        {
            // The slot holds a stick (caption 'Remove'): clear it and drop any pending assignment.
            if (this.CraneController.IsSlotAssigned(slot))
            {
                currentAssign = VRJoystickSlot.NONE;
                UnAssignSlot(slot);
            }
            else if (currentAssign != VRJoystickSlot.NONE)
            {
                // Some slot is armed (caption 'Cancel'): disarm and reset the clicked slot,
                // whichever slot was the armed one.
                currentAssign = VRJoystickSlot.NONE;
                UnAssignSlot(slot);
            }
            else
            {
                // Idle and empty: arm this slot; the next stick movement over assignThreshold
                // completes it through AssignJoystick.
                currentAssign = slot;
                SetWiggleHelperText(slot);
            }
        }

        /// <summary>
        /// Clears a slot: helper text back to 'Assign', an empty JoystickConfig for the slot pushed
        /// through SetJoystickConfig, then the slot's VRJoystick field set to NONE. The config step
        /// runs first, while the field still holds the previous stick.
        /// </summary>
        void UnAssignSlot(VRJoystickSlot slot)
        {
            SetAssignHelperText(slot);

            // Built from the slot alone; its other members take whatever the JoystickConfig
            // constructor gives them.
            var joystickConfig = new LVCraneController.JoystickConfig(slot);

            SetJoystickConfig(joystickConfig);

            switch (slot)
            {
                case VRJoystickSlot.Left1:
                    LeftJoystick1 = VRJoystick.NONE;
                    break;
                case VRJoystickSlot.Left2:
                    LeftJoystick2 = VRJoystick.NONE;
                    break;
                case VRJoystickSlot.Left3:
                    LeftJoystick3 = VRJoystick.NONE;
                    break;
                case VRJoystickSlot.Right1:
                    RightJoystick1 = VRJoystick.NONE;
                    break;
                case VRJoystickSlot.Right2:
                    RightJoystick2 = VRJoystick.NONE;
                    break;
                case VRJoystickSlot.Right3:
                    RightJoystick3 = VRJoystick.NONE;
                    break;
            }
        }

        /// <summary>
        /// Binds a physical stick to the armed slot. Called from the six input handlers and, for
        /// every slot, from LoadCraneControlValues after it arms that slot.
        /// </summary>
        void AssignJoystick(VRJoystick joystick)
        {
            // Nothing armed: the movement is ignored.
            if (currentAssign == VRJoystickSlot.NONE)
                return;

            switch (currentAssign)
            {
                case VRJoystickSlot.Left1:
                    LeftJoystick1 = joystick;
                    break;
                case VRJoystickSlot.Left2:
                    LeftJoystick2 = joystick;
                    break;
                case VRJoystickSlot.Left3:
                    LeftJoystick3 = joystick;
                    break;
                case VRJoystickSlot.Right1:
                    RightJoystick1 = joystick;
                    break;
                case VRJoystickSlot.Right2:
                    RightJoystick2 = joystick;
                    break;
                case VRJoystickSlot.Right3:
                    RightJoystick3 = joystick;
                    break;
            }

            // Axis config first: its duplicate check frees any other slot holding this stick
            // before the button config and label are applied here.
            SetJoystickConfig(currentAssign);

            SetButtonConfig(currentAssign);

            // Repeats the label set inside SetJoystickConfig so the label matches even if a
            // duplicate check changed other labels in between.
            SetJoystickLabel(currentAssign, joystick);

            // A NONE stick, for example from empty stored data, leaves the slot showing 'Assign';
            // any other stick clears the helper text and the caption reads 'Remove'.
            if (joystick == VRJoystick.NONE)
                SetAssignHelperText(currentAssign);
            else
                ClearHelperText(currentAssign);

            // Raised in addition to the joyStickAssigned inside SetJoystickConfig, so one
            // assignment reports the slot twice.
            joyStickAssigned?.Invoke(currentAssign, joystick);

            // Disarming ends the assignment; further movement is ignored until a slot is armed
            // again.
            currentAssign = VRJoystickSlot.NONE;
        }
 
        /// <summary>
        /// Sends the slot's three button actions with its current stick to the controller and
        /// raises joystickChanged; NONE matches no case and does nothing.
        /// </summary>
        void SetButtonConfig(VRJoystickSlot slot)
        {
            switch (slot)
            {
                case VRJoystickSlot.Left1:
                    CraneController.SetButtonConfig(VRJoystickSlot.Left1, LeftJoystick1, LJoy1Button1, LJoy1Button2, LJoy1Button3);
                    joystickChanged?.Invoke(slot, LeftJoystick1);
                    break;
                case VRJoystickSlot.Left2:
                    CraneController.SetButtonConfig(VRJoystickSlot.Left2, LeftJoystick2, LJoy2Button1, LJoy2Button2, LJoy2Button3);
                    joystickChanged?.Invoke(slot, LeftJoystick2);
                    break;
                case VRJoystickSlot.Left3:
                    CraneController.SetButtonConfig(VRJoystickSlot.Left3, LeftJoystick3, LJoy3Button1, LJoy3Button2, LJoy3Button3);
                    joystickChanged?.Invoke(slot, LeftJoystick3);
                    break;
                case VRJoystickSlot.Right1:
                    CraneController.SetButtonConfig(VRJoystickSlot.Right1, RightJoystick1, RJoy1Button1, RJoy1Button2, RJoy1Button3);
                    joystickChanged?.Invoke(slot, RightJoystick1);
                    break;
                case VRJoystickSlot.Right2:
                    CraneController.SetButtonConfig(VRJoystickSlot.Right2, RightJoystick2, RJoy2Button1, RJoy2Button2, RJoy2Button3);
                    joystickChanged?.Invoke(slot, RightJoystick2);
                    break;
                case VRJoystickSlot.Right3:
                    CraneController.SetButtonConfig(VRJoystickSlot.Right3, RightJoystick3, RJoy3Button1, RJoy3Button2, RJoy3Button3);
                    joystickChanged?.Invoke(slot, RightJoystick3);
                    break;
            }
        }

        /// <summary>
        /// Snapshots the slot's stick and its four axis actions into a new JoystickConfig, hands it
        /// to the overload below, then raises joystickChanged. Inversion and deadzone are not part
        /// of this config; they travel through InvertJoystick and SetJoyStickDeadzone. NONE matches
        /// no case and does nothing.
        /// </summary>
        void SetJoystickConfig(VRJoystickSlot slot)
        {
            LVCraneController.JoystickConfig joystickConfig;

            switch (slot)
            {
                case VRJoystickSlot.Left1:
                    joystickConfig = new LVCraneController.JoystickConfig
                    {
                        slot = VRJoystickSlot.Left1,
                        joystick = LeftJoystick1,
                        verticalControl = LJoy1VerticalAxis,
                        horizontalControl = LJoy1HorizontalAxis,
                        verticalControlAlt = LJoy1VerticalAxisAlt,
                        horizontalControlAlt = LJoy1HorizontalAxisAlt
                    };
                    SetJoystickConfig(joystickConfig);
                    joystickChanged?.Invoke(slot, LeftJoystick1);
                    break;
                case VRJoystickSlot.Left2:
                    joystickConfig = new LVCraneController.JoystickConfig
                    {
                        slot = VRJoystickSlot.Left2,
                        joystick = LeftJoystick2,
                        verticalControl = LJoy2VerticalAxis,
                        horizontalControl = LJoy2HorizontalAxis,
                        verticalControlAlt = LJoy2VerticalAxisAlt,
                        horizontalControlAlt = LJoy2HorizontalAxisAlt
                    };
                    SetJoystickConfig(joystickConfig);
                    joystickChanged?.Invoke(slot, LeftJoystick2);
                    break;
                case VRJoystickSlot.Left3:
                    joystickConfig = new LVCraneController.JoystickConfig
                    {
                        slot = VRJoystickSlot.Left3,
                        joystick = LeftJoystick3,
                        verticalControl = LJoy3VerticalAxis,
                        horizontalControl = LJoy3HorizontalAxis,
                        verticalControlAlt = LJoy3VerticalAxisAlt,
                        horizontalControlAlt = LJoy3HorizontalAxisAlt
                    };
                    SetJoystickConfig(joystickConfig);
                    joystickChanged?.Invoke(slot, LeftJoystick3);
                    break;
                case VRJoystickSlot.Right1:
                    joystickConfig = new LVCraneController.JoystickConfig
                    {
                        slot = VRJoystickSlot.Right1,
                        joystick = RightJoystick1,
                        verticalControl = RJoy1VerticalAxis,
                        horizontalControl = RJoy1HorizontalAxis,
                        verticalControlAlt = RJoy1VerticalAxisAlt,
                        horizontalControlAlt = RJoy1HorizontalAxisAlt
                    };
                    SetJoystickConfig(joystickConfig);
                    joystickChanged?.Invoke(slot, RightJoystick1);
                    break;
                case VRJoystickSlot.Right2:
                    joystickConfig = new LVCraneController.JoystickConfig
                    {
                        slot = VRJoystickSlot.Right2,
                        joystick = RightJoystick2,
                        verticalControl = RJoy2VerticalAxis,
                        horizontalControl = RJoy2HorizontalAxis,
                        verticalControlAlt = RJoy2VerticalAxisAlt,
                        horizontalControlAlt = RJoy2HorizontalAxisAlt
                    };
                    SetJoystickConfig(joystickConfig);
                    joystickChanged?.Invoke(slot, RightJoystick2);
                    break;
                case VRJoystickSlot.Right3:
                    joystickConfig = new LVCraneController.JoystickConfig
                    {
                        slot = VRJoystickSlot.Right3,
                        joystick = RightJoystick3,
                        verticalControl = RJoy3VerticalAxis,
                        horizontalControl = RJoy3HorizontalAxis,
                        verticalControlAlt = RJoy3VerticalAxisAlt,
                        horizontalControlAlt = RJoy3HorizontalAxisAlt
                    };
                    SetJoystickConfig(joystickConfig);
                    joystickChanged?.Invoke(slot, RightJoystick3);
                    break;
            }
        }

        /// <summary>
        /// Applies a config to the controller, keeping each physical stick in at most one slot,
        /// then refreshes the slot's label and helper text.
        /// </summary>
        void SetJoystickConfig(LVCraneController.JoystickConfig joystickConfig)
        {
            // When the controller reports the stick already held by another slot, that slot is
            // relabelled without a stick, shown as 'Assign' and unassigned before this config is
            // applied; UnAssignSlot calls back into this method with an empty config for the old
            // slot.
            if (CraneController.CheckForDuplicateAssignments(joystickConfig.joystick, out VRJoystickSlot oldSlot))
            {
                // Reapplying a config to the slot that already holds the stick frees nothing.
                if (joystickConfig.slot != oldSlot)
                {
                    SetJoystickLabel(oldSlot);
                    SetAssignHelperText(oldSlot);
                    UnAssignSlot(oldSlot);
                }
            }

            CraneController.SetJoyStickConfig(joystickConfig);

            SetJoystickLabel(joystickConfig.slot, joystickConfig.joystick);

            // Raised for every applied config, including the empty ones sent when a slot is
            // cleared.
            joyStickAssigned?.Invoke(joystickConfig.slot, joystickConfig.joystick);

            // Relies on enum ordering: any VRJoystick value above NONE counts as a held stick.
            if (joystickConfig.joystick > VRJoystick.NONE)
                ClearHelperText(joystickConfig.slot);
            else
                SetAssignHelperText(joystickConfig.slot);
        }

        /// <summary>
        /// Builds a slot label from side, position and, when given, the stick number. Example: slot
        /// 5 with countOnRight 3 is a right slot, 5 % 3 = 2, so the text is 'Right Middle:'.
        /// </summary>
        void SetJoystickLabel(VRJoystickSlot slot, VRJoystick joystick = VRJoystick.NONE)
        {
            if (slot == VRJoystickSlot.NONE)
                return;

            // Slot values 1 to 3 are the left side, 4 to 6 the right.
            var isLeft = (int)slot < 4;
            var number = (int)slot % 3;
            // A remainder of 0 belongs to the third slot of a side: slot 3 and slot 6 both become
            // number 3, 'Outside'.
            number = number == 0 ? 3 : number;
            var maxOnSide = isLeft ? countOnLeft : countOnRight;
            var labelText = GetJoystickDescriptionText(isLeft, number, maxOnSide);

            // Appends 'J' and the stick's numeric enum value with no space between them.
            if (joystick != VRJoystick.NONE)
                labelText += $"J{(int)joystick}";

            // NONE was rejected above, so the index is at least 0.
            joyLabels[(int)slot - 1].text = labelText;
        }

        /// <summary>
        /// With a side count of 1 only the side is shown, for example 'Right:'; otherwise number 1,
        /// 2 and 3 become Inside, Middle and Outside, which also applies when the side count is 0
        /// or 2.
        /// </summary>
        string GetJoystickDescriptionText(bool isLeft, int number, int maxOnSide)
        {
            var side = isLeft ? "Left" : "Right";

            if (maxOnSide == 1)
                return side + ":";
            if (number == 1)
                return side + " Inside:";
            if (number == 2)
                return side + " Middle:";
            if (number == 3)
                return side + " Outside:";

            return side + ": ";
        }
        /// <summary>
        /// Slot holds a stick: empty helper text, caption 'Remove'. These three text methods index
        /// by (int)slot - 1 without checking, so callers must pass a real slot, never NONE.
        /// </summary>
        void ClearHelperText(VRJoystickSlot slot)
        {
            helperText[(int)slot - 1].text = "";
            assignText[(int)slot - 1].text = REASSIGN_BUTTONTEXT;
        }

        /// <summary>
        /// Slot is empty: assign prompt and caption 'Assign'.
        /// </summary>
        void SetAssignHelperText(VRJoystickSlot slot)
        {
            helperText[(int)slot - 1].text = ASSIGN_HELPLER_TEXT;
            assignText[(int)slot - 1].text = ASSIGN_BUTTONTEXT;
        }

        /// <summary>
        /// Slot is armed: wiggle prompt and caption 'Cancel'.
        /// </summary>
        void SetWiggleHelperText(VRJoystickSlot slot)
        {
            helperText[(int)slot - 1].text = MOVE_JOY_HELPER_TEXT;
            assignText[(int)slot - 1].text = ASSIGNING_BUTTONTEXT;
        }

        /// <summary>
        /// Finds the manager afresh instead of using the cached property; when none is found the
        /// reset is skipped but the panel still reloads. Reloading replays the stored stick slots
        /// onto the controller, while crane settings are only copied into the panel's fields.
        /// </summary>
        void ResetCraneSettings()
        {
            var craneController = FindObjectOfType<LVCraneControlManager>();
            craneController?.ResetDefaultSettings(this.ActiveCraneID);

            LoadCraneControlValues();
        }
        /// <summary>
        /// Same flow as ResetCraneSettings, asking the manager for default controls instead of
        /// default settings before reloading.
        /// </summary>
        void ResetControls()
        {
            var craneController = FindObjectOfType<LVCraneControlManager>();
            craneController?.ResetDefaultControls(this.ActiveCraneID);

            LoadCraneControlValues();
        }
    }
}
