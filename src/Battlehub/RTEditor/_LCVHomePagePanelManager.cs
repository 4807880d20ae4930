/*
 * Builds a settings panel with eight inputs: seven pick one of three enum values and one is a bool
 * toggle, each stored in a private field behind a plain property. InitInspectors finds each
 * input's editor by its property name. CreateProperties binds each editor to its property on this
 * instance, with a label and the localization object. SetupInputFieldListeners attaches an
 * end-of-edit callback to each editor's transform. Init runs binding, then listeners, then
 * ClearPanel, so the eight editor fields must already hold editors when Init reaches those steps.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using Battlehub.RTCommon;
using Battlehub.UIControls;
using Battlehub.Utils;
using Battlehub.UIControls.MenuControl;
using Battlehub.UIControls.Dialogs;
using Battlehub.UIControls.Menus;
using System.Linq.Expressions;

namespace Battlehub.RTEditor
{
    /// <summary>
    /// Extends PanelManager by overriding its lifecycle hooks, several of which only forward to the
    /// base implementation.
    /// </summary>
    public class _LCVHomePagePanelManager : PanelManager
    {
        /// <summary>
        /// BoomAngle Enums
        /// </summary>
        public enum BoomAngleEnums
        {
		    /// <summary>
		    /// Every enum in this class has the same three members, numbered 0 to 2. ITEM1, being
		    /// 0, is the value each enum backing field below holds until a setter runs.
		    /// </summary>
		    ITEM1,
		    ITEM2,
		    ITEM3,
        }

        /// <summary>
        /// BoomLength Enums
        /// </summary>
        public enum BoomLengthEnums
        {
		    ITEM1,
		    ITEM2,
		    ITEM3,
        }

        /// <summary>
        /// Chart Enums
        /// </summary>
        public enum ChartEnums
        {
		    ITEM1,
		    ITEM2,
		    ITEM3,
        }

        /// <summary>
        /// JibLength Enums
        /// </summary>
        public enum JibLengthEnums
        {
		    ITEM1,
		    ITEM2,
		    ITEM3,
        }

        /// <summary>
        /// JibOffset Enums
        /// </summary>
        public enum JibOffsetEnums
        {
		    ITEM1,
		    ITEM2,
		    ITEM3,
        }

        /// <summary>
        /// Make Enums
        /// </summary>
        public enum MakeEnums
        {
		    ITEM1,
		    ITEM2,
		    ITEM3,
        }

        /// <summary>
        /// Model Enums
        /// </summary>
        public enum ModelEnums
        {
		    ITEM1,
		    ITEM2,
		    ITEM3,
        }

        /// <summary>
        /// Serialized, so it can be set in the Unity inspector, but InitInspectors overwrites it
        /// with the editor found by lookup; a failed lookup or a different editor type leaves it
        /// null because of the as cast.
        /// </summary>
        [SerializeField]
        EnumEditor m_Make;

        /// <summary>
        /// Value behind the Make property; it starts as ITEM1 until the property setter assigns
        /// another value.
        /// </summary>
        MakeEnums make;

        [SerializeField]
        EnumEditor m_Model;

        ModelEnums model;

        [SerializeField]
        EnumEditor m_Chart;

        ChartEnums chart;

        [SerializeField]
        EnumEditor m_BoomLength;

        BoomLengthEnums boomLength;

        [SerializeField]
        EnumEditor m_BoomAngle;

        BoomAngleEnums boomAngle;

        [SerializeField]
        EnumEditor m_JibLength;

        JibLengthEnums jibLength;

        [SerializeField]
        EnumEditor m_JibOffset;

        JibOffsetEnums jibOffset;

        /// <summary>
        /// The only BoolEditor among the eight editors, bound through ShowCapacityOnRange rather
        /// than an enum property.
        /// </summary>
        [SerializeField]
        BoolEditor m_ShowCapacityOnRange;

        /// <summary>
        /// Starts as false, the bool default.
        /// </summary>
        bool showCapacityOnRange;

        /// <summary>
        /// These accessors have no change notification or validation, so any value of the enum type
        /// is stored as given.
        /// </summary>
        public MakeEnums Make
        {
            get { return make; }
            set { make = value; }
        }

        public ModelEnums Model
        {
            get { return model; }
            set { model = value; }
        }

        public ChartEnums Chart
        {
            get { return chart; }
            set { chart = value; }
        }

        public BoomLengthEnums BoomLength
        {
            get { return boomLength; }
            set { boomLength = value; }
        }

        public BoomAngleEnums BoomAngle
        {
            get { return boomAngle; }
            set { boomAngle = value; }
        }

        public JibLengthEnums JibLength
        {
            get { return jibLength; }
            set { jibLength = value; }
        }

        public JibOffsetEnums JibOffset
        {
            get { return jibOffset; }
            set { jibOffset = value; }
        }

        public bool ShowCapacityOnRange
        {
            get { return showCapacityOnRange; }
            set { showCapacityOnRange = value; }
        }

        /// <summary>
        /// The base runs first, then each editor is looked up by the string that nameof yields. For
        /// example, nameof(BoomLength) gives "BoomLength", so renaming a property keeps the lookup
        /// key matched to it.
        /// </summary>
        public override void InitInspectors()
        {
            base.InitInspectors();

            m_Make = FindPropertyEditor(nameof(Make)) as EnumEditor;

            m_Model = FindPropertyEditor(nameof(Model)) as EnumEditor;

            m_Chart = FindPropertyEditor(nameof(Chart)) as EnumEditor;

            m_BoomLength = FindPropertyEditor(nameof(BoomLength)) as EnumEditor;

            m_BoomAngle = FindPropertyEditor(nameof(BoomAngle)) as EnumEditor;

            m_JibLength = FindPropertyEditor(nameof(JibLength)) as EnumEditor;

            m_JibOffset = FindPropertyEditor(nameof(JibOffset)) as EnumEditor;

            m_ShowCapacityOnRange = FindPropertyEditor(nameof(ShowCapacityOnRange)) as BoolEditor;

        }

        /// <summary>
        /// The base properties are created first, then the eight editors are each tied to one
        /// property of this instance.
        /// </summary>
        public override void CreateProperties()
        {
            base.CreateProperties();

            // All eight calls pass the same localization ID; they differ only in the editor, the
            // property expression and the trailing label text.
            BHPropertyUtil.CreateProperty(
                m_Make,
                this,
                Strong.PropertyInfo((_LCVHomePagePanelManager x) => x.Make, null),
                m_localization,
                "ID_RTEditor__LCVHomePagePanelManager__LCVHomePagePanelManager",
                "Make: "
            );

            BHPropertyUtil.CreateProperty(
                m_Model,
                this,
                Strong.PropertyInfo((_LCVHomePagePanelManager x) => x.Model, null),
                m_localization,
                "ID_RTEditor__LCVHomePagePanelManager__LCVHomePagePanelManager",
                "Model: "
            );

            BHPropertyUtil.CreateProperty(
                m_Chart,
                this,
                Strong.PropertyInfo((_LCVHomePagePanelManager x) => x.Chart, null),
                m_localization,
                "ID_RTEditor__LCVHomePagePanelManager__LCVHomePagePanelManager",
                "Chart: "
            );

            BHPropertyUtil.CreateProperty(
                m_BoomLength,
                this,
                Strong.PropertyInfo((_LCVHomePagePanelManager x) => x.BoomLength, null),
                m_localization,
                "ID_RTEditor__LCVHomePagePanelManager__LCVHomePagePanelManager",
                "Boom Length: "
            );

            BHPropertyUtil.CreateProperty(
                m_BoomAngle,
                this,
                Strong.PropertyInfo((_LCVHomePagePanelManager x) => x.BoomAngle, null),
                m_localization,
                "ID_RTEditor__LCVHomePagePanelManager__LCVHomePagePanelManager",
                "Boom Angle: "
            );

            BHPropertyUtil.CreateProperty(
                m_JibLength,
                this,
                Strong.PropertyInfo((_LCVHomePagePanelManager x) => x.JibLength, null),
                m_localization,
                "ID_RTEditor__LCVHomePagePanelManager__LCVHomePagePanelManager",
                "Jib Length: "
            );

            BHPropertyUtil.CreateProperty(
                m_JibOffset,
                this,
                Strong.PropertyInfo((_LCVHomePagePanelManager x) => x.JibOffset, null),
                m_localization,
                "ID_RTEditor__LCVHomePagePanelManager__LCVHomePagePanelManager",
                "Jib Offset: "
            );

            BHPropertyUtil.CreateProperty(
                m_ShowCapacityOnRange,
                this,
                Strong.PropertyInfo((_LCVHomePagePanelManager x) => x.ShowCapacityOnRange, null),
                m_localization,
                "ID_RTEditor__LCVHomePagePanelManager__LCVHomePagePanelManager",
                "Show Capacity On Range Diagram: "
            );
        }

        /// <summary>
        /// The order matters: the editors are bound before listeners are attached, and ClearPanel
        /// runs last, after both exist.
        /// </summary>
        public override void Init()
        {
            base.Init();

            CreateProperties();

            SetupInputFieldListeners();

            ClearPanel();
        }

        /// <summary>
        /// Unity calls this when the component is destroyed.
        /// </summary>
        public void OnDestroy()
        {
        }

        /// <summary>
        /// Only forwards to the base implementation, as do the three overrides that follow.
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
		/// Reads each editor's transform, so all eight editor fields must be non-null here. A null
		/// field throws NullReferenceException partway through, and every field after it gets no
		/// listener.
		/// </summary>
		public override void SetupInputFieldListeners()
		{
			base.SetupInputFieldListeners();

			BHPropertyUtil.OnEndEditListenerToEnumField(m_Make.transform, OnMakeChanged, false);
			BHPropertyUtil.OnEndEditListenerToEnumField(m_Model.transform, OnModelChanged, false);
			BHPropertyUtil.OnEndEditListenerToEnumField(m_Chart.transform, OnChartChanged, false);
			BHPropertyUtil.OnEndEditListenerToEnumField(m_BoomLength.transform, OnBoomLengthChanged, false);
			BHPropertyUtil.OnEndEditListenerToEnumField(m_BoomAngle.transform, OnBoomAngleChanged, false);
			BHPropertyUtil.OnEndEditListenerToEnumField(m_JibLength.transform, OnJibLengthChanged, false);
			BHPropertyUtil.OnEndEditListenerToEnumField(m_JibOffset.transform, OnJibOffsetChanged, false);
			// The bool editor uses the toggle helper, while the seven enum editors use the
			// enum-field helper; every call passes false as the last argument.
			BHPropertyUtil.OnEndEditListenerToToggle(m_ShowCapacityOnRange.transform, OnShowCapacityOnRangeChanged, false);
        }

		#region OnChange Callback Panel Functions

		/// <summary>
		/// Runs when editing ends on m_Make's field, through the listener set up in
		/// SetupInputFieldListeners.
		/// </summary>
		private void OnMakeChanged()
		{
		}

		/// <summary>
		/// Runs when editing ends on m_Model's field.
		/// </summary>
		private void OnModelChanged()
		{
		}

		/// <summary>
		/// Runs when editing ends on m_Chart's field.
		/// </summary>
		private void OnChartChanged()
		{
		}

        /// <summary>
        /// Runs when editing ends on m_BoomLength's field.
        /// </summary>
        private void OnBoomLengthChanged()
        {
		}

		/// <summary>
		/// Runs when editing ends on m_BoomAngle's field.
		/// </summary>
		private void OnBoomAngleChanged()
        {
		}

		/// <summary>
		/// Runs when editing ends on m_JibLength's field.
		/// </summary>
		private void OnJibLengthChanged()
        {
        }

		/// <summary>
		/// Runs when editing ends on m_JibOffset's field.
		/// </summary>
		private void OnJibOffsetChanged()
        {
		}

		/// <summary>
		/// Counterpart of the enum handlers above for the toggle, attached through
		/// OnEndEditListenerToToggle on m_ShowCapacityOnRange.
		/// </summary>
		private void OnShowCapacityOnRangeChanged()
        {
		}
		#endregion
	}
}
