/*
 * Shows and edits the load rotation of the crane currently picked in the menus. OnEnable
 * subscribes to LVCranesManager.activeCraneInMenusChanged. Each change looks up the
 * LoadRotationControl with that craneID and copies its target rotation and lock state into the
 * three panel properties. Init binds a property editor to each property, attaches end-edit
 * listeners, and loads crane 0. After that, Update keeps the current-rotation label live. Editor
 * edits flow back to the control through SetRotation, StopRotation and LockRotation.
 */
using Battlehub.RTEditor;
using System.Linq;
using TMPro;
using UnityEngine;

namespace GalraTix
{
    public class GalraTixLoadControlPanel : PanelManager
    {
        [SerializeField]
        TextMeshProUGUI currentRotation;

        /// <summary>
        /// The control for the crane selected in the menus. It stays null after a failed lookup, so
        /// the change handlers do nothing and Update skips the label.
        /// </summary>
        LoadRotationControl loadRotationControl;

        [SerializeField]
        private BoolEditor m_EnableLoadControl;
        private bool enableLoadControl;
        /// <summary>
        /// These setters only store the value; nothing reaches the LoadRotationControl until one of
        /// the On...Changed handlers below runs.
        /// </summary>
        public bool EnableLoadControl
        {
            get { return enableLoadControl; }
            set { enableLoadControl = value; }
        }
        [SerializeField]
        private AngleFloatEditor m_TargetRotation;
        private float targetRotation;
        public float TargetRotation
        {
            get { return targetRotation; }
            set { targetRotation = value; }
        }
        [SerializeField]
        private BoolEditor m_LockRotation;
        private bool lockRotation;
        public bool LockRotation
        {
            get { return lockRotation; }
            set { lockRotation = value; }
        }

        private void OnEnable()
        {
            // Removed again in OnDisable, so the static event only calls into this panel while it
            // is enabled.
            LVCranesManager.activeCraneInMenusChanged += ActiveCraneInMenusChanged;
        }

        private void ActiveCraneInMenusChanged(int craneID)
        {
            // Scans every LoadRotationControl in the scene; if several share the craneID, the
            // first one found is used.
            loadRotationControl = FindObjectsOfType<LoadRotationControl>().Where(x => x.craneID == craneID).FirstOrDefault();
            if (loadRotationControl == null)
            {
                Debug.LogError("Couldn't find a load rotation control for crane " + craneID);
                return;
            }

            // The int cast truncates toward zero, so 45.7 shows as 45 and -3.9 as -3.
            currentRotation.text = string.Format("Current Load Rotation: {0}", (int)loadRotationControl.currentRotation);

            // Values are copied from the control into the panel here, not sent to it.
            TargetRotation = loadRotationControl.targetRotation.Trim();
            LockRotation = loadRotationControl.isLocked;
        }

        public override void InitInspectors()
        {
            base.InitInspectors();

            // Editors are looked up by property name, so these strings must match the property
            // names exactly; "as" yields null if the found editor is of another type.
            m_EnableLoadControl = FindPropertyEditor("EnableLoadControl") as BoolEditor;
            m_TargetRotation = FindPropertyEditor("TargetRotation") as AngleFloatEditor;
            m_LockRotation = FindPropertyEditor("LockRotation") as BoolEditor;
        }

        public override void CreateProperties()
        {
            base.CreateProperties();

            // Each call binds an editor to one property through the lambda; all three share one
            // localization key and differ only in their default label.
            BHPropertyUtil.CreateProperty(m_EnableLoadControl, this, true, x => x.EnableLoadControl, m_localization, "ID_RTEditor_GalraTixLoadControlPanel_GalraTixLoadControlPanel", "Enable Load Control: ");
            BHPropertyUtil.CreateProperty(m_TargetRotation, this, true, x => x.TargetRotation, m_localization, "ID_RTEditor_GalraTixLoadControlPanel_GalraTixLoadControlPanel", "Target Rotation: ");
            BHPropertyUtil.CreateProperty(m_LockRotation, this, true, x => x.LockRotation, m_localization, "ID_RTEditor_GalraTixLoadControlPanel_GalraTixLoadControlPanel", "Lock Rotation: ");

        }

        public override void Init()
        {
            base.Init();
            // Properties must exist before listeners are attached to their editors; crane 0 is
            // then loaded so the panel has values without waiting for a change event.
            CreateProperties();
            SetupInputFieldListeners();
            ClearPanel();

            ActiveCraneInMenusChanged(0);
        }

        public void OnDestroy()
        {

        }

        private void OnDisable()
        {
            LVCranesManager.activeCraneInMenusChanged -= ActiveCraneInMenusChanged;
        }

        private void Update()
        {
            if (loadRotationControl != null && currentRotation != null)
            {
                currentRotation.text = string.Format("Current Load Rotation: {0}", (int)loadRotationControl.currentRotation);
            }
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

        public override void SetupInputFieldListeners()
        {
            base.SetupInputFieldListeners();
            // The two toggles and the angle input each report on end of edit.
            BHPropertyUtil.OnEndEditListenerToToggle(m_EnableLoadControl.transform, OnEnableLoadControlChanged);
            BHPropertyUtil.OnEndEditListenerToIF(m_TargetRotation.transform, OnTargetRotationChanged);
            BHPropertyUtil.OnEndEditListenerToToggle(m_LockRotation.transform, OnLockRotationChanged);
        }

        /// <summary>
        /// Turning control on sends the stored target and lock, e.g. SetRotation(90, true) for
        /// target 90 with lock on; turning it off stops rotation.
        /// </summary>
        void OnEnableLoadControlChanged()
        {
            if (EnableLoadControl)
            {
                loadRotationControl?.SetRotation(TargetRotation, LockRotation);
            }
            else
            {
                loadRotationControl?.StopRotation();
            }
        }

        void OnTargetRotationChanged()
        {
            // While control is off, a new target is only stored; it is sent later when control is
            // switched on.
            if (EnableLoadControl)
            {
                loadRotationControl?.SetRotation(TargetRotation, LockRotation);
            }
        }

        void OnLockRotationChanged()
        {
            // Lock state is sent whether or not load control is enabled.
            loadRotationControl?.LockRotation(LockRotation);
        }
    }
}
