using UnityEngine.InputSystem;

/// <summary>
/// The hot keys of the 3D lift plan, in the shape the Input System generates from an actions
/// asset: the asset is built from its JSON, and the "3DLP" map's actions are typed properties.
/// Escape cancels the action in progress; A selects every jobsite object (HotKeyManager ignores it
/// while Ctrl is held); Ctrl+A selects every map building.
/// </summary>
public class HotKeyInputActions
{
    /// <summary>
    /// Enable and Disable act on the whole asset, so every action of every map turns on or off
    /// together.
    /// </summary>
    public InputActionAsset asset { get; }

    private readonly InputActionMap m__3DLP;
    private readonly InputAction m__3DLP_CancelAction;
    private readonly InputAction m__3DLP_SelectAllBuildings;
    private readonly InputAction m__3DLP_SelectAllJobsiteObjects;

    public HotKeyInputActions()
    {
        // A is bound to SelectAllJobsiteObjects and is also the binding part of the Ctrl+A
        // composite for SelectAllBuildings, so Ctrl+A also triggers SelectAllJobsiteObjects. The
        // action names here must match the FindAction strings below.
        asset = InputActionAsset.FromJson(@"{
    ""name"": ""HotKeyInputActions"",
    ""maps"": [
        {
            ""name"": ""3DLP"",
            ""id"": """",
            ""actions"": [
                {
                    ""name"": ""CancelAction"",
                    ""type"": ""Button"",
                    ""id"": """",
                    ""expectedControlType"": ""Button"",
                    ""processors"": """",
                    ""interactions"": """",
                    ""initialStateCheck"": false
                },
                {
                    ""name"": ""SelectAllBuildings"",
                    ""type"": ""Button"",
                    ""id"": """",
                    ""expectedControlType"": ""Button"",
                    ""processors"": """",
                    ""interactions"": """",
                    ""initialStateCheck"": false
                },
                {
                    ""name"": ""SelectAllJobsiteObjects"",
                    ""type"": ""Button"",
                    ""id"": """",
                    ""expectedControlType"": ""Button"",
                    ""processors"": """",
                    ""interactions"": """",
                    ""initialStateCheck"": false
                }
            ],
            ""bindings"": [
                {
                    ""name"": """",
                    ""id"": """",
                    ""path"": ""<Keyboard>/escape"",
                    ""interactions"": """",
                    ""processors"": """",
                    ""groups"": """",
                    ""action"": ""CancelAction"",
                    ""isComposite"": false,
                    ""isPartOfComposite"": false
                },
                {
                    ""name"": """",
                    ""id"": """",
                    ""path"": ""<Keyboard>/a"",
                    ""interactions"": """",
                    ""processors"": """",
                    ""groups"": """",
                    ""action"": ""SelectAllJobsiteObjects"",
                    ""isComposite"": false,
                    ""isPartOfComposite"": false
                },
                {
                    ""name"": ""One Modifier"",
                    ""id"": """",
                    ""path"": ""OneModifier"",
                    ""interactions"": """",
                    ""processors"": """",
                    ""groups"": """",
                    ""action"": ""SelectAllBuildings"",
                    ""isComposite"": true,
                    ""isPartOfComposite"": false
                },
                {
                    ""name"": ""modifier"",
                    ""id"": """",
                    ""path"": ""<Keyboard>/ctrl"",
                    ""interactions"": """",
                    ""processors"": """",
                    ""groups"": """",
                    ""action"": ""SelectAllBuildings"",
                    ""isComposite"": false,
                    ""isPartOfComposite"": true
                },
                {
                    ""name"": ""binding"",
                    ""id"": """",
                    ""path"": ""<Keyboard>/a"",
                    ""interactions"": """",
                    ""processors"": """",
                    ""groups"": """",
                    ""action"": ""SelectAllBuildings"",
                    ""isComposite"": false,
                    ""isPartOfComposite"": true
                }
            ]
        }
    ],
    ""controlSchemes"": []
}");
        // throwIfNotFound makes a renamed map or action fail here in the constructor, rather than
        // leaving a null field.
        m__3DLP = asset.FindActionMap("3DLP", throwIfNotFound: true);
        m__3DLP_CancelAction = m__3DLP.FindAction("CancelAction", throwIfNotFound: true);
        m__3DLP_SelectAllBuildings = m__3DLP.FindAction("SelectAllBuildings", throwIfNotFound: true);
        m__3DLP_SelectAllJobsiteObjects = m__3DLP.FindAction("SelectAllJobsiteObjects", throwIfNotFound: true);
    }

    public void Enable()
    {
        // Actions fire only while enabled; handlers added before this call run on the first press.
        asset.Enable();
    }

    public void Disable()
    {
        asset.Disable();
    }

    /// <summary>
    /// A new struct on each read; it holds only this wrapper, so every copy returns the same
    /// InputAction objects, and += and -= on different copies act on the same events.
    /// </summary>
    public _3DLPActions _3DLP
    {
        get { return new _3DLPActions(this); }
    }

    /// <summary>
    /// The actions of the "3DLP" map.
    /// </summary>
    public struct _3DLPActions
    {
        /// <summary>
        /// The struct's only state, so copying it is cheap.
        /// </summary>
        private readonly HotKeyInputActions m_Wrapper;

        public _3DLPActions(HotKeyInputActions aWrapper)
        {
            m_Wrapper = aWrapper;
        }

        /// <summary>
        /// These return the actions found once in the constructor, with no lookup per call.
        /// </summary>
        public InputAction CancelAction { get { return m_Wrapper.m__3DLP_CancelAction; } }
        public InputAction SelectAllBuildings { get { return m_Wrapper.m__3DLP_SelectAllBuildings; } }
        public InputAction SelectAllJobsiteObjects { get { return m_Wrapper.m__3DLP_SelectAllJobsiteObjects; } }
    }
}
