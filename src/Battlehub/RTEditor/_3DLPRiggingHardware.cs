/*
 * Edits one rigging hardware entry in a Unity panel, using four linked dropdowns, a name field,
 * flip and rotate toggles, and float editors for size, weight, capacity, rotation and angle.
 * SetData loads a BackendUIModel.RiggingHardwareModel into the backing properties and editors, and
 * shows or hides sections from dropdown A's selection and from each other dropdown's option count.
 * GetData writes the current property values back into that same model instance and returns it, so
 * SetData must have run first. Every editor's end-edit listener asks the parent panel manager to
 * send updates at the end of the frame.
 */
using UnityEngine;

namespace Battlehub.RTEditor
{
    public class _3DLPRiggingHardware : PanelManager
    {
        [Header("Sections")]
        [SerializeField] private GameObject hardwareProperties;
        [SerializeField] private GameObject removeButton;

        /// <summary>
        /// Returns the manager given to SetParentPanel if there is one; otherwise it searches the
        /// scene with FindObjectOfType and caches the result. Unity's overloaded null check also
        /// treats a destroyed manager as null, so a destroyed parent triggers a fresh search on the
        /// next access.
        /// </summary>
        private _3DLPRiggingHardwarePanelManager ParentPanel
        {
            get
            {
                if (parentPanel == null)
                {
                    parentPanel = FindObjectOfType<_3DLPRiggingHardwarePanelManager>();
                }
                return this.parentPanel;
            }
        }

        private _3DLPRiggingHardwarePanelManager parentPanel;

        /// <summary>
        /// Both fields are stored by Init(bool, int) before the base initialisation runs.
        /// </summary>
        private bool isTop = false;
        private int objectIndex;

        /// <summary>
        /// Set by SetData and reused by GetData, which changes this instance in place rather than
        /// building a new model.
        /// </summary>
        private BackendUIModel.RiggingHardwareModel riggingHardware = null;


        [Header("Editors")]
        [SerializeField] private DropDownEditor m_DropDownA;
        /// <summary>
        /// Each public property backs one editor, which is bound to it in CreateProperties. SetData
        /// and GetData read and write these properties rather than the editors.
        /// </summary>
        public int DropDownA { get { return dropDownA; } set { dropDownA = value; } }
        private int dropDownA;

        [SerializeField] private DropDownEditor m_DropDownB;
        public int DropDownB { get { return dropDownB; } set { dropDownB = value; } }
        private int dropDownB;

        [SerializeField] private DropDownEditor m_DropDownC;
        public int DropDownC { get { return dropDownC; } set { dropDownC = value; } }
        private int dropDownC;

        [SerializeField] private DropDownEditor m_DropDownD;
        public int DropDownD { get { return dropDownD; } set { dropDownD = value; } }
        private int dropDownD;

        [SerializeField] private StringEditor m_RiggingName;
        public string RiggingName { get { return riggingName; } set { riggingName = value; } }
        private string riggingName;

        [SerializeField] private BoolEditor m_Flip;
        public bool Flip { get { return flip; } set { flip = value; } }
        private bool flip;

        [SerializeField] private BoolEditor m_Rotate;
        public bool Rotate { get { return rotate; } set { rotate = value; } }
        private bool rotate;

        [SerializeField] private FeetMetersFloatEditor m_Size;
        public float Size { get { return size; } set { size = value; } }
        private float size;

        [SerializeField] private LbsTonsFloatEditor m_Weight;
        public float Weight { get { return weight; } set { weight = value; } }
        private float weight;

        [SerializeField] private LbsTonsFloatEditor m_Capacity;
        public float Capacity { get { return capacity; } set { capacity = value; } }
        private float capacity;

        [SerializeField] private AngleFloatEditor m_Rotation;
        public float Rotation { get { return rotation; } set { rotation = value; } }
        private float rotation;

        [SerializeField] private AngleFloatEditor m_Angle;
        public float Angle { get { return angle; } set { angle = value; } }
        private float angle;

        /// <summary>
        /// Looks up the editors by property name and replaces the serialized references for the
        /// dropdowns, the name and the two toggles. The size, weight, capacity, rotation and angle
        /// editors keep their serialized references. The `as` casts yield null when the editor
        /// found is of another type.
        /// </summary>
        public override void InitInspectors()
        {
            base.InitInspectors();

            m_DropDownA = FindPropertyEditor(nameof(DropDownA)) as DropDownEditor;
            m_DropDownB = FindPropertyEditor(nameof(DropDownB)) as DropDownEditor;
            m_DropDownC = FindPropertyEditor(nameof(DropDownC)) as DropDownEditor;
            m_DropDownD = FindPropertyEditor(nameof(DropDownD)) as DropDownEditor;
            m_RiggingName = FindPropertyEditor(nameof(RiggingName)) as StringEditor;
            m_Flip = FindPropertyEditor(nameof(Flip)) as BoolEditor;
            m_Rotate = FindPropertyEditor(nameof(Rotate)) as BoolEditor;
            
        }

        public override void CreateProperties()
        {
            base.CreateProperties();

            // Every binding below passes the same localization key and differs only in its
            // property and fallback label.
            BHPropertyUtil.CreateProperty(m_DropDownA, this,
                Utils.Strong.PropertyInfo((_3DLPRiggingHardware x) => x.DropDownA),
                m_localization,
                "ID_RTEditor__3DLPRiggingHardwareManager__3DLPRiggingHardwareManager",
                "Drop Down A: ");

            BHPropertyUtil.CreateProperty(m_DropDownB, this,
                Utils.Strong.PropertyInfo((_3DLPRiggingHardware x) => x.DropDownB),
                m_localization,
                "ID_RTEditor__3DLPRiggingHardwareManager__3DLPRiggingHardwareManager",
                "Drop Down B: ");

            BHPropertyUtil.CreateProperty(m_DropDownC, this,
                Utils.Strong.PropertyInfo((_3DLPRiggingHardware x) => x.DropDownC),
                m_localization,
                "ID_RTEditor__3DLPRiggingHardwareManager__3DLPRiggingHardwareManager",
                "Drop Down C: ");

            BHPropertyUtil.CreateProperty(m_DropDownD, this,
                Utils.Strong.PropertyInfo((_3DLPRiggingHardware x) => x.DropDownD),
                m_localization,
                "ID_RTEditor__3DLPRiggingHardwareManager__3DLPRiggingHardwareManager",
                "Drop Down D: ");

            BHPropertyUtil.CreateProperty(m_RiggingName, this,
                Utils.Strong.PropertyInfo((_3DLPRiggingHardware x) => x.RiggingName),
                m_localization,
                "ID_RTEditor__3DLPRiggingHardwareManager__3DLPRiggingHardwareManager",
                "Rigging Name: ");

            BHPropertyUtil.CreateProperty(m_Flip, this,
                Utils.Strong.PropertyInfo((_3DLPRiggingHardware x) => x.Flip),
                m_localization,
                "ID_RTEditor__3DLPRiggingHardwareManager__3DLPRiggingHardwareManager",
                "Flip: ");

            BHPropertyUtil.CreateProperty(m_Rotate, this,
                Utils.Strong.PropertyInfo((_3DLPRiggingHardware x) => x.Rotate),
                m_localization,
                "ID_RTEditor__3DLPRiggingHardwareManager__3DLPRiggingHardwareManager",
                "Rotate: ");

            BHPropertyUtil.CreateProperty(m_Size, this,
                Utils.Strong.PropertyInfo((_3DLPRiggingHardware x) => x.Size),
                m_localization,
                "ID_RTEditor__3DLPRiggingHardwareManager__3DLPRiggingHardwareManager",
                "Size: ");

            BHPropertyUtil.CreateProperty(m_Weight, this,
                Utils.Strong.PropertyInfo((_3DLPRiggingHardware x) => x.Weight),
                m_localization,
                "ID_RTEditor__3DLPRiggingHardwareManager__3DLPRiggingHardwareManager",
                "Weight: ");

            BHPropertyUtil.CreateProperty(m_Capacity, this,
                Utils.Strong.PropertyInfo((_3DLPRiggingHardware x) => x.Capacity),
                m_localization,
                "ID_RTEditor__3DLPRiggingHardwareManager__3DLPRiggingHardwareManager",
                "Capacity: ");
            
            BHPropertyUtil.CreateProperty(m_Rotation, this,
                Utils.Strong.PropertyInfo((_3DLPRiggingHardware x) => x.Rotation),
                m_localization,
                "ID_RTEditor__3DLPRiggingHardwareManager__3DLPRiggingHardwareManager",
                "Rotation: ");

            BHPropertyUtil.CreateProperty(m_Angle, this,
                Utils.Strong.PropertyInfo((_3DLPRiggingHardware x) => x.Angle),
                m_localization,
                "ID_RTEditor__3DLPRiggingHardwareManager__3DLPRiggingHardwareManager",
                "Angle: ");

        }

        /// <summary>
        /// Records where this entry sits, then runs the full Init sequence.
        /// </summary>
        public void Init(bool isTop, int objectIndex)
        {
            this.isTop = isTop;
            this.objectIndex = objectIndex;

            Init();
        }

        /// <summary>
        /// Order matters here: the property bindings are created before the listeners are attached
        /// to those editors, and ClearPanel runs last so the panel starts out empty.
        /// </summary>
        public override void Init()
        {
            base.Init();

            CreateProperties();

            SetupInputFieldListeners();

            ClearPanel();
        }

        /// <summary>
        /// Does not call base, so whatever the base class does on destroy is skipped for this
        /// panel.
        /// </summary>
        public override void OnDestroy()
        {
            // Empty Override
        }

        /// <summary>
        /// These four overrides only forward to the base class and add no behaviour.
        /// </summary>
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

        /// <summary>
        /// Filling the cache here lets ParentPanel skip the scene search.
        /// </summary>
        public void SetParentPanel(_3DLPRiggingHardwarePanelManager panel)
        {
            parentPanel = panel;
        }

        /// <summary>
        /// Example: with dropDownA.selectedIndex 0, the remove button, the hardware properties
        /// section and the name field are hidden; with index 2, all three are shown. Rotation and
        /// Angle are neither loaded here nor written back in GetData.
        /// </summary>
        public void SetData(BackendUIModel.RiggingHardwareModel riggingHardware)
        {
            this.riggingHardware = riggingHardware;
            // Options are replaced before the selection is set, so the selected index is applied
            // to the new list.
            m_DropDownA.UpdateOptions(riggingHardware.dropDownA.listText);
            m_DropDownA.LinkedSetInputField(riggingHardware.dropDownA.selectedIndex);
            removeButton.SetActive(riggingHardware.dropDownA.selectedIndex > 0);
            // Dropdown B is shown only when it has more than one option: a list of 1 hides it and
            // a list of 3 shows it. C and D follow the same rule below.
            m_DropDownB.gameObject.SetActive(riggingHardware.dropDownB.listText.Count > 1);
            m_DropDownB.UpdateOptions(riggingHardware.dropDownB.listText);
            m_DropDownB.LinkedSetInputField(riggingHardware.dropDownB.selectedIndex);
            m_DropDownC.gameObject.SetActive(riggingHardware.dropDownC.listText.Count > 1);
            m_DropDownC.UpdateOptions(riggingHardware.dropDownC.listText);
            m_DropDownC.LinkedSetInputField(riggingHardware.dropDownC.selectedIndex);
            m_DropDownD.gameObject.SetActive(riggingHardware.dropDownD.listText.Count > 1);
            m_DropDownD.UpdateOptions(riggingHardware.dropDownD.listText);
            m_DropDownD.LinkedSetInputField(riggingHardware.dropDownD.selectedIndex);
            // These two lines use the same selectedIndex > 0 test as the remove button, so all
            // three appear and disappear together.
            hardwareProperties.SetActive(riggingHardware.dropDownA.selectedIndex > 0);
            m_RiggingName.gameObject.SetActive(riggingHardware.dropDownA.selectedIndex > 0);
            // These assign only the backing properties, unlike the dropdowns, whose selections
            // also go through LinkedSetInputField.
            RiggingName = riggingHardware.name.text;
            Size = riggingHardware.size.value;
            Weight = riggingHardware.weight.value;
            Capacity = riggingHardware.capacity.value;
            Flip = riggingHardware.flip;
            Rotate = riggingHardware.rotate;
        }

        /// <summary>
        /// Copies the dropdown indices, name, size, weight, capacity, flip and rotate from the
        /// properties into the stored model and returns the same object. Rotation and Angle are not
        /// copied.
        /// </summary>
        public BackendUIModel.RiggingHardwareModel GetData()
        {
            riggingHardware.dropDownA.selectedIndex = DropDownA;
            riggingHardware.dropDownB.selectedIndex = DropDownB;
            riggingHardware.dropDownC.selectedIndex = DropDownC;
            riggingHardware.dropDownD.selectedIndex = DropDownD;
            riggingHardware.name.text = RiggingName;
            riggingHardware.size.value = Size;
            riggingHardware.weight.value = Weight;
            riggingHardware.capacity.value = Capacity;
            riggingHardware.flip = Flip;
            riggingHardware.rotate = Rotate;
            return riggingHardware;
        }


        /// <summary>
        /// Attaches end-edit callbacks: enum-field listeners for the four dropdowns, toggle
        /// listeners for flip and rotate, and input-field listeners for the five float editors.
        /// Each call passes false as its last argument.
        /// </summary>
        public override void SetupInputFieldListeners()
        {
            base.SetupInputFieldListeners();

            BHPropertyUtil.OnEndEditListenerToEnumField(m_DropDownA.transform, OnDropDownAChanged, false);
            BHPropertyUtil.OnEndEditListenerToEnumField(m_DropDownB.transform, OnDropDownBChanged, false);
            BHPropertyUtil.OnEndEditListenerToEnumField(m_DropDownC.transform, OnDropDownCChanged, false);
            BHPropertyUtil.OnEndEditListenerToEnumField(m_DropDownD.transform, OnDropDownDChanged, false);
            BHPropertyUtil.OnEndEditListenerToToggle(m_Flip.transform, OnFlipChanged, false);
            BHPropertyUtil.OnEndEditListenerToToggle(m_Rotate.transform, OnRotateChanged, false);
            BHPropertyUtil.OnEndEditListenerToIF(m_Size.transform, OnSizeChanged, false);
            BHPropertyUtil.OnEndEditListenerToIF(m_Weight.transform, OnWeightChanged, false);
            BHPropertyUtil.OnEndEditListenerToIF(m_Capacity.transform, OnCapacityChanged, false);
            BHPropertyUtil.OnEndEditListenerToIF(m_Rotation.transform, OnRotationChanged, false);
            BHPropertyUtil.OnEndEditListenerToIF(m_Angle.transform, OnAngleChanged, false);
        }

        /// <summary>
        /// Each handler from here down makes the same single call: it asks the parent manager,
        /// resolved through ParentPanel, to send updates at the end of the frame. None of them
        /// reads the changed value itself.
        /// </summary>
        void OnDropDownAChanged()
        {
            ParentPanel.SendUpdatesAtEndOfFrame();
        }

        void OnDropDownBChanged()
        {
            ParentPanel.SendUpdatesAtEndOfFrame();
        }

        void OnDropDownCChanged()
        {
            ParentPanel.SendUpdatesAtEndOfFrame();
        }

        void OnDropDownDChanged()
        {
            ParentPanel.SendUpdatesAtEndOfFrame();
        }

        void OnFlipChanged()
        {
            ParentPanel.SendUpdatesAtEndOfFrame();
        }

        void OnRotateChanged()
        {
            ParentPanel.SendUpdatesAtEndOfFrame();
        }

        /// <summary>
        /// The three float handlers below also fire for Size, Weight and Capacity, whose editors
        /// were not reassigned in InitInspectors.
        /// </summary>
        void OnSizeChanged()
        {
            ParentPanel.SendUpdatesAtEndOfFrame();
        }

        void OnWeightChanged()
        {
            ParentPanel.SendUpdatesAtEndOfFrame();
        }

        void OnCapacityChanged()
        {
            ParentPanel.SendUpdatesAtEndOfFrame();
        }

        /// <summary>
        /// Rotation and Angle also notify the parent, although GetData does not include their
        /// values.
        /// </summary>
        void OnRotationChanged()
        {
            ParentPanel.SendUpdatesAtEndOfFrame();
        }

        void OnAngleChanged()
        {
            ParentPanel.SendUpdatesAtEndOfFrame();
        }

        /// <summary>
        /// Sets DropDownA to 0 and hides the same sections that SetData hides for an index of 0. It
        /// neither changes the stored model nor notifies the parent; the 0 reaches the model only
        /// when GetData is next called.
        /// </summary>
        public void RemoveRiggingHardware() {
            DropDownA = 0;
            // This passes the 0 just assigned to DropDownA, so the editor shows the reset at once.
            m_DropDownA.LinkedSetInputField(DropDownA);
            // Unlike SetData, which shows B, C and D by their option counts, removal hides all
            // three whatever their options.
            m_DropDownB.gameObject.SetActive(false);
            m_DropDownC.gameObject.SetActive(false);
            m_DropDownD.gameObject.SetActive(false);
            hardwareProperties.SetActive(false);
            m_RiggingName.gameObject.SetActive(false);
            removeButton.SetActive(false);
        }
    }
}
