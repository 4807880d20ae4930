/*
 * Presents a job record as nine text fields: a search box plus job number, name, description,
 * start and end dates, customer, equipment and personnel, and jobsite address. Each field pairs a
 * serialized StringEditor with a private string exposed through a public property.
 * CreateProperties binds each editor to its property with a localization key and a label, and
 * SetupInputFieldListeners attaches an end-of-edit callback to each editor. Init runs the base
 * setup, then binding, then listeners, then clears the panel. The ClearPanel, UpdatePanel,
 * UpdateActiveEditors and UpdateEditorValues overrides forward to the base class.
 */
using Battlehub.RTCommon;
using Battlehub.RTEditor.Models;
using Battlehub.UIControls;
using Battlehub.UIControls.DockPanels;
using Battlehub.Utils;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Sirenix.Utilities;
using AlmostEngine.CompassPro;
using UnityEngine.Networking;
using Sirenix.OdinInspector;
using Sirenix.Serialization;

namespace Battlehub.RTEditor
{
    public class _3DLPiCraneTraxPanelManager : PanelManager
    {
        /// <summary>
        /// Editor references are assigned in the Unity inspector and default to null.
        /// SetupInputFieldListeners reads each one's transform, so every editor must be assigned
        /// before Init runs.
        /// </summary>
        [SerializeField] private StringEditor m_SearchJobNameNumber = null;
        /// <summary>
        /// Backing value for the matching property. Bound editors reach it only through that
        /// property, never through the field directly.
        /// </summary>
        private string searchJobNameNumber;
        [SerializeField] private StringEditor m_JobNumber = null;
        private string jobNumber;
        [SerializeField] private StringEditor m_JobName = null;
        private string jobName;
        [SerializeField] private StringEditor m_Description = null;
        private string description;
        [SerializeField] private StringEditor m_JobStartDate = null;
        private string jobStartDate;
        [SerializeField] private StringEditor m_JobEndDate = null;
        private string jobEndDate;
        [SerializeField] private StringEditor m_Customer = null;
        private string customer;
        [SerializeField] private StringEditor m_EquiptmentAndPersonnel = null;
        private string equiptmentAndPersonnel;
        [SerializeField] private StringEditor m_JobsiteAddress = null;
        private string jobsiteAddress;

        /// <summary>
        /// These plain get/set properties are the binding targets named by the expressions in
        /// CreateProperties.
        /// </summary>
        public string SearchJobNameNumber { get => searchJobNameNumber; set => searchJobNameNumber = value; }
        public string JobNumber { get => jobNumber; set => jobNumber = value; }
        public string JobName { get => jobName; set => jobName = value; }
        public string Description { get => description; set => description = value; }
        public string JobStartDate { get => jobStartDate; set => jobStartDate = value; }
        public string JobEndDate { get => jobEndDate; set => jobEndDate = value; }
        public string Customer { get => customer; set => customer = value; }
        public string EquiptmentAndPersonnel { get => equiptmentAndPersonnel; set => equiptmentAndPersonnel = value; }
        public string JobsiteAddress { get => jobsiteAddress; set => jobsiteAddress = value; }

        /// <summary>
        /// The base properties are created first, and then each of the nine editors is bound in
        /// declaration order.
        /// </summary>
        public override void CreateProperties()
        {
            base.CreateProperties();
            // The lambda ignores its parameter x and names the property on this manager instance.
            // The string ID is the localization key, and the final argument is the label text
            // paired with it.
            m_SearchJobNameNumber.CreateProperty(x => SearchJobNameNumber, m_localization, "ID_RTEditor_3DLPiCraneTraxPanelManager_SearchJobNameNumber", "Enter a job name or number:");
            m_JobNumber.CreateProperty(x => JobNumber, m_localization, "ID_RTEditor_3DLPiCraneTraxPanelManager_JobNumber", "Job Number:");
            m_JobName.CreateProperty(x => JobName, m_localization, "ID_RTEditor_3DLPiCraneTraxPanelManager_JobName", "Job Name:");
            m_Description.CreateProperty(x => Description, m_localization, "ID_RTEditor_3DLPiCraneTraxPanelManager_Description", "Description:");
            m_JobStartDate.CreateProperty(x => JobStartDate, m_localization, "ID_RTEditor_3DLPiCraneTraxPanelManager_JobStartDate", "Job Start Date:");
            m_JobEndDate.CreateProperty(x => JobEndDate, m_localization, "ID_RTEditor_3DLPiCraneTraxPanelManager_JobEndDate", "Job End Date:");
            m_Customer.CreateProperty(x => Customer, m_localization, "ID_RTEditor_3DLPiCraneTraxPanelManager_Customer", "Customer:");
            m_EquiptmentAndPersonnel.CreateProperty(x => EquiptmentAndPersonnel, m_localization, "ID_RTEditor_3DLPiCraneTraxPanelManager_EquiptmentAndPersonnel", "Equiptment & Personnel:");
            m_JobsiteAddress.CreateProperty(x => JobsiteAddress, m_localization, "ID_RTEditor_3DLPiCraneTraxPanelManager_JobsiteAddress", "Jobsite Address:");
        }

        /// <summary>
        /// CreateProperties runs only after base.Init. ClearPanel runs last, once the editors are
        /// bound and their listeners attached, so the panel opens in its cleared state.
        /// </summary>
        public override void Init()
        {
            base.Init();

            CreateProperties();

            SetupInputFieldListeners();

            ClearPanel();
        }

        public void OnDestroy()
        {

        }

        public override void ClearPanel()
        {
            base.ClearPanel();
        }

        /// <summary>
        /// Passes the same display object to the base implementation unchanged.
        /// </summary>
        public override void UpdatePanel(ObjectDataDisplay _objectDataDisplay)
        {
            base.UpdatePanel(_objectDataDisplay);
        }

        public override void UpdateActiveEditors()
        {
            base.UpdateActiveEditors();
        }

        /// <summary>
        /// Passes bTransformOnly through unchanged; callers that omit it get false.
        /// </summary>
        public override void UpdateEditorValues(bool bTransformOnly = false)
        {
            base.UpdateEditorValues(bTransformOnly);
        }

        /// <summary>
        /// Base listeners are registered before this panel's own listeners.
        /// </summary>
        public override void SetupInputFieldListeners()
        {
            base.SetupInputFieldListeners();

            // Each editor's transform receives its own lambda, so ending an edit in one field
            // calls only that field's Set method.
            m_SearchJobNameNumber.transform.OnEndEditListenerToIF(() => SetSearchJobNameNumber());
            m_JobNumber.transform.OnEndEditListenerToIF(() => SetJobNumber());
            m_JobName.transform.OnEndEditListenerToIF(() => SetJobName());
            m_Description.transform.OnEndEditListenerToIF(() => SetDescription());
            m_JobStartDate.transform.OnEndEditListenerToIF(() => SetJobStartDate());
            m_JobEndDate.transform.OnEndEditListenerToIF(() => SetJobEndDate());
            m_Customer.transform.OnEndEditListenerToIF(() => SetCustomer());
            m_EquiptmentAndPersonnel.transform.OnEndEditListenerToIF(() => SetEquiptmentAndPersonnel());
            m_JobsiteAddress.transform.OnEndEditListenerToIF(() => SetJobsiteAddress());
        }

        /// <summary>
        /// Called by the end-edit listener on the search field's editor.
        /// </summary>
        private void SetSearchJobNameNumber()
        {

        }

        /// <summary>
        /// Called by the end-edit listener on the job number editor.
        /// </summary>
        private void SetJobNumber()
        {

        }

        private void SetJobName()
        {

        }

        private void SetDescription()
        {

        }

        private void SetJobStartDate()
        {

        }

        private void SetJobEndDate()
        {

        }
        
        private void SetCustomer()
        {

        }

        private void SetEquiptmentAndPersonnel()
        {

        }

        /// <summary>
        /// Called by the end-edit listener on the jobsite address editor, the last of the nine
        /// handlers registered.
        /// </summary>
        private void SetJobsiteAddress()
        {

        }

    }

}
