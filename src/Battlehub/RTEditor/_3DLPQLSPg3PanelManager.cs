/*
 * Edits the obstruction sizes of a lift-setup page. CreateProperties binds seven float properties
 * to feet/meters editors. UpdateMenu fills those properties from an incoming
 * QuickLiftSetupPg3Parameter, and GetUpdatedParameter copies them back into that same object. The
 * jobsite type held on the parameter decides which obstruction sections are visible, both when a
 * parameter arrives and when SetJobsiteType is called. Each end of edit on an editor, and each
 * jobsite type change, schedules SendUpdatesAtEndOfFrame instead of sending at once.
 */
using Battlehub.Utils;
using uPLibrary.Networking.M2Mqtt.Utility;
using UnityEngine;
using UnityEngine.UI;

namespace Battlehub.RTEditor
{
    public class _3DLPQLSPg3PanelManager : NetworkedPanelManager
    {
        /// <summary>
        /// Feet/meters editor for the first obstruction's length, assigned in the inspector.
        /// SetupInputFieldListeners reads its transform, so leaving it unassigned throws a
        /// NullReferenceException during Init.
        /// </summary>
        [Header("Editors")]
        [SerializeField]
        private FeetMetersFloatEditor m_Length = null;

        private float length;
        /// <summary>
        /// The setter passes every assignment through ExtensionMethods.Trim, whether it comes from
        /// the bound editor or from UpdateMenu, so GetUpdatedParameter sends the trimmed value, not
        /// the raw one.
        /// </summary>
        public float Length
        {
            get { return length; }
            set { length = ExtensionMethods.Trim(value); }
        }

        [SerializeField]
        private FeetMetersFloatEditor m_Width = null;

        private float width;
        /// <summary>
        /// Same Trim-on-set pattern as Length. It maps to obstruction1Width, the only width field
        /// on this page.
        /// </summary>
        public float Width
        {
            get { return width; }
            set { width = ExtensionMethods.Trim(value); }
        }

        [SerializeField]
        private FeetMetersFloatEditor m_Height = null;

        private float height;
        /// <summary>
        /// Named Height, but it is read from and written to obstruction1Depth.
        /// </summary>
        public float Height
        {
            get { return height; }
            set { height = ExtensionMethods.Trim(value); }
        }

        [SerializeField]
        private FeetMetersFloatEditor m_Length2 = null;

        private float length2;
        /// <summary>
        /// Maps to obstruction2Length. Obstruction 2 has a length and a depth but no width.
        /// </summary>
        public float Length2
        {
            get { return length2; }
            set { length2 = ExtensionMethods.Trim(value); }
        }

        [SerializeField]
        private FeetMetersFloatEditor m_Height2 = null;

        private float height2;
        /// <summary>
        /// Maps to obstruction2Depth.
        /// </summary>
        public float Height2
        {
            get { return height2; }
            set { height2 = ExtensionMethods.Trim(value); }
        }

        [SerializeField]
        private FeetMetersFloatEditor m_Length3 = null;

        private float length3;
        /// <summary>
        /// Maps to obstruction3Length, which is shown only for the Round jobsite type.
        /// </summary>
        public float Length3
        {
            get { return length3; }
            set { length3 = ExtensionMethods.Trim(value); }
        }

        [SerializeField]
        private FeetMetersFloatEditor m_Height3 = null;

        private float height3;
        /// <summary>
        /// Maps to obstruction3Depth.
        /// </summary>
        public float Height3
        {
            get { return height3; }
            set { height3 = ExtensionMethods.Trim(value); }
        }

        private QuickLiftSetupPg3Parameter panelParameter;

        /// <summary>
        /// Created on first read, so GetUpdatedParameter and SetJobsiteType work before any
        /// UpdateMenu call. If null is assigned through the setter, the next read replaces it with
        /// a fresh default object.
        /// </summary>
        private QuickLiftSetupPg3Parameter PanelParameter
        {
            get
            {
                if (panelParameter == null)
                {
                    panelParameter = new QuickLiftSetupPg3Parameter();
                }
                return panelParameter;
            }
            set { panelParameter = value; }
        }

        /// <summary>
        /// Section roots switched by ToggleObstructionSections. Obstructions 1 and 2 each have a
        /// container and an image, while obstruction 3 has only a container.
        /// </summary>
        [Header("Editors")]
        [SerializeField]
        private GameObject Obstruction1Container = null;

        [SerializeField]
        private GameObject Obstruction1Image = null;

        [SerializeField]
        private GameObject Obstruction2Container = null;

        [SerializeField]
        private GameObject Obstruction2Image = null;

        [SerializeField]
        private GameObject Obstruction3Container = null;

        /// <summary>
        /// Each editor is bound to its property through a PropertyInfo taken from a lambda, so
        /// renaming a property breaks the build instead of silently breaking the binding. The
        /// repeated Length and Height rows share label text but use separate keys.
        /// </summary>
        public override void CreateProperties()
        {
            base.CreateProperties();
            BHPropertyUtil.CreateProperty(m_Length, this, Strong.PropertyInfo((_3DLPQLSPg3PanelManager x) => x.Length), m_localization, "ID_RTEditor_3DLPQLSJobsiteDesignPanel_Length", "Length:");
            BHPropertyUtil.CreateProperty(m_Width, this, Strong.PropertyInfo((_3DLPQLSPg3PanelManager x) => x.Width), m_localization, "ID_RTEditor_3DLPQLSJobsiteDesignPanel_Width", "Width:");
            BHPropertyUtil.CreateProperty(m_Height, this, Strong.PropertyInfo((_3DLPQLSPg3PanelManager x) => x.Height), m_localization, "ID_RTEditor_3DLPQLSJobsiteDesignPanel_Height", "Height:");
            BHPropertyUtil.CreateProperty(m_Length2, this, Strong.PropertyInfo((_3DLPQLSPg3PanelManager x) => x.Length2), m_localization, "ID_RTEditor_3DLPQLSJobsiteDesignPanel_Length2", "Length:");
            BHPropertyUtil.CreateProperty(m_Height2, this, Strong.PropertyInfo((_3DLPQLSPg3PanelManager x) => x.Height2), m_localization, "ID_RTEditor_3DLPQLSJobsiteDesignPanel_Height2", "Height:");
            BHPropertyUtil.CreateProperty(m_Length3, this, Strong.PropertyInfo((_3DLPQLSPg3PanelManager x) => x.Length3), m_localization, "ID_RTEditor_3DLPQLSJobsiteDesignPanel_Length3", "Length:");
            BHPropertyUtil.CreateProperty(m_Height3, this, Strong.PropertyInfo((_3DLPQLSPg3PanelManager x) => x.Height3), m_localization, "ID_RTEditor_3DLPQLSJobsiteDesignPanel_Height3", "Height:");
        }

        /// <summary>
        /// Binds the editors, attaches the end-edit listeners, resets the panel and then requests a
        /// server update. The fields are filled only when a parameter is passed to UpdateMenu.
        /// </summary>
        public override void Init()
        {
            base.Init();
            CreateProperties();
            SetupInputFieldListeners();
            ClearPanel();
            RequestServerUpdate();
        }

        public override void OnDestroy()
        {
        }

        /// <summary>
        /// This and the next three overrides only call the base implementation.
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
        /// The direct cast throws InvalidCastException for any other AbstractParameter type.
        /// Sections are switched before the values are copied, and each value passes through its
        /// property's Trim setter. Example: with jobsiteType Oval, Length3 and Height3 are still
        /// copied while Obstruction3Container stays inactive.
        /// </summary>
        public override void UpdateMenu(AbstractParameter _abstractParameter)
        {
            PanelParameter = (QuickLiftSetupPg3Parameter)_abstractParameter;

            ToggleObstructionSections(PanelParameter.jobsiteType);

            Length = PanelParameter.obstruction1Length.value;
            Width = PanelParameter.obstruction1Width.value;
            Height = PanelParameter.obstruction1Depth.value;
            Length2 = PanelParameter.obstruction2Length.value;
            Height2 = PanelParameter.obstruction2Depth.value;
            Length3 = PanelParameter.obstruction3Length.value;
            Height3 = PanelParameter.obstruction3Depth.value;
        }

        /// <summary>
        /// All five objects are deactivated first, so a type change never leaves a section from the
        /// previous type showing. Sections are then enabled cumulatively: Levee shows 1, Oval shows
        /// 1 and 2, Round shows 1, 2 and the third container, and any other value leaves all
        /// hidden. Example: going from Round to Levee hides everything, then re-enables only
        /// obstruction 1.
        /// </summary>
        private void ToggleObstructionSections(int jobsiteType)
        {
            Obstruction1Container.SetActive(false);
            Obstruction1Image.SetActive(false);
            Obstruction2Container.SetActive(false);
            Obstruction2Image.SetActive(false);
            Obstruction3Container.SetActive(false);

            // The int argument is compared with the QLSJobsiteType members cast to int.
            switch (jobsiteType)
            {
                case (int)QLSJobsiteType.Levee:
                    Obstruction1Container.SetActive(true);
                    Obstruction1Image.SetActive(true);
                    break;
                case (int)QLSJobsiteType.Oval:
                    Obstruction1Container.SetActive(true);
                    Obstruction1Image.SetActive(true);
                    Obstruction2Container.SetActive(true);
                    Obstruction2Image.SetActive(true);
                    break;
                case (int)QLSJobsiteType.Round:
                    Obstruction1Container.SetActive(true);
                    Obstruction1Image.SetActive(true);
                    Obstruction2Container.SetActive(true);
                    Obstruction2Image.SetActive(true);
                    Obstruction3Container.SetActive(true);
                    break;
                default:
                    break;
            }
        }

        public override string GetURI()
        {
            return URILibrary.QuickLiftSetupPg3();
        }

        public override string GetCommandName()
        {
            return "QuickLiftSetupPg3Command";
        }

        /// <summary>
        /// Writes the current property values into the held parameter and returns that same
        /// instance, not a copy. The Height properties go into the depth fields. jobsiteType is not
        /// written here; SetJobsiteType sets it directly.
        /// </summary>
        public override AbstractParameter GetUpdatedParameter()
        {

            PanelParameter.obstruction1Length.value = Length;
            PanelParameter.obstruction1Width.value = Width;
            PanelParameter.obstruction1Depth.value = Height;
            PanelParameter.obstruction2Length.value = Length2;
            PanelParameter.obstruction2Depth.value = Height2;
            PanelParameter.obstruction3Length.value = Length3;
            PanelParameter.obstruction3Depth.value = Height3;

            return PanelParameter;
        }

        public void SetJobsiteType(int jobsiteType)
        {
            JobsiteTypeParameter param = new JobsiteTypeParameter(jobsiteType);

            // The type is stored on the held parameter before the send is scheduled, so the
            // parameter already carries it when the deferred update runs.
            PanelParameter.jobsiteType = jobsiteType;

            SendUpdatesAtEndOfFrame();
            // Visibility is refreshed locally without waiting for a new parameter through
            // UpdateMenu.
            ToggleObstructionSections(jobsiteType);
        }

        /// <summary>
        /// Each handler below carries no value; it only schedules SendUpdatesAtEndOfFrame. Any
        /// value sent therefore comes from the bound properties, as copied by GetUpdatedParameter.
        /// </summary>
        public override void SetupInputFieldListeners()
        {
            base.SetupInputFieldListeners();
            BHPropertyUtil.OnEndEditListenerToIF(m_Length.transform, SetLength);
            BHPropertyUtil.OnEndEditListenerToIF(m_Width.transform, SetWidth);
            BHPropertyUtil.OnEndEditListenerToIF(m_Height.transform, SetHeight);
            BHPropertyUtil.OnEndEditListenerToIF(m_Length2.transform, SetLength2);
            BHPropertyUtil.OnEndEditListenerToIF(m_Height2.transform, SetHeight2);
            BHPropertyUtil.OnEndEditListenerToIF(m_Length3.transform, SetLength3);
            BHPropertyUtil.OnEndEditListenerToIF(m_Height3.transform, SetHeight3);
        }

        private void SetLength()
        {
            SendUpdatesAtEndOfFrame();
        }

        private void SetWidth()
        {
            SendUpdatesAtEndOfFrame();
        }

        private void SetHeight()
        {
            SendUpdatesAtEndOfFrame();
        }

        private void SetLength2()
        {
            SendUpdatesAtEndOfFrame();
        }

        private void SetHeight2()
        {
            SendUpdatesAtEndOfFrame();
        }

        private void SetLength3()
        {
            SendUpdatesAtEndOfFrame();
        }

        private void SetHeight3()
        {
            SendUpdatesAtEndOfFrame();
        }


        /// <summary>
        /// Opens a tutorial page on the host returned by URILibrary.GetRemoteHost, through
        /// Application.OpenURL, outside the editor view.
        /// </summary>
        public void LaunchCraneSearchTutorial()
        {
            Application.OpenURL(URILibrary.GetRemoteHost() + "/Tutorials/tutCraneSearch.aspx");
        }
    }
}
