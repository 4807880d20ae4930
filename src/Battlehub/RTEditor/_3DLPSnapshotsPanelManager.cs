/*
 * Manages a snapshot panel whose state is a SnapShotParameter exchanged with the server.
 * UpdateMenu fills the load and delete dropdowns and the description from a reply, and
 * GetUpdatedParameter copies those editor-backed properties back before sending. Take, delete and
 * load each raise one of the create, delete and load flags, clear the other two, and then call
 * SendServerUpdates. Picking an entry in the load dropdown triggers a load at once. With
 * isInSidePanel set, the panel initializes itself whenever it is enabled.
 */
using Battlehub.Utils;
using UnityEngine;
using UnityEngine.UI;

namespace Battlehub.RTEditor {
    /// <summary>
    /// Snapshots panel manager. Snapshots panel allows to take, load and delete snapshots.
    /// </summary>
    public class _3DLPSnapshotsPanelManager : NetworkedPanelManager {
        private SnapShotParameter panelParameter;
        [Header("Options")]
        [SerializeField]
        [Tooltip("True is in the side dialog")]
        private bool isInSidePanel = false;

        [Header("Editors")]
        [SerializeField] private StringEditor m_Description;
        public string Description {
            get {
                return description;
            }
            set {
                description = value;
            }
        }
        private string description;

        [SerializeField] private DropDownEditor m_LoadSnapshot;
        public int LoadSnapshot {
            get {
                return loadSnapshot;
            }
            set {
                loadSnapshot = value;
            }
        }
        private int loadSnapshot;

        [SerializeField] private DropDownEditor m_DeleteSnapshot;
        public int DeleteSnapshot {
            get {
                return deleteSnapshot;
            }
            set {
                deleteSnapshot = value;
            }
        }
        private int deleteSnapshot;

        private SnapShotParameter PanelParameter {
            get {
                if (panelParameter == null) {
                    panelParameter = new SnapShotParameter();
                }

                return panelParameter;
            }
            set {
                panelParameter = value;
            }
        }


        /// <summary>
        /// Each enable re-runs Init, which clears the panel and requests server data again, so
        /// reopening the side panel refreshes the snapshot lists.
        /// </summary>
        private void OnEnable() {
            if ( isInSidePanel ) {
                Init();
            }
        }
        /// <summary>
        /// Editors are looked up by property name and replace any serialized references; an 'as'
        /// cast yields null if the editor found is of another type.
        /// </summary>
        public override void InitInspectors() {
            base.InitInspectors();
            m_Description = FindPropertyEditor("Description") as StringEditor;
            m_LoadSnapshot = FindPropertyEditor("LoadSnapshot") as DropDownEditor;
            m_DeleteSnapshot = FindPropertyEditor("DeleteSnapshot") as DropDownEditor;
        }

        /// <summary>
        /// Creates properties for the interface.
        /// </summary>
        public override void CreateProperties() {

            base.CreateProperties();

            BHPropertyUtil.CreateProperty(m_Description, this, Strong.PropertyInfo((_3DLPSnapshotsPanelManager x) => x.Description, null), m_localization, "ID_RTEditor_3DLPSnapshotsPanelManager_3DLPSnapshotsPanelManager", "Description: ");
            BHPropertyUtil.CreateProperty(m_LoadSnapshot, this, Strong.PropertyInfo((_3DLPSnapshotsPanelManager x) => x.LoadSnapshot, null), m_localization, "ID_RTEditor_3DLPSnapshotsPanelManager_3DLPSnapshotsPanelManager", "Load A Snapshot: ");
            BHPropertyUtil.CreateProperty(m_DeleteSnapshot, this, Strong.PropertyInfo((_3DLPSnapshotsPanelManager x) => x.DeleteSnapshot, null), m_localization, "ID_RTEditor_3DLPSnapshotsPanelManager_3DLPSnapshotsPanelManager", "Delete A Snapshot: ");
        }



        /// <summary>
        /// Overrided
        /// Initializes panel on awake.
        /// </summary>
        public override void Init() {
            base.Init();
            CreateProperties();
            SetupInputFieldListeners();
            // The panel is cleared before the request, so the values UpdateMenu writes start from
            // an empty state.
            ClearPanel();
            RequestServerUpdate();
        }

        /// <summary>
        /// Overrided: Clears the panel down to an empty state
        /// </summary>
        public override void ClearPanel() {
            base.ClearPanel();

        }

        public override void UpdatePanel(ObjectDataDisplay _objectDataDisplay) {
            base.UpdatePanel(_objectDataDisplay);

        }

        public override void UpdateActiveEditors() {
            base.UpdateActiveEditors();

        }

        public override void UpdateEditorValues(bool bTransformOnly = false) {
            base.UpdateEditorValues(bTransformOnly);

        }

        public override void SetupInputFieldListeners() {
            base.SetupInputFieldListeners();

            // A change in the load dropdown goes through OnLoadSnapshotChanged to Load_SnapShot,
            // so choosing an entry sends a load request right away.
            BHPropertyUtil.OnEndEditListenerToEnumField(m_LoadSnapshot.transform, OnLoadSnapshotChanged);
            BHPropertyUtil.OnEndEditListenerToEnumField(m_DeleteSnapshot.transform, OnDeleteSnapshotChanged);
        }

        private void OnLoadSnapshotChanged() {
            Load_SnapShot();
        }

        private void OnDeleteSnapshotChanged() {
            
        }

        public override void UpdateMenu(AbstractParameter _abstractParameter) {
            PanelParameter = (SnapShotParameter)_abstractParameter;

            // Options are replaced before the index is assigned, so the index refers to the new
            // list.
            m_LoadSnapshot.UpdateOptions(PanelParameter.loadSnapShot.listText);
            m_DeleteSnapshot.UpdateOptions(PanelParameter.deleteSnapShot.listText);

            DeleteSnapshot = PanelParameter.deleteSnapShot.selectedIndex;
            Description = PanelParameter.newSnapShotName;
        }


        /// <summary>
        /// Overrided from NetworkedPanelManager
        /// </summary>
        /// <returns></returns>
        public override string GetURI() {
            return URILibrary.SnapShot();
        }

        /// <summary>
        /// overrided from NetworkedPanelManager
        /// </summary>
        /// <returns></returns>
        public override string GetCommandName() {
            return "SnapShotCommand";
        }

        /// <summary>
        /// Overrided
        /// Used by the NetworkedPanelManager to send the data to the server.
        /// </summary>
        /// <returns></returns>
        public override AbstractParameter GetUpdatedParameter() {
            // Copies the dropdown indices and the description into the parameter; this runs on
            // each send, so the last values the user chose are the ones transmitted.
            PanelParameter.loadSnapShot.selectedIndex = LoadSnapshot;
            PanelParameter.deleteSnapShot.selectedIndex = DeleteSnapshot;
            PanelParameter.newSnapShotName = Description;

            return PanelParameter;
        }


        /// <summary>
        /// Takes a new snapshot
        /// </summary>
        public void Take_NewSnapShot() {
            // The flag stays set on the parameter until a server reply replaces it or another
            // action clears it.
            PanelParameter.load = false;
            PanelParameter.delete = false;
            PanelParameter.create = true;
            // In the side panel, RequestServerUpdate is passed as the callback so the dropdowns
            // refetch after creation; otherwise the update is sent with no callback.
            if(isInSidePanel) {
                SendServerUpdates(RequestServerUpdate);
            }
            else {
                SendServerUpdates();
            }
            // Resets the load index to 0 after the request has been issued.
            LoadSnapshot = 0;
        }

        /// <summary>
        /// Deletes the snapshot based on the panel parameter.
        /// </summary>
        public void Delete_SnapShot() {

            // An index of 0 returns without changing flags or sending. For example, choosing index
            // 2 sends delete with deleteSnapShot.selectedIndex 2 through GetUpdatedParameter, and
            // the index is then reset to 0.
            if (DeleteSnapshot == 0) {
                return;
            }
            PanelParameter.create = false;
            PanelParameter.load = false;
            PanelParameter.delete = true;
            SendServerUpdates();
            DeleteSnapshot = 0;
        }

        /// <summary>
        /// Loads the snapshot
        /// </summary>
        public void Load_SnapShot() {
            // Has no index guard, unlike Delete_SnapShot, and is also the target of the dropdown
            // listener.
            PanelParameter.create = false;
            PanelParameter.delete = false;
            PanelParameter.load = true;
            SendServerUpdates();
        }
    }
}
