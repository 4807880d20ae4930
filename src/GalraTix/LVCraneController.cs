/*
 * Turns joystick and button input into movement for one crane, identified by a number read from
 * its game object's name. Awake adds movement components to parts of the crane and creates the
 * input actions. OnEnable subscribes handlers that store each stick's latest reading, scaled by
 * the fixed time step, on the matching entry of the joysticks list. FixedUpdate replays those
 * stored readings every physics step through each entry's axis mappings, so a held stick keeps
 * acting until its canceled callback sets it to zero. Button presses fire one-shot actions at
 * once, while held telescope buttons act in FixedUpdate. Configuration calls and loaded control
 * sets rewrite the joysticks list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using LitJSON;
using LitJson;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.XR;

namespace GalraTix
{
    public class LVCraneController : MonoBehaviour
    {
        /// <summary>
        /// Stays -1 until Awake reads the ID from the object's name. Every lookup, event filter and
        /// added component uses it to find this crane's parts and data.
        /// </summary>
        private int craneID = -1;

        /// <summary>
        /// Set by ConfigMenuActive from two UI events. While it is true FixedUpdate does nothing,
        /// but button presses still reach DoButtonAction, which checks only IsActive.
        /// </summary>
        private bool configMenuOpen = false;

        /// <summary>
        /// Supplies the cab tilt and telescoping boom objects read by the getters below. It must be
        /// set before those getters are read, because they dereference it without a null check.
        /// </summary>
        public LVCraneData MyCraneData { get; set; }

        private LVAudioManager audioManager;
        private BoomControl boomControl;
        private JibControl jibcontrol1;
        private CabSwingControl cabSwingControl;
        private HoistControl hoistControl;
        private CabTiltControl cabTiltControl;
        private CraneDrive craneDrive;
        private CraneRotate craneRotate;
        private TelescopingBoom telescopingBoom;
        private EjectionSeat ejectionSeat;
        /// <summary>
        /// Awake sets this to true, so every controller counts as active until the first
        /// active-crane broadcast. After that, only the controller whose ID matches the broadcast
        /// stays true.
        /// </summary>
        public bool IsActive { get; set; }

        /// <summary>
        /// Searches the scene on first use and caches the result. If no audio manager exists, the
        /// field stays null, the search repeats on each access, and the null-conditional calls
        /// below skip the audio.
        /// </summary>
        private LVAudioManager AudioManager
        {
            get
            {
                if (audioManager == null)
                {
                    audioManager = FindObjectOfType<LVAudioManager>();
                }
                return audioManager;
            }
        }

        /// <summary>
        /// The getter re-reads MyCraneData on every access and overwrites the field. A value given
        /// to the setter is therefore replaced on the next read.
        /// </summary>
        public CabTiltControl CabTiltControl
        {
            get
            {
                cabTiltControl = MyCraneData.CabTiltControl;
                return cabTiltControl;
            }
            set => cabTiltControl = value;
        }

        /// <summary>
        /// Like CabTiltControl, this re-reads MyCraneData on every access. Callers use
        /// null-conditional calls, so a crane without a telescoping boom simply ignores telescope
        /// input.
        /// </summary>
        public TelescopingBoom TelescopingBoom
        {
            get
            {
                telescopingBoom = MyCraneData.TelescopicBoom;
                return telescopingBoom;
            }
        }

        public BoomControl BoomControl => boomControl;
        public JibControl Jibcontrol1 => jibcontrol1;
        public CabSwingControl CabSwingControl => cabSwingControl;
        public HoistControl HoistControl => hoistControl;
        public CraneDrive CraneDrive => craneDrive;
        public CraneRotate CraneRotate => craneRotate;

        /// <summary>
        /// On first access this adds an EjectionSeat component to the seat object held by the crane
        /// manager's data for this crane. It then pushes the crane ID on every access, not only
        /// when the component is created.
        /// </summary>
        EjectionSeat EjectionSeat
        {
            get
            {
                if (ejectionSeat is null)
                {
                    ejectionSeat = IXTELIXSingleton<LVCranesManager>.Instance.GetCraneData(craneID).Seat.AddComponent<EjectionSeat>();
                }
                ejectionSeat.SetCraneID(craneID);
                return ejectionSeat;
            }
        }

        /// <summary>
        /// This event is static, so it fires for slot changes on every crane controller. It always
        /// carries the left slot first and the right slot second.
        /// </summary>
        public static event Action<VRJoystickSlot, VRJoystickSlot> activeJoystickChanged;
        public static event Action<Joystick> alternateActionToggled;
        /// <summary>
        /// The int is the entry's index in the joysticks list, not its slot. The vector is the raw
        /// value scaled by the time step, before the deadzone is applied.
        /// </summary>
        public event Action<int, Vector2> joystickMovement;
        /// <summary>
        /// The int is a zero-based button index (0 to 2). GetButtonAction takes 1 to 3 for the same
        /// buttons.
        /// </summary>
        public event Action<VRJoystickSlot, VRButtonActions, int, float> buttonMovement;

        public static float pqcZero = .00085f;

        /// <summary>
        /// One entry per slot: it binds a physical stick to axis and button actions and holds that
        /// stick's live values. Lookups find an entry either by slot or by physical stick, and both
        /// take the first match in the list.
        /// </summary>
        [Serializable]
        public class Joystick
        {
            public VRJoystickSlot slot;
            public VRJoystick joystick;

            VRJoystickActions _verticalControl;
            VRJoystickActions _horizontalControl;
            public VRJoystickActions verticalControlAlt;
            public VRJoystickActions horizontalControlAlt;

            [JsonSkip]
            public bool useVerticalAlt = false;
            [JsonSkip]
            public bool useHorizontalAlt = false;

            /// <summary>
            /// When useVerticalAlt is set, the getter returns the alternate action. The setter
            /// always writes the primary action, so assigning while the alternate is in use does
            /// not change what the getter returns until the toggle is cleared.
            /// </summary>
            public VRJoystickActions verticalControl { get => useVerticalAlt ? verticalControlAlt : _verticalControl; set => _verticalControl = value; }
            public VRJoystickActions horizontalControl { get => useHorizontalAlt ? horizontalControlAlt : _horizontalControl; set => _horizontalControl = value; }

            public VRButtonActions button1;
            public VRButtonActions button2;
            public VRButtonActions button3;

            [JsonSkip]
            public Vector2 value;
            [JsonSkip]
            public float button1Value;
            [JsonSkip]
            public float button2Value;
            [JsonSkip]
            public float button3Value;

            public bool isActive = true;
            public bool invertVert;
            public bool invertHoriz;

            /// <summary>
            /// This is a fraction of full deflection. GetInputWithDeadZone scales it by the time
            /// step before comparing it with the stored value. It only gives a sensible result
            /// below 1, because the rescale divides by one minus this value.
            /// </summary>
            public float deadzone = 0.2f;

            // LitJson, which saves the controls, doesn't read LitJSON's [JsonSkip]: a joystick writes only its other members.
            static Joystick()
            {
                // The exporter writes public fields and public properties. The two control
                // properties are written through their getters, so the saved value is whichever of
                // the primary or alternate action is in effect at that moment.
                JsonMapper.RegisterExporter<Joystick>((joystick, writer) => JsonMapper.ToJson(typeof(Joystick).GetFields().Cast<MemberInfo>().Concat(typeof(Joystick).GetProperties())
                    .Where(m => !m.IsDefined(typeof(JsonSkipAttribute), false))
                    .ToDictionary(m => m.Name, m => m is FieldInfo f ? f.GetValue(joystick) : ((PropertyInfo)m).GetValue(joystick)), writer));
            }

            public Joystick() { }

            public Joystick(VRJoystickSlot slot)
            {
                this.slot = slot;
            }

            public Joystick(VRJoystick joystick)
            {
                this.joystick = joystick;
            }

            /// <summary>
            /// Buttons are numbered from 1. Any other number yields NONE, which DoButtonAction's
            /// switch ignores.
            /// </summary>
            public VRButtonActions GetButtonAction(int button)
            {
                switch (button)
                {
                    case 1:
                        return button1;
                    case 2:
                        return button2;
                    case 3:
                        return button3;
                    default:
                        return VRButtonActions.NONE;
                }
            }
        }

        /// <summary>
        /// Carries only the axis mapping for a slot. SetJoyStickConfig copies it into a Joystick
        /// entry, and button actions are set separately through SetButtonConfig.
        /// </summary>
        [Serializable]
        public class JoystickConfig
        {
            public VRJoystickSlot slot;
            public VRJoystick joystick;

            public VRJoystickActions verticalControl;
            public VRJoystickActions horizontalControl;
            public VRJoystickActions verticalControlAlt;
            public VRJoystickActions horizontalControlAlt;

            public JoystickConfig() { }

            public JoystickConfig(VRJoystickSlot slot)
            {
                this.slot = slot;
            }
        }

        /// <summary>
        /// Lookups return the first matching entry, so if two entries share a slot or a physical
        /// stick, the later one is never found. LoadCraneControls replaces this whole list.
        /// </summary>
        List<Joystick> joysticks = new List<Joystick>();

        JoystickInputActions joystickActions;

        public static event Action ReleaseLoadTriggered;
        public VRJoystickSlot activeSlotLeft;
        public VRJoystickSlot activeSlotRight;

        [SerializeField]
        private Vector2 joy1Value = Vector2.zero;
        [SerializeField]
        private Vector2 joy2Value = Vector2.zero;
        [SerializeField]
        private Vector2 joy3Value = Vector2.zero;
        [SerializeField]
        private Vector2 joy4Value = Vector2.zero;
        [SerializeField]
        private Vector2 joy5Value = Vector2.zero;
        [SerializeField]
        private Vector2 joy6Value = Vector2.zero;

        public void Awake()
        {
            // Must run before OnEnable, which subscribes to joystickActions. Unity calls Awake
            // first, so creating the input actions here keeps that order.
            craneID = Utilities.GetCraneID(gameObject.name);
            AssignCraneControls();
            IsActive = true;

            joystickActions = new JoystickInputActions();
        }

        private void OnEnable()
        {
            // Both UI events feed the same flag, so whichever fires last decides whether
            // FixedUpdate is paused.
            JoystickConfigPanel.configMenuActive += ConfigMenuActive;
            JoystickAssignmentConfirmation.isOpen += ConfigMenuActive;
            LVCranesManager.activeCraneInOperationChanged += ActiveCraneChanged;
            LVCraneControlManager.craneControlLoaded += LoadCraneControls;
            // The performed and canceled callbacks form pairs. Canceled resets the stored reading
            // to zero; without it the last position would keep driving the crane after the stick
            // is released.
            joystickActions.CraneJoystick.Joystick1.performed += Joystick1Axis;
            joystickActions.CraneJoystick.Joystick1.canceled += JoyStick1AxisCanceled;
            joystickActions.CraneJoystick.Joystick2.performed += Joystick2Axis;
            joystickActions.CraneJoystick.Joystick2.canceled += Joystick2AxisCanceled;
            joystickActions.CraneJoystick.Joystick3.performed += Joystick3Axis;
            joystickActions.CraneJoystick.Joystick3.canceled += Joystick3AxisCanceled;
            joystickActions.CraneJoystick.Joystick4.performed += Joystick4Axis;
            joystickActions.CraneJoystick.Joystick4.canceled += JoyStick4AxisCanceled;
            joystickActions.CraneJoystick.Joystick5.performed += Joystick5Axis;
            joystickActions.CraneJoystick.Joystick5.canceled += Joystick5AxisCanceled;
            joystickActions.CraneJoystick.Joystick6.performed += Joystick6Axis;
            joystickActions.CraneJoystick.Joystick6.canceled += Joystick6AxisCanceled;

            // Each button handler is bound to both performed and canceled. The release (canceled)
            // call records a zero value and returns before triggering a one-shot action.
            joystickActions.CraneJoystick.Joy1Button1.performed += Joy1Button1;
            joystickActions.CraneJoystick.Joy1Button2.performed += Joy1Button2;
            joystickActions.CraneJoystick.Joy1Button3.performed += Joy1Button3;

            joystickActions.CraneJoystick.Joy1Button1.canceled += Joy1Button1;
            joystickActions.CraneJoystick.Joy1Button2.canceled += Joy1Button2;
            joystickActions.CraneJoystick.Joy1Button3.canceled += Joy1Button3;

            joystickActions.CraneJoystick.Joy2Button1.performed += Joy2Button1;
            joystickActions.CraneJoystick.Joy2Button2.performed += Joy2Button2;
            joystickActions.CraneJoystick.Joy2Button3.performed += Joy2Button3;

            joystickActions.CraneJoystick.Joy2Button1.canceled += Joy2Button1;
            joystickActions.CraneJoystick.Joy2Button2.canceled += Joy2Button2;
            joystickActions.CraneJoystick.Joy2Button3.canceled += Joy2Button3;

            joystickActions.CraneJoystick.Joy3Button1.performed += Joy3Button1;
            joystickActions.CraneJoystick.Joy3Button2.performed += Joy3Button2;
            joystickActions.CraneJoystick.Joy3Button3.performed += Joy3Button3;

            joystickActions.CraneJoystick.Joy3Button1.canceled += Joy3Button1;
            joystickActions.CraneJoystick.Joy3Button2.canceled += Joy3Button2;
            joystickActions.CraneJoystick.Joy3Button3.canceled += Joy3Button3;

            joystickActions.CraneJoystick.Joy4Button1.performed += Joy4Button1;
            joystickActions.CraneJoystick.Joy4Button2.performed += Joy4Button2;
            joystickActions.CraneJoystick.Joy4Button3.performed += Joy4Button3;

            joystickActions.CraneJoystick.Joy4Button1.canceled += Joy4Button1;
            joystickActions.CraneJoystick.Joy4Button2.canceled += Joy4Button2;
            joystickActions.CraneJoystick.Joy4Button3.canceled += Joy4Button3;

            joystickActions.CraneJoystick.Joy5Button1.performed += Joy5Button1;
            joystickActions.CraneJoystick.Joy5Button2.performed += Joy5Button2;
            joystickActions.CraneJoystick.Joy5Button3.performed += Joy5Button3;

            joystickActions.CraneJoystick.Joy5Button1.canceled += Joy5Button1;
            joystickActions.CraneJoystick.Joy5Button2.canceled += Joy5Button2;
            joystickActions.CraneJoystick.Joy5Button3.canceled += Joy5Button3;

            joystickActions.CraneJoystick.Joy6Button1.performed += Joy6Button1;
            joystickActions.CraneJoystick.Joy6Button2.performed += Joy6Button2;
            joystickActions.CraneJoystick.Joy6Button3.performed += Joy6Button3;

            joystickActions.CraneJoystick.Joy6Button1.canceled += Joy6Button1;
            joystickActions.CraneJoystick.Joy6Button2.canceled += Joy6Button2;
            joystickActions.CraneJoystick.Joy6Button3.canceled += Joy6Button3;

            joystickActions.Enable();
        }

        private void OnDisable()
        {
            // Removes exactly the handlers OnEnable added. Any handler left subscribed would keep
            // calling into this object after it is disabled.
            JoystickConfigPanel.configMenuActive -= ConfigMenuActive;
            JoystickAssignmentConfirmation.isOpen -= ConfigMenuActive;
            LVCranesManager.activeCraneInOperationChanged -= ActiveCraneChanged;
            LVCraneControlManager.craneControlLoaded -= LoadCraneControls;
            joystickActions.CraneJoystick.Joystick1.performed -= Joystick1Axis;
            joystickActions.CraneJoystick.Joystick1.canceled -= JoyStick1AxisCanceled;
            joystickActions.CraneJoystick.Joystick2.performed -= Joystick2Axis;
            joystickActions.CraneJoystick.Joystick2.canceled -= Joystick2AxisCanceled;
            joystickActions.CraneJoystick.Joystick3.performed -= Joystick3Axis;
            joystickActions.CraneJoystick.Joystick3.canceled -= Joystick3AxisCanceled;
            joystickActions.CraneJoystick.Joystick4.performed -= Joystick4Axis;
            joystickActions.CraneJoystick.Joystick4.canceled -= JoyStick4AxisCanceled;
            joystickActions.CraneJoystick.Joystick5.performed -= Joystick5Axis;
            joystickActions.CraneJoystick.Joystick5.canceled -= Joystick5AxisCanceled;
            joystickActions.CraneJoystick.Joystick6.performed -= Joystick6Axis;
            joystickActions.CraneJoystick.Joystick6.canceled -= Joystick6AxisCanceled;

            joystickActions.CraneJoystick.Joy1Button1.performed -= Joy1Button1;
            joystickActions.CraneJoystick.Joy1Button2.performed -= Joy1Button2;
            joystickActions.CraneJoystick.Joy1Button3.performed -= Joy1Button3;

            joystickActions.CraneJoystick.Joy1Button1.canceled -= Joy1Button1;
            joystickActions.CraneJoystick.Joy1Button2.canceled -= Joy1Button2;
            joystickActions.CraneJoystick.Joy1Button3.canceled -= Joy1Button3;

            joystickActions.CraneJoystick.Joy2Button1.performed -= Joy2Button1;
            joystickActions.CraneJoystick.Joy2Button2.performed -= Joy2Button2;
            joystickActions.CraneJoystick.Joy2Button3.performed -= Joy2Button3;

            joystickActions.CraneJoystick.Joy2Button1.canceled -= Joy2Button1;
            joystickActions.CraneJoystick.Joy2Button2.canceled -= Joy2Button2;
            joystickActions.CraneJoystick.Joy2Button3.canceled -= Joy2Button3;

            joystickActions.CraneJoystick.Joy3Button1.performed -= Joy3Button1;
            joystickActions.CraneJoystick.Joy3Button2.performed -= Joy3Button2;
            joystickActions.CraneJoystick.Joy3Button3.performed -= Joy3Button3;

            joystickActions.CraneJoystick.Joy3Button1.canceled -= Joy3Button1;
            joystickActions.CraneJoystick.Joy3Button2.canceled -= Joy3Button2;
            joystickActions.CraneJoystick.Joy3Button3.canceled -= Joy3Button3;

            joystickActions.CraneJoystick.Joy4Button1.performed -= Joy4Button1;
            joystickActions.CraneJoystick.Joy4Button2.performed -= Joy4Button2;
            joystickActions.CraneJoystick.Joy4Button3.performed -= Joy4Button3;

            joystickActions.CraneJoystick.Joy4Button1.canceled -= Joy4Button1;
            joystickActions.CraneJoystick.Joy4Button2.canceled -= Joy4Button2;
            joystickActions.CraneJoystick.Joy4Button3.canceled -= Joy4Button3;

            joystickActions.CraneJoystick.Joy5Button1.performed -= Joy5Button1;
            joystickActions.CraneJoystick.Joy5Button2.performed -= Joy5Button2;
            joystickActions.CraneJoystick.Joy5Button3.performed -= Joy5Button3;

            joystickActions.CraneJoystick.Joy5Button1.canceled -= Joy5Button1;
            joystickActions.CraneJoystick.Joy5Button2.canceled -= Joy5Button2;
            joystickActions.CraneJoystick.Joy5Button3.canceled -= Joy5Button3;

            joystickActions.CraneJoystick.Joy6Button1.performed -= Joy6Button1;
            joystickActions.CraneJoystick.Joy6Button2.performed -= Joy6Button2;
            joystickActions.CraneJoystick.Joy6Button3.performed -= Joy6Button3;

            joystickActions.CraneJoystick.Joy6Button1.canceled -= Joy6Button1;
            joystickActions.CraneJoystick.Joy6Button2.canceled -= Joy6Button2;
            joystickActions.CraneJoystick.Joy6Button3.canceled -= Joy6Button3;



            joystickActions.Disable();
        }

        /// <summary>
        /// Each broadcast sets IsActive on every controller, so at most the one whose ID matches
        /// stays active.
        /// </summary>
        private void ActiveCraneChanged(int craneID)
        {
            if (this.craneID == craneID)
            {
                IsActive = true;
            }
            else
            {
                IsActive = false;
            }
        }

        /// <summary>
        /// Each found part gets a new component bound to this crane's ID. A part that is not found
        /// leaves its field null. Each call adds new components rather than reusing existing ones.
        /// </summary>
        public void AssignCraneControls()
        {
            GameObject hoist = Utilities.GetLevelObjOnCrane(craneID, 17);
            if (hoist != null)
            {
                hoistControl = hoist.AddComponent<HoistControl>();
                hoistControl.SetCraneID(craneID);
            }

            //Assign boom
            GameObject swingAxis = Utilities.GetLevelObjOnCrane(craneID, 8);
            // The boom component is initialised with the swing-axis object, which may be null if
            // that part was not found.
            GameObject boomAxis = Utilities.GetLevelObjOnCrane(craneID, 9);
            if (boomAxis != null)
            {
                boomControl = boomAxis.AddComponent<BoomControl>();
                boomControl.Init(swingAxis);
                boomControl.SetCraneID(craneID);
            }

            GameObject jib1 = Utilities.GetLevelObjOnCrane(craneID, 14);
            if (jib1 != null)
            {
                jibcontrol1 = jib1.AddComponent<JibControl>();
                jibcontrol1.SetCraneID(craneID);
                jibcontrol1.Init();
            }

            //Assign CabSwingControl
            GameObject cabPivotSwing = Utilities.GetLevelObjOnCrane(craneID, 4);
            if (cabPivotSwing != null)
            {
                cabSwingControl = cabPivotSwing.AddComponent<CabSwingControl>();
                cabSwingControl.SetCraneID(craneID);
            }

            // Driving and turning both live on the same object, so both axis actions move the same
            // body.
            GameObject boxTrack = Utilities.GetLevelObjOnCrane(craneID, 1);
            if (boxTrack != null)
            {
                craneDrive = boxTrack.AddComponent<CraneDrive>();
                craneRotate = boxTrack.AddComponent<CraneRotate>();
                craneDrive.SetCraneID(craneID);
                craneRotate.SetCraneID(craneID);
            }
        }

        /// <summary>
        /// Runs every physics step. For each usable entry it applies the horizontal axis, then the
        /// vertical axis, raises the movement event, and then handles held buttons. A paused or
        /// inactive controller skips all of this.
        /// </summary>
        private void FixedUpdate()
        {
            if (!IsActive || configMenuOpen)
            {
                return;
            }

            for (int i = 0; i < joysticks.Count; i++)
            {
                // Entries with no physical stick assigned are skipped, including those whose stick
                // was cleared by CheckForDuplicateAssignments.
                if (joysticks[i] == null || joysticks[i].joystick == VRJoystick.NONE)
                {
                    continue;
                }

                if (!joysticks[i].isActive)
                {
                    continue;
                }

                // The deadzone is applied before inversion and before the action is dispatched.
                // The raw value is also used by FilterDuplicateAssignments and sent unchanged in
                // joystickMovement.
                DoJoystickAction(joysticks[i].horizontalControl, GetInputWithDeadZone(joysticks[i].value.x, joysticks[i].deadzone), joysticks[i].invertHoriz);
                DoJoystickAction(joysticks[i].verticalControl, GetInputWithDeadZone(joysticks[i].value.y, joysticks[i].deadzone), joysticks[i].invertVert);
                joystickMovement?.Invoke(i, joysticks[i].value);

                DoButtonContinousAction(joysticks[i].button1Value, joysticks[i].button1);
                DoButtonContinousAction(joysticks[i].button2Value, joysticks[i].button2);
                DoButtonContinousAction(joysticks[i].button3Value, joysticks[i].button3);

                // These fire every step for each usable entry, even when every button reads zero.
                buttonMovement?.Invoke(joysticks[i].slot, joysticks[i].button1, 0, joysticks[i].button1Value);
                buttonMovement?.Invoke(joysticks[i].slot, joysticks[i].button2, 1, joysticks[i].button2Value);
                buttonMovement?.Invoke(joysticks[i].slot, joysticks[i].button3, 2, joysticks[i].button3Value);
            }
        }

        private void ConfigMenuActive(bool configMenuOpen)
        {
            this.configMenuOpen = configMenuOpen;
        }

        /// <summary>
        /// Stores the reading pre-multiplied by the fixed time step. For example, full deflection
        /// (1, 0) with a step of 0.02 is stored as (0.02, 0). DoJoystickAction divides by the step
        /// again when it passes the value to audio.
        /// </summary>
        private void Joystick1Axis(InputAction.CallbackContext joystick1)
        {
            joy1Value = joystick1.ReadValue<Vector2>();
            TrySetJoystickValue(VRJoystick.JOYSTICK_1, joy1Value * Time.fixedDeltaTime);
        }

        private void Joystick2Axis(InputAction.CallbackContext joystick2)
        {
            joy2Value = joystick2.ReadValue<Vector2>();
            TrySetJoystickValue(VRJoystick.JOYSTICK_2, joy2Value * Time.fixedDeltaTime);
        }

        private void Joystick3Axis(InputAction.CallbackContext joystick3)
        {
            joy3Value = joystick3.ReadValue<Vector2>();
            TrySetJoystickValue(VRJoystick.JOYSTICK_3, joy3Value * Time.fixedDeltaTime);
        }

        private void Joystick4Axis(InputAction.CallbackContext joystick4)
        {
            joy4Value = joystick4.ReadValue<Vector2>();
            TrySetJoystickValue(VRJoystick.JOYSTICK_4, joy4Value * Time.fixedDeltaTime);
        }

        private void Joystick5Axis(InputAction.CallbackContext joystick5)
        {
            joy5Value = joystick5.ReadValue<Vector2>();
            TrySetJoystickValue(VRJoystick.JOYSTICK_5, joy5Value * Time.fixedDeltaTime);
        }

        private void Joystick6Axis(InputAction.CallbackContext joystick6)
        {
            joy6Value = joystick6.ReadValue<Vector2>();
            TrySetJoystickValue(VRJoystick.JOYSTICK_6, joy6Value * Time.fixedDeltaTime);
        }

        /// <summary>
        /// Zeroes the stored value so FixedUpdate stops moving the crane. A zero value can still be
        /// suppressed by FilterDuplicateAssignments if another stick drives the same action.
        /// </summary>
        private void JoyStick1AxisCanceled(InputAction.CallbackContext context)
        {
            TrySetJoystickValue(VRJoystick.JOYSTICK_1, Vector2.zero);
        }

        private void Joystick2AxisCanceled(InputAction.CallbackContext context)
        {
            TrySetJoystickValue(VRJoystick.JOYSTICK_2, Vector2.zero);
        }

        private void Joystick3AxisCanceled(InputAction.CallbackContext context)
        {
            TrySetJoystickValue(VRJoystick.JOYSTICK_3, Vector2.zero);
        }

        private void JoyStick4AxisCanceled(InputAction.CallbackContext context)
        {
            TrySetJoystickValue(VRJoystick.JOYSTICK_4, Vector2.zero);
        }

        private void Joystick5AxisCanceled(InputAction.CallbackContext context)
        {
            TrySetJoystickValue(VRJoystick.JOYSTICK_5, Vector2.zero);
        }

        private void Joystick6AxisCanceled(InputAction.CallbackContext context)
        {
            TrySetJoystickValue(VRJoystick.JOYSTICK_6, Vector2.zero);
        }

        #region Joystick 6 Buttons
        /// <summary>
        /// The value is recorded first, so a held button also drives continuous actions in
        /// FixedUpdate. The one-shot action runs only while the button reads as pressed, so the
        /// release callback records zero and stops there.
        /// </summary>
        private void Joy6Button3(InputAction.CallbackContext context)
        {
            TrySetButtonValue(VRJoystick.JOYSTICK_6, 3, context.ReadValue<float>());
            if (!context.ReadValueAsButton())
            {
                return;
            }
            DoButtonAction(VRJoystick.JOYSTICK_6, 3, context.ReadValue<float>());
        }

        private void Joy6Button2(InputAction.CallbackContext context)
        {
            TrySetButtonValue(VRJoystick.JOYSTICK_6, 2, context.ReadValue<float>());
            if (!context.ReadValueAsButton())
            {
                return;
            }
            DoButtonAction(VRJoystick.JOYSTICK_6, 2, context.ReadValue<float>());
        }

        private void Joy6Button1(InputAction.CallbackContext context)
        {
            TrySetButtonValue(VRJoystick.JOYSTICK_6, 1, context.ReadValue<float>());
            if (!context.ReadValueAsButton())
            {
                return;
            }
            DoButtonAction(VRJoystick.JOYSTICK_6, 1, context.ReadValue<float>());
        }

        #endregion

        #region Joystick 5 Buttons
        private void Joy5Button3(InputAction.CallbackContext context)
        {
            TrySetButtonValue(VRJoystick.JOYSTICK_5, 3, context.ReadValue<float>());
            if (!context.ReadValueAsButton())
            {
                return;
            }
            DoButtonAction(VRJoystick.JOYSTICK_5, 3, context.ReadValue<float>());
        }

        private void Joy5Button2(InputAction.CallbackContext context)
        {
            TrySetButtonValue(VRJoystick.JOYSTICK_5, 2, context.ReadValue<float>());
            if (!context.ReadValueAsButton())
            {
                return;
            }
            DoButtonAction(VRJoystick.JOYSTICK_5, 2, context.ReadValue<float>());
        }

        private void Joy5Button1(InputAction.CallbackContext context)
        {
            TrySetButtonValue(VRJoystick.JOYSTICK_5, 1, context.ReadValue<float>());
            if (!context.ReadValueAsButton())
            {
                return;
            }
            DoButtonAction(VRJoystick.JOYSTICK_5, 1, context.ReadValue<float>());
        }
        #endregion

        #region Joystick 4 Buttons
        private void Joy4Button3(InputAction.CallbackContext context)
        {
            TrySetButtonValue(VRJoystick.JOYSTICK_4, 3, context.ReadValue<float>());
            if (!context.ReadValueAsButton())
            {
                return;
            }
            DoButtonAction(VRJoystick.JOYSTICK_4, 3, context.ReadValue<float>());
        }

        private void Joy4Button2(InputAction.CallbackContext context)
        {
            TrySetButtonValue(VRJoystick.JOYSTICK_4, 2, context.ReadValue<float>());
            if (!context.ReadValueAsButton())
            {
                return;
            }
            DoButtonAction(VRJoystick.JOYSTICK_4, 2, context.ReadValue<float>());
        }

        private void Joy4Button1(InputAction.CallbackContext context)
        {
            TrySetButtonValue(VRJoystick.JOYSTICK_4, 1, context.ReadValue<float>());
            if (!context.ReadValueAsButton())
            {
                return;
            }
            DoButtonAction(VRJoystick.JOYSTICK_4, 1, context.ReadValue<float>());
        }
        #endregion
        #region Joystick 3 Buttons
        private void Joy3Button3(InputAction.CallbackContext context)
        {
            TrySetButtonValue(VRJoystick.JOYSTICK_3, 3, context.ReadValue<float>());
            if (!context.ReadValueAsButton())
            {
                return;
            }
            DoButtonAction(VRJoystick.JOYSTICK_3, 3, context.ReadValue<float>());
        }

        private void Joy3Button2(InputAction.CallbackContext context)
        {
            TrySetButtonValue(VRJoystick.JOYSTICK_3, 2, context.ReadValue<float>());
            if (!context.ReadValueAsButton())
            {
                return;
            }
            DoButtonAction(VRJoystick.JOYSTICK_3, 2, context.ReadValue<float>());
        }

        private void Joy3Button1(InputAction.CallbackContext context)
        {
            TrySetButtonValue(VRJoystick.JOYSTICK_3, 1, context.ReadValue<float>());
            if (!context.ReadValueAsButton())
            {
                return;
            }
            DoButtonAction(VRJoystick.JOYSTICK_3, 1, context.ReadValue<float>());
        }
        #endregion
        #region Joystick 2 Buttons
        private void Joy2Button3(InputAction.CallbackContext context)
        {
            TrySetButtonValue(VRJoystick.JOYSTICK_2, 3, context.ReadValue<float>());
            if (!context.ReadValueAsButton())
            {
                return;
            }
            DoButtonAction(VRJoystick.JOYSTICK_2, 3, context.ReadValue<float>());
        }

        private void Joy2Button2(InputAction.CallbackContext context)
        {
            TrySetButtonValue(VRJoystick.JOYSTICK_2, 2, context.ReadValue<float>());
            if (!context.ReadValueAsButton())
            {
                return;
            }
            DoButtonAction(VRJoystick.JOYSTICK_2, 2, context.ReadValue<float>());
        }

        private void Joy2Button1(InputAction.CallbackContext context)
        {
            TrySetButtonValue(VRJoystick.JOYSTICK_2, 1, context.ReadValue<float>());
            if (!context.ReadValueAsButton())
            {
                return;
            }
            DoButtonAction(VRJoystick.JOYSTICK_2, 1, context.ReadValue<float>());
        }
        #endregion
        #region Joystick 1 Buttons
        private void Joy1Button3(InputAction.CallbackContext context)
        {
            TrySetButtonValue(VRJoystick.JOYSTICK_1, 3, context.ReadValue<float>());
            if (!context.ReadValueAsButton())
            {
                return;
            }
            DoButtonAction(VRJoystick.JOYSTICK_1, 3, context.ReadValue<float>());
        }

        private void Joy1Button2(InputAction.CallbackContext context)
        {
            TrySetButtonValue(VRJoystick.JOYSTICK_1, 2, context.ReadValue<float>());
            if (!context.ReadValueAsButton())
            {
                return;
            }
            DoButtonAction(VRJoystick.JOYSTICK_1, 2, context.ReadValue<float>());
        }

        private void Joy1Button1(InputAction.CallbackContext context)
        {
            TrySetButtonValue(VRJoystick.JOYSTICK_1, 1, context.ReadValue<float>());
            if (!context.ReadValueAsButton())
            {
                return;
            }
            DoButtonAction(VRJoystick.JOYSTICK_1, 1, context.ReadValue<float>());
        }
        #endregion


        //===========================================================================================================================================================

        public void SetJoyStickConfig(JoystickConfig joystickConfig)
        {
            // An entry already holding this slot is updated in place, keeping its button actions,
            // invert flags and deadzone. Otherwise a new entry is added. In both cases the entry
            // is reactivated, and slot NONE is ignored.
            if (joystickConfig.slot == VRJoystickSlot.NONE)
            {
                return;
            }
            Joystick joy;
            if (TryGetJoystick(joystickConfig.slot, out joy))
            {
                joy.joystick = joystickConfig.joystick;
                joy.verticalControl = joystickConfig.verticalControl;
                joy.horizontalControl = joystickConfig.horizontalControl;
                joy.verticalControlAlt = joystickConfig.verticalControlAlt;
                joy.horizontalControlAlt = joystickConfig.horizontalControlAlt;
                joy.isActive = true;

            }
            else
            {
                joy = new Joystick();
                joy.slot = joystickConfig.slot;
                joy.joystick = joystickConfig.joystick;
                joy.verticalControl = joystickConfig.verticalControl;
                joy.horizontalControl = joystickConfig.horizontalControl;
                joy.verticalControlAlt = joystickConfig.verticalControlAlt;
                joy.horizontalControlAlt= joystickConfig.horizontalControlAlt;
                joy.isActive = true;
                joysticks.Add(joy);
            }
        }

        /// <summary>
        /// Looks up the entry by slot. Only a new entry receives the given physical stick; for an
        /// existing entry the joystick parameter is ignored.
        /// </summary>
        public void SetButtonConfig(VRJoystickSlot slot, VRJoystick joystick, VRButtonActions button1, VRButtonActions button2, VRButtonActions button3)
        {
            if (slot == VRJoystickSlot.NONE)
            {
                return;
            }
            Joystick joy;
            if (TryGetJoystick(slot, out joy))
            {
                joy.button1 = button1;
                joy.button2 = button2;
                joy.button3 = button3;
            }
            else
            {
                joy = new Joystick(joystick);
                joy.slot = slot;
                joy.button1 = button1;
                joy.button2 = button2;
                joy.button3 = button3;
                joysticks.Add(joy);
            }
        }

        //===========================================================================================================================================================

        public bool CheckForDuplicateAssignments(VRJoystick joystick, out VRJoystickSlot slot)
        {
            // Besides reporting a conflict, this clears the physical stick from the first entry
            // that already uses it, so that entry is skipped until it is reassigned. It returns
            // that entry's slot; NONE never counts as a duplicate.
            if (joystick != VRJoystick.NONE && joysticks.Any(x => x.joystick == joystick))
            {
                Joystick joy = joysticks.Where(x => x.joystick == joystick).First();
                joy.joystick = VRJoystick.NONE;
                slot = joy.slot;
                return true;
            }
            slot = VRJoystickSlot.NONE;
            return false;
        }

        //===========================================================================================================================================================

        public void SetJoyStickDeadzone(VRJoystick joystick, float deadzone)
        {
            // Keyed by physical stick, not by slot. Nothing changes if no entry uses that stick.
            Joystick joy;
            if (TryGetJoystick(joystick, out joy))
            {
                joy.deadzone = deadzone;
            }
        }

        //===========================================================================================================================================================

        public void SetJoystickActive(VRJoystickSlot slot, bool isActive)
        {
            // An inactive entry keeps its values but FixedUpdate skips it. SetJoyStickConfig turns
            // it back on.
            Joystick joy;
            if (TryGetJoystick(slot, out joy))
            {
                joy.isActive = isActive;
            }
        }

        //==============================================================================================================================================================

        void TrySetJoystickValue(VRJoystick joystick, Vector2 value)
        {
            // Input for a stick that no entry uses is dropped. Input that is stored also makes its
            // slot the active one for its hand.
            Joystick joy;
            if (TryGetJoystick(joystick, out joy))
            {
                joy.value = value;
                SetActiveSlot(joy);
            }
        }

        /// <summary>
        /// Slots below Right1 count as the left hand and the rest as the right, so the slot
        /// enum order must keep that split. The event fires only when the active slot of a hand
        /// actually changes, and always reports both hands.
        /// </summary>
        void SetActiveSlot(Joystick joystick)
        {
            if (joystick.slot < VRJoystickSlot.Right1)
            {
                if (activeSlotLeft != joystick.slot)
                {
                    activeSlotLeft = joystick.slot;
                    activeJoystickChanged?.Invoke(activeSlotLeft, activeSlotRight);
                }
            }
            else
            {
                if (activeSlotRight != joystick.slot)
                {
                    activeSlotRight = joystick.slot;
                    activeJoystickChanged?.Invoke(activeSlotLeft, activeSlotRight);
                }
            }
        }

        /// <summary>
        /// Any index other than 1 or 2 writes button 3's value. The handlers in this class only
        /// pass 1, 2 or 3.
        /// </summary>
        void TrySetButtonValue(VRJoystick joystick, int buttonIndex, float value)
        {
            Joystick joy;
            if (TryGetJoystick(joystick, out joy))
            {
                if (buttonIndex == 1)
                {
                    joy.button1Value = value;
                }
                else if (buttonIndex == 2)
                {
                    joy.button2Value = value;
                }
                else
                {
                    joy.button3Value = value;
                }
            }
        }

        bool TryGetJoystick(VRJoystick joystick, out Joystick joy)
        {
            joy = joysticks.Where(x => x.joystick == joystick).FirstOrDefault();
            return joy != null;
        }

        public bool TryGetJoystick(VRJoystickSlot slot, out Joystick joy)
        {
            joy = joysticks.Where(x => x.slot == slot).FirstOrDefault();
            return joy != null;
        }

        /// <summary>
        /// Works on the time-scaled value, so the threshold is scaled by the step as well. The
        /// result is rescaled so full deflection still gives full output. With a step of 0.02 and a
        /// deadzone of 0.2, the threshold is 0.004: an input of 0.003 gives 0, 0.01 gives (0.01 −
        /// 0.004) / 0.8 = 0.0075, and 0.02 gives 0.016 / 0.8 = 0.02. A deadzone of zero or less
        /// returns the input unchanged.
        /// </summary>
        float GetInputWithDeadZone(float input, float deadzone)
        {
            if (deadzone <= 0)
            {
                return input;
            }
            float checkedDeadZone = deadzone;
            if (Mathf.Abs(input) < checkedDeadZone * Time.fixedDeltaTime)
            {
                return 0;
            }

            return Mathf.Sign(input) * (Mathf.Abs(input) - checkedDeadZone * Time.fixedDeltaTime) / (1 - checkedDeadZone);

        }

        void DoJoystickAction(VRJoystickActions control, float value, bool invert)
        {
            // Audio receives the value divided by the step, back in stick units and before
            // inversion.
            AudioManager?.PlayAudio(control, value / Time.fixedDeltaTime);
            value = invert ? -value : value;
            // A zero value is sent on so the part stops, unless another axis mapped to the same
            // action is still moving it.
            if (!FilterDuplicateAssignments(control, value))
            {
                return;
            }

            // Hoist and telescope receive the negated value. The boom, cab swing, hoist, drive and
            // jib cases call fields set in AssignCraneControls directly, while the telescope goes
            // through a null-conditional call.
            switch (control)
            {
                case VRJoystickActions.BOOM:
                    boomControl.Move(value);
                    break;
                case VRJoystickActions.CAB_SWING:
                    cabSwingControl.Move(value);
                    break;
                case VRJoystickActions.HOIST:
                    hoistControl.Move(-value);
                    break;
                case VRJoystickActions.DRIVE_ACCELERATE:
                    craneDrive.Move(value);
                    break;
                case VRJoystickActions.DRIVE_TURN:
                    craneRotate.Move(value);
                    break;
                case VRJoystickActions.JIB1:
                    jibcontrol1.Move(value);
                    break;
                case VRJoystickActions.TELESCOPE:
                    TelescopingBoom?.Move(-value);
                    break;
            }
        }

        /// <summary>
        /// Non-zero input always passes, and zero on an unmapped axis never does. When several axes
        /// across all entries share one action, a zero passes only if none of them has a non-zero
        /// raw value. A raw value inside its deadzone therefore still counts as moving here.
        /// </summary>
        bool FilterDuplicateAssignments(VRJoystickActions control, float value)
        {
            if (Mathf.Abs(value) > 0)
            {
                return true;
            }
            if (control == VRJoystickActions.NONE)
            {
                return false;
            }
            if (joysticks.Count(x => x.verticalControl == control) + joysticks.Count(x => x.horizontalControl == control) <= 1)
            {
                return true;
            }
            foreach (var joystick in joysticks.Where(x => x.verticalControl == control))
            {
                if (Mathf.Abs(joystick.value.y) > 0)
                {
                    return false;
                }
            }
            foreach (var joystick in joysticks.Where(x => x.horizontalControl == control))
            {
                if (Mathf.Abs(joystick.value.x) > 0)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Runs once per press from the button handlers, unlike the continuous telescope actions in
        /// FixedUpdate. The value is the pressed button's reading, so it is above zero in normal
        /// use.
        /// </summary>
        void DoButtonAction(VRJoystick joystick, int button, float value)
        {
            if (!IsActive)
            {
                return;
            }


            // When lookup fails the action is NONE, so the toggle cases below, which use joy, are
            // reached only when an entry was found.
            VRButtonActions buttonAction = TryGetJoystick(joystick, out Joystick joy) ? joy.GetButtonAction(button) : VRButtonActions.NONE;
            AudioManager?.PlayAudio(buttonAction, value);
            switch (buttonAction)
            {
                case VRButtonActions.RELEASE_LOAD:
                    ReleaseLoadTriggered?.Invoke();
                    break;
                case VRButtonActions.CAB_TILT_UP:
                    // Only the sign of the value is used, so an analogue button tilts by a fixed
                    // step of 1 in either direction.
                    CabTiltControl?.Move(-Mathf.Sign(value));
                    break;
                case VRButtonActions.CAB_TILT_DOWN:
                    CabTiltControl?.Move(Mathf.Sign(value));
                    break;
                case VRButtonActions.EJECTION_SEAT:
                    EjectionSeat.Move(value);
                    break;
                case VRButtonActions.TOGGLE_VERTICAL_ALT:
                    
                    // Each press flips the alternate mapping, and that entry's next FixedUpdate
                    // uses the other action for the axis. The static event reports the whole
                    // entry.
                    if (value > 0)
                    {
                        joy.useVerticalAlt = !joy.useVerticalAlt;
                        alternateActionToggled?.Invoke(joy);
                    }

                    break;

                case VRButtonActions.TOGGLE_HORIZONTAL_ALT:

                    if (value > 0)
                    {
                        joy.useHorizontalAlt = !joy.useHorizontalAlt;
                        alternateActionToggled?.Invoke(joy);
                    }

                    break;


            }
        }

        /// <summary>
        /// Called every step with the stored button value. The value is scaled by the step here
        /// because, unlike stick readings, button values are stored unscaled.
        /// </summary>
        void DoButtonContinousAction(float value, VRButtonActions buttonAction)
        {
            if (value == 0)
            {
                return;
            }
            switch (buttonAction)
            {
                case VRButtonActions.TELESCOPE_OUT:
                    TelescopingBoom?.Move(-value * Time.fixedDeltaTime);
                    break;
                case VRButtonActions.TELESCOPE_IN:
                    TelescopingBoom?.Move(value * Time.fixedDeltaTime);
                    break;
            }
        }


        //==========================================================================================================================================================
        public bool IsSlotAssigned(VRJoystickSlot slot)
        {
            // Counts as assigned only when an entry exists for the slot and a physical stick is
            // bound to it.
            return TryGetJoystick(slot, out Joystick joy) && joy.joystick != VRJoystick.NONE;
        }

        /// <summary>
        /// Both flags are overwritten together. Inversion is applied after the deadzone in
        /// DoJoystickAction.
        /// </summary>
        public void InvertJoystick(VRJoystickSlot slot, bool invertVert, bool invertHoriz)
        {
            if (TryGetJoystick(slot, out Joystick joy))
            {
                joy.invertVert = invertVert;
                joy.invertHoriz = invertHoriz;
            }
        }

        public void LoadCraneControls(CraneControlsParameter craneControls, int craneID)
        {
            // The load event is broadcast to every crane controller, so each one keeps only the
            // set meant for its own ID.
            if (this.craneID != craneID)
            {
                return;
            }
            // Replaces the list with a new one, dropping any live values, alternate toggles and
            // entries added by earlier configuration calls.
            joysticks = craneControls.joysticks.ToList();
        }

        public static LVCraneController GetActiveCraneController()
        {
            // Scans the scene on every call. Because every controller starts active, more than one
            // may match before the first active-crane broadcast; the result then depends on the
            // search order.
            return FindObjectsOfType<LVCraneController>().FirstOrDefault(x => x.IsActive);
        }

        public static LVCraneController GetCraneController(int craneID)
        {
            // Scans the scene on every call and returns null if no controller has that ID.
            return FindObjectsOfType<LVCraneController>().FirstOrDefault(x => x.craneID == craneID);
        }
    }
}
