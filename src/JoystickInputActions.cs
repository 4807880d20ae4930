using UnityEngine.InputSystem;

/// <summary>
/// The crane cab's joysticks, in the shape the Input System generates from an actions asset: the
/// asset is built from its JSON, and the "CraneJoystick" map's actions are typed properties:
/// six stick axes (a Vector2 each), three buttons per stick, the menu toggle (key M) and the view
/// re-centring (key R), on keys so that they take no stick's button from the crane. Stick and
/// button N are bound to every joystick and keep only the PQC joystick N ("PQCJoystick",
/// "PQCJoystick1" ...): JoystickFilter and PQButton filter by device, PQStick rescales the raw stick.
/// </summary>
public class JoystickInputActions
{
    /// <summary>
    /// Owns the one map built from the JSON below. Enable and Disable act on this whole asset, so
    /// the keyboard actions are switched on and off together with the sticks.
    /// </summary>
    public InputActionAsset asset { get; }

    /// <summary>
    /// The only map in the asset; every action field below is looked up in it by name.
    /// </summary>
    private readonly InputActionMap m_CraneJoystick;
    /// <summary>
    /// Stick actions are Value actions of type Vector2 with initialStateCheck on. A stick already
    /// off centre when the asset is enabled reports its position without waiting for it to move.
    /// Joystick N reads only the device that JoystickFilter with joystickID N accepts, so Joystick1
    /// follows "PQCJoystick" and Joystick6 follows "PQCJoystick5".
    /// </summary>
    private readonly InputAction m_CraneJoystick_Joystick1;
    private readonly InputAction m_CraneJoystick_Joystick2;
    private readonly InputAction m_CraneJoystick_Joystick3;
    private readonly InputAction m_CraneJoystick_Joystick4;
    private readonly InputAction m_CraneJoystick_Joystick5;
    private readonly InputAction m_CraneJoystick_Joystick6;
    /// <summary>
    /// Button actions have initialStateCheck off, so a button already held when the asset is
    /// enabled is not reported until its state changes.
    /// </summary>
    private readonly InputAction m_CraneJoystick_Joy1Button1;
    private readonly InputAction m_CraneJoystick_Joy1Button2;
    private readonly InputAction m_CraneJoystick_Joy1Button3;
    private readonly InputAction m_CraneJoystick_Joy2Button1;
    private readonly InputAction m_CraneJoystick_Joy2Button2;
    private readonly InputAction m_CraneJoystick_Joy2Button3;
    private readonly InputAction m_CraneJoystick_Joy3Button1;
    private readonly InputAction m_CraneJoystick_Joy3Button2;
    private readonly InputAction m_CraneJoystick_Joy3Button3;
    private readonly InputAction m_CraneJoystick_Joy4Button1;
    private readonly InputAction m_CraneJoystick_Joy4Button2;
    private readonly InputAction m_CraneJoystick_Joy4Button3;
    private readonly InputAction m_CraneJoystick_Joy5Button1;
    private readonly InputAction m_CraneJoystick_Joy5Button2;
    private readonly InputAction m_CraneJoystick_Joy5Button3;
    private readonly InputAction m_CraneJoystick_Joy6Button1;
    private readonly InputAction m_CraneJoystick_Joy6Button2;
    private readonly InputAction m_CraneJoystick_Joy6Button3;
    /// <summary>
    /// Bound to the M key with no processor, so it fires from any keyboard and never depends on
    /// which joysticks are plugged in.
    /// </summary>
    private readonly InputAction m_CraneJoystick_MenuToggle;
    /// <summary>
    /// Bound to the R key in the same way as MenuToggle.
    /// </summary>
    private readonly InputAction m_CraneJoystick_ReCenter;

    public JoystickInputActions()
    {
        // Every action is found by name after this, so the action names here must match the
        // FindAction strings exactly; a mismatch throws in this constructor. The six stick
        // bindings all use <Joystick>/stick, which matches the stick of every joystick, and differ
        // only in the JoystickFilter joystickID. That argument fills the interaction's public
        // joystickID field, so joystickID=1 keeps "PQCJoystick" and joystickID=6 keeps
        // "PQCJoystick5". PQStick takes no argument and is applied to all six alike. The button
        // bindings have no interaction; the PQButton processor takes the same joystickID numbering
        // instead. Button1 of each stick is bound to the trigger, Button2 and Button3 to button2
        // and button3, so Joy3Button2 reads button2 of "PQCJoystick2". Adding a seventh stick
        // means a new action, a new binding with joystickID=7, a new field and a new FindAction
        // line. controlSchemes is empty, so no binding is limited to a scheme or device group.
        asset = InputActionAsset.FromJson(@"{
    ""name"": ""JoystickInputActions"",
    ""maps"": [
        {
            ""name"": ""CraneJoystick"",
            ""id"": """",
            ""actions"": [
                {
                    ""name"": ""Joystick1"",
                    ""type"": ""Value"",
                    ""id"": """",
                    ""expectedControlType"": ""Vector2"",
                    ""processors"": """",
                    ""interactions"": """",
                    ""initialStateCheck"": true
                },
                {
                    ""name"": ""Joystick2"",
                    ""type"": ""Value"",
                    ""id"": """",
                    ""expectedControlType"": ""Vector2"",
                    ""processors"": """",
                    ""interactions"": """",
                    ""initialStateCheck"": true
                },
                {
                    ""name"": ""Joystick3"",
                    ""type"": ""Value"",
                    ""id"": """",
                    ""expectedControlType"": ""Vector2"",
                    ""processors"": """",
                    ""interactions"": """",
                    ""initialStateCheck"": true
                },
                {
                    ""name"": ""Joystick4"",
                    ""type"": ""Value"",
                    ""id"": """",
                    ""expectedControlType"": ""Vector2"",
                    ""processors"": """",
                    ""interactions"": """",
                    ""initialStateCheck"": true
                },
                {
                    ""name"": ""Joystick5"",
                    ""type"": ""Value"",
                    ""id"": """",
                    ""expectedControlType"": ""Vector2"",
                    ""processors"": """",
                    ""interactions"": """",
                    ""initialStateCheck"": true
                },
                {
                    ""name"": ""Joystick6"",
                    ""type"": ""Value"",
                    ""id"": """",
                    ""expectedControlType"": ""Vector2"",
                    ""processors"": """",
                    ""interactions"": """",
                    ""initialStateCheck"": true
                },
                {
                    ""name"": ""Joy1Button1"",
                    ""type"": ""Button"",
                    ""id"": """",
                    ""expectedControlType"": ""Button"",
                    ""processors"": """",
                    ""interactions"": """",
                    ""initialStateCheck"": false
                },
                {
                    ""name"": ""Joy1Button2"",
                    ""type"": ""Button"",
                    ""id"": """",
                    ""expectedControlType"": ""Button"",
                    ""processors"": """",
                    ""interactions"": """",
                    ""initialStateCheck"": false
                },
                {
                    ""name"": ""Joy1Button3"",
                    ""type"": ""Button"",
                    ""id"": """",
                    ""expectedControlType"": ""Button"",
                    ""processors"": """",
                    ""interactions"": """",
                    ""initialStateCheck"": false
                },
                {
                    ""name"": ""Joy2Button1"",
                    ""type"": ""Button"",
                    ""id"": """",
                    ""expectedControlType"": ""Button"",
                    ""processors"": """",
                    ""interactions"": """",
                    ""initialStateCheck"": false
                },
                {
                    ""name"": ""Joy2Button2"",
                    ""type"": ""Button"",
                    ""id"": """",
                    ""expectedControlType"": ""Button"",
                    ""processors"": """",
                    ""interactions"": """",
                    ""initialStateCheck"": false
                },
                {
                    ""name"": ""Joy2Button3"",
                    ""type"": ""Button"",
                    ""id"": """",
                    ""expectedControlType"": ""Button"",
                    ""processors"": """",
                    ""interactions"": """",
                    ""initialStateCheck"": false
                },
                {
                    ""name"": ""Joy3Button1"",
                    ""type"": ""Button"",
                    ""id"": """",
                    ""expectedControlType"": ""Button"",
                    ""processors"": """",
                    ""interactions"": """",
                    ""initialStateCheck"": false
                },
                {
                    ""name"": ""Joy3Button2"",
                    ""type"": ""Button"",
                    ""id"": """",
                    ""expectedControlType"": ""Button"",
                    ""processors"": """",
                    ""interactions"": """",
                    ""initialStateCheck"": false
                },
                {
                    ""name"": ""Joy3Button3"",
                    ""type"": ""Button"",
                    ""id"": """",
                    ""expectedControlType"": ""Button"",
                    ""processors"": """",
                    ""interactions"": """",
                    ""initialStateCheck"": false
                },
                {
                    ""name"": ""Joy4Button1"",
                    ""type"": ""Button"",
                    ""id"": """",
                    ""expectedControlType"": ""Button"",
                    ""processors"": """",
                    ""interactions"": """",
                    ""initialStateCheck"": false
                },
                {
                    ""name"": ""Joy4Button2"",
                    ""type"": ""Button"",
                    ""id"": """",
                    ""expectedControlType"": ""Button"",
                    ""processors"": """",
                    ""interactions"": """",
                    ""initialStateCheck"": false
                },
                {
                    ""name"": ""Joy4Button3"",
                    ""type"": ""Button"",
                    ""id"": """",
                    ""expectedControlType"": ""Button"",
                    ""processors"": """",
                    ""interactions"": """",
                    ""initialStateCheck"": false
                },
                {
                    ""name"": ""Joy5Button1"",
                    ""type"": ""Button"",
                    ""id"": """",
                    ""expectedControlType"": ""Button"",
                    ""processors"": """",
                    ""interactions"": """",
                    ""initialStateCheck"": false
                },
                {
                    ""name"": ""Joy5Button2"",
                    ""type"": ""Button"",
                    ""id"": """",
                    ""expectedControlType"": ""Button"",
                    ""processors"": """",
                    ""interactions"": """",
                    ""initialStateCheck"": false
                },
                {
                    ""name"": ""Joy5Button3"",
                    ""type"": ""Button"",
                    ""id"": """",
                    ""expectedControlType"": ""Button"",
                    ""processors"": """",
                    ""interactions"": """",
                    ""initialStateCheck"": false
                },
                {
                    ""name"": ""Joy6Button1"",
                    ""type"": ""Button"",
                    ""id"": """",
                    ""expectedControlType"": ""Button"",
                    ""processors"": """",
                    ""interactions"": """",
                    ""initialStateCheck"": false
                },
                {
                    ""name"": ""Joy6Button2"",
                    ""type"": ""Button"",
                    ""id"": """",
                    ""expectedControlType"": ""Button"",
                    ""processors"": """",
                    ""interactions"": """",
                    ""initialStateCheck"": false
                },
                {
                    ""name"": ""Joy6Button3"",
                    ""type"": ""Button"",
                    ""id"": """",
                    ""expectedControlType"": ""Button"",
                    ""processors"": """",
                    ""interactions"": """",
                    ""initialStateCheck"": false
                },
                {
                    ""name"": ""MenuToggle"",
                    ""type"": ""Button"",
                    ""id"": """",
                    ""expectedControlType"": ""Button"",
                    ""processors"": """",
                    ""interactions"": """",
                    ""initialStateCheck"": false
                },
                {
                    ""name"": ""ReCenter"",
                    ""type"": ""Button"",
                    ""id"": """",
                    ""expectedControlType"": ""Button"",
                    ""processors"": """",
                    ""interactions"": """",
                    ""initialStateCheck"": false
                }
            ],
            ""bindings"": [
                { ""path"": ""<Joystick>/stick"", ""interactions"": ""JoystickFilter(joystickID=1)"", ""processors"": ""PQStick"", ""action"": ""Joystick1"" },
                { ""path"": ""<Joystick>/stick"", ""interactions"": ""JoystickFilter(joystickID=2)"", ""processors"": ""PQStick"", ""action"": ""Joystick2"" },
                { ""path"": ""<Joystick>/stick"", ""interactions"": ""JoystickFilter(joystickID=3)"", ""processors"": ""PQStick"", ""action"": ""Joystick3"" },
                { ""path"": ""<Joystick>/stick"", ""interactions"": ""JoystickFilter(joystickID=4)"", ""processors"": ""PQStick"", ""action"": ""Joystick4"" },
                { ""path"": ""<Joystick>/stick"", ""interactions"": ""JoystickFilter(joystickID=5)"", ""processors"": ""PQStick"", ""action"": ""Joystick5"" },
                { ""path"": ""<Joystick>/stick"", ""interactions"": ""JoystickFilter(joystickID=6)"", ""processors"": ""PQStick"", ""action"": ""Joystick6"" },
                { ""path"": ""<Joystick>/trigger"", ""interactions"": """", ""processors"": ""PQButton(joystickID=1)"", ""action"": ""Joy1Button1"" },
                { ""path"": ""<Joystick>/button2"", ""interactions"": """", ""processors"": ""PQButton(joystickID=1)"", ""action"": ""Joy1Button2"" },
                { ""path"": ""<Joystick>/button3"", ""interactions"": """", ""processors"": ""PQButton(joystickID=1)"", ""action"": ""Joy1Button3"" },
                { ""path"": ""<Joystick>/trigger"", ""interactions"": """", ""processors"": ""PQButton(joystickID=2)"", ""action"": ""Joy2Button1"" },
                { ""path"": ""<Joystick>/button2"", ""interactions"": """", ""processors"": ""PQButton(joystickID=2)"", ""action"": ""Joy2Button2"" },
                { ""path"": ""<Joystick>/button3"", ""interactions"": """", ""processors"": ""PQButton(joystickID=2)"", ""action"": ""Joy2Button3"" },
                { ""path"": ""<Joystick>/trigger"", ""interactions"": """", ""processors"": ""PQButton(joystickID=3)"", ""action"": ""Joy3Button1"" },
                { ""path"": ""<Joystick>/button2"", ""interactions"": """", ""processors"": ""PQButton(joystickID=3)"", ""action"": ""Joy3Button2"" },
                { ""path"": ""<Joystick>/button3"", ""interactions"": """", ""processors"": ""PQButton(joystickID=3)"", ""action"": ""Joy3Button3"" },
                { ""path"": ""<Joystick>/trigger"", ""interactions"": """", ""processors"": ""PQButton(joystickID=4)"", ""action"": ""Joy4Button1"" },
                { ""path"": ""<Joystick>/button2"", ""interactions"": """", ""processors"": ""PQButton(joystickID=4)"", ""action"": ""Joy4Button2"" },
                { ""path"": ""<Joystick>/button3"", ""interactions"": """", ""processors"": ""PQButton(joystickID=4)"", ""action"": ""Joy4Button3"" },
                { ""path"": ""<Joystick>/trigger"", ""interactions"": """", ""processors"": ""PQButton(joystickID=5)"", ""action"": ""Joy5Button1"" },
                { ""path"": ""<Joystick>/button2"", ""interactions"": """", ""processors"": ""PQButton(joystickID=5)"", ""action"": ""Joy5Button2"" },
                { ""path"": ""<Joystick>/button3"", ""interactions"": """", ""processors"": ""PQButton(joystickID=5)"", ""action"": ""Joy5Button3"" },
                { ""path"": ""<Joystick>/trigger"", ""interactions"": """", ""processors"": ""PQButton(joystickID=6)"", ""action"": ""Joy6Button1"" },
                { ""path"": ""<Joystick>/button2"", ""interactions"": """", ""processors"": ""PQButton(joystickID=6)"", ""action"": ""Joy6Button2"" },
                { ""path"": ""<Joystick>/button3"", ""interactions"": """", ""processors"": ""PQButton(joystickID=6)"", ""action"": ""Joy6Button3"" },
                { ""path"": ""<Keyboard>/m"", ""interactions"": """", ""processors"": """", ""action"": ""MenuToggle"" },
                { ""path"": ""<Keyboard>/r"", ""interactions"": """", ""processors"": """", ""action"": ""ReCenter"" }
            ]
        }
    ],
    ""controlSchemes"": []
}");
        // throwIfNotFound makes a name missing from the JSON fail here, when the object is built,
        // instead of leaving a null field that only fails on first use.
        m_CraneJoystick = asset.FindActionMap("CraneJoystick", throwIfNotFound: true);
        // The fields are readonly and set only in this constructor, so each keeps the same
        // InputAction for the life of this object.
        m_CraneJoystick_Joystick1 = m_CraneJoystick.FindAction("Joystick1", throwIfNotFound: true);
        m_CraneJoystick_Joystick2 = m_CraneJoystick.FindAction("Joystick2", throwIfNotFound: true);
        m_CraneJoystick_Joystick3 = m_CraneJoystick.FindAction("Joystick3", throwIfNotFound: true);
        m_CraneJoystick_Joystick4 = m_CraneJoystick.FindAction("Joystick4", throwIfNotFound: true);
        m_CraneJoystick_Joystick5 = m_CraneJoystick.FindAction("Joystick5", throwIfNotFound: true);
        m_CraneJoystick_Joystick6 = m_CraneJoystick.FindAction("Joystick6", throwIfNotFound: true);
        m_CraneJoystick_Joy1Button1 = m_CraneJoystick.FindAction("Joy1Button1", throwIfNotFound: true);
        m_CraneJoystick_Joy1Button2 = m_CraneJoystick.FindAction("Joy1Button2", throwIfNotFound: true);
        m_CraneJoystick_Joy1Button3 = m_CraneJoystick.FindAction("Joy1Button3", throwIfNotFound: true);
        m_CraneJoystick_Joy2Button1 = m_CraneJoystick.FindAction("Joy2Button1", throwIfNotFound: true);
        m_CraneJoystick_Joy2Button2 = m_CraneJoystick.FindAction("Joy2Button2", throwIfNotFound: true);
        m_CraneJoystick_Joy2Button3 = m_CraneJoystick.FindAction("Joy2Button3", throwIfNotFound: true);
        m_CraneJoystick_Joy3Button1 = m_CraneJoystick.FindAction("Joy3Button1", throwIfNotFound: true);
        m_CraneJoystick_Joy3Button2 = m_CraneJoystick.FindAction("Joy3Button2", throwIfNotFound: true);
        m_CraneJoystick_Joy3Button3 = m_CraneJoystick.FindAction("Joy3Button3", throwIfNotFound: true);
        m_CraneJoystick_Joy4Button1 = m_CraneJoystick.FindAction("Joy4Button1", throwIfNotFound: true);
        m_CraneJoystick_Joy4Button2 = m_CraneJoystick.FindAction("Joy4Button2", throwIfNotFound: true);
        m_CraneJoystick_Joy4Button3 = m_CraneJoystick.FindAction("Joy4Button3", throwIfNotFound: true);
        m_CraneJoystick_Joy5Button1 = m_CraneJoystick.FindAction("Joy5Button1", throwIfNotFound: true);
        m_CraneJoystick_Joy5Button2 = m_CraneJoystick.FindAction("Joy5Button2", throwIfNotFound: true);
        m_CraneJoystick_Joy5Button3 = m_CraneJoystick.FindAction("Joy5Button3", throwIfNotFound: true);
        m_CraneJoystick_Joy6Button1 = m_CraneJoystick.FindAction("Joy6Button1", throwIfNotFound: true);
        m_CraneJoystick_Joy6Button2 = m_CraneJoystick.FindAction("Joy6Button2", throwIfNotFound: true);
        m_CraneJoystick_Joy6Button3 = m_CraneJoystick.FindAction("Joy6Button3", throwIfNotFound: true);
        m_CraneJoystick_MenuToggle = m_CraneJoystick.FindAction("MenuToggle", throwIfNotFound: true);
        m_CraneJoystick_ReCenter = m_CraneJoystick.FindAction("ReCenter", throwIfNotFound: true);
    }

    /// <summary>
    /// Enables every action of the asset at once; none of them reports input before this is called.
    /// </summary>
    public void Enable()
    {
        asset.Enable();
    }

    /// <summary>
    /// Disables every action of the asset, the keyboard ones included, so MenuToggle and ReCenter
    /// stop along with the sticks.
    /// </summary>
    public void Disable()
    {
        asset.Disable();
    }

    /// <summary>
    /// Builds a new struct on every read. It holds only a reference to this object, so every copy
    /// returns the same actions and nothing is lost by not keeping it.
    /// </summary>
    public CraneJoystickActions CraneJoystick
    {
        get { return new CraneJoystickActions(this); }
    }

    /// <summary>
    /// The actions of the "CraneJoystick" map.
    /// </summary>
    public struct CraneJoystickActions
    {
        /// <summary>
        /// Null in a default-constructed struct; every property below then throws
        /// NullReferenceException.
        /// </summary>
        private readonly JoystickInputActions m_Wrapper;

        /// <summary>
        /// aWrapper is not checked here; passing null makes every property fail on first access
        /// instead.
        /// </summary>
        public CraneJoystickActions(JoystickInputActions aWrapper)
        {
            m_Wrapper = aWrapper;
        }

        /// <summary>
        /// Each property reads the wrapper's field at call time and returns the shared InputAction
        /// object, so callbacks added through any copy of this struct land on the same action.
        /// </summary>
        public InputAction Joystick1 { get { return m_Wrapper.m_CraneJoystick_Joystick1; } }
        public InputAction Joystick2 { get { return m_Wrapper.m_CraneJoystick_Joystick2; } }
        public InputAction Joystick3 { get { return m_Wrapper.m_CraneJoystick_Joystick3; } }
        public InputAction Joystick4 { get { return m_Wrapper.m_CraneJoystick_Joystick4; } }
        public InputAction Joystick5 { get { return m_Wrapper.m_CraneJoystick_Joystick5; } }
        public InputAction Joystick6 { get { return m_Wrapper.m_CraneJoystick_Joystick6; } }
        /// <summary>
        /// Joy N Button K is button K of the device Joystick N follows; Joy1Button1 is the trigger
        /// of "PQCJoystick".
        /// </summary>
        public InputAction Joy1Button1 { get { return m_Wrapper.m_CraneJoystick_Joy1Button1; } }
        public InputAction Joy1Button2 { get { return m_Wrapper.m_CraneJoystick_Joy1Button2; } }
        public InputAction Joy1Button3 { get { return m_Wrapper.m_CraneJoystick_Joy1Button3; } }
        public InputAction Joy2Button1 { get { return m_Wrapper.m_CraneJoystick_Joy2Button1; } }
        public InputAction Joy2Button2 { get { return m_Wrapper.m_CraneJoystick_Joy2Button2; } }
        public InputAction Joy2Button3 { get { return m_Wrapper.m_CraneJoystick_Joy2Button3; } }
        public InputAction Joy3Button1 { get { return m_Wrapper.m_CraneJoystick_Joy3Button1; } }
        public InputAction Joy3Button2 { get { return m_Wrapper.m_CraneJoystick_Joy3Button2; } }
        public InputAction Joy3Button3 { get { return m_Wrapper.m_CraneJoystick_Joy3Button3; } }
        public InputAction Joy4Button1 { get { return m_Wrapper.m_CraneJoystick_Joy4Button1; } }
        public InputAction Joy4Button2 { get { return m_Wrapper.m_CraneJoystick_Joy4Button2; } }
        public InputAction Joy4Button3 { get { return m_Wrapper.m_CraneJoystick_Joy4Button3; } }
        public InputAction Joy5Button1 { get { return m_Wrapper.m_CraneJoystick_Joy5Button1; } }
        public InputAction Joy5Button2 { get { return m_Wrapper.m_CraneJoystick_Joy5Button2; } }
        public InputAction Joy5Button3 { get { return m_Wrapper.m_CraneJoystick_Joy5Button3; } }
        public InputAction Joy6Button1 { get { return m_Wrapper.m_CraneJoystick_Joy6Button1; } }
        public InputAction Joy6Button2 { get { return m_Wrapper.m_CraneJoystick_Joy6Button2; } }
        public InputAction Joy6Button3 { get { return m_Wrapper.m_CraneJoystick_Joy6Button3; } }
        /// <summary>
        /// Keyboard actions share the map with the sticks, so anything that disables the map also
        /// silences M and R.
        /// </summary>
        public InputAction MenuToggle { get { return m_Wrapper.m_CraneJoystick_MenuToggle; } }
        public InputAction ReCenter { get { return m_Wrapper.m_CraneJoystick_ReCenter; } }
    }
}
