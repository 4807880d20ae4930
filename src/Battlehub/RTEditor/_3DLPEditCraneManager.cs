/*
 * Runs a panel of five on/off switches for crane editing modes. Each switch is a BoolEditor bound
 * to one bool property of this class. The editor fields must be set, either in the Unity inspector
 * or by InitInspectors, before CreateProperties binds them and SetupInputFieldListeners hooks
 * their end-edit events. Init runs binding, then listeners, then clearing, in that order. When the
 * panel is destroyed, every mode whose flag is still true is switched off on the scene's
 * EditCraneManager.
 */
using System.Linq.Expressions;
using Battlehub.UIControls.Docking;
using LitJson;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;

namespace Battlehub.RTEditor
{
	public class _3DLPEditCraneManager : PanelManager
	{
		[SerializeField]
		private BoolEditor m_SetCraneLocation;

		/// <summary>
		/// Backing value for the SetCraneLocation property that the bound editor reads and writes.
		/// OnDestroy reads it to decide whether crane moving must be turned off.
		/// </summary>
		private bool setCraneLocation;

		[SerializeField]
		private BoolEditor m_SetBoomAngle;

		private bool setBoomAngle;

		[SerializeField]
		private BoolEditor m_SwingAngle;

		private bool swingAngle;

		[SerializeField]
		private BoolEditor m_CarrierAngle;

		private bool carrierAngle;

		[SerializeField]
		private BoolEditor m_MoveLoad;

		private bool moveLoad;

		public bool SetCraneLocation {
			get { return setCraneLocation; }
			set { setCraneLocation = value; }
		}

		public bool SetBoomAngle {
			get { return setBoomAngle; }
			set { setBoomAngle = value; }
		}

		public bool SwingAngle {
			get { return swingAngle; }
			set { swingAngle = value; }
		}

		public bool CarrierAngle {
			get { return carrierAngle; }
			set { carrierAngle = value; }
		}

		public bool MoveLoad {
			get { return moveLoad; }
			set { moveLoad = value; }
		}

		/// <summary>
		/// Replaces the serialized editor references with editors found by property name. A failed
		/// lookup or a non-BoolEditor result leaves the field null, which CreateProperties and
		/// SetupInputFieldListeners would then dereference.
		/// </summary>
		public override void InitInspectors()
		{
			base.InitInspectors();

			// The string must match the C# property name exactly, because the lookup is by name.
			m_SetCraneLocation = FindPropertyEditor("SetCraneLocation") as BoolEditor;
			m_SetBoomAngle = FindPropertyEditor("SetBoomAngle") as BoolEditor;
			m_SwingAngle = FindPropertyEditor("SwingAngle") as BoolEditor;
			m_CarrierAngle = FindPropertyEditor("CarrierAngle") as BoolEditor;
			m_MoveLoad = FindPropertyEditor("MoveLoad") as BoolEditor;
		}

		/// <summary>
		/// Each call binds one editor to the property picked out by the lambda, with a localization
		/// key and a fallback label. The lambda only identifies the property; it is not run against
		/// an instance here.
		/// </summary>
		public override void CreateProperties()
		{
			base.CreateProperties();

			BHPropertyUtil.CreateProperty(m_SetCraneLocation, this, Battlehub.Utils.Strong.PropertyInfo((_3DLPEditCraneManager x) => x.SetCraneLocation),
				m_localization, "ID_RTEditor_EditCraneManager_EditCraneManager", "Set Crane Location: ");
			BHPropertyUtil.CreateProperty(m_SetBoomAngle, this, Battlehub.Utils.Strong.PropertyInfo((_3DLPEditCraneManager x) => x.SetBoomAngle),
				m_localization, "ID_RTEditor_EditCraneManager_EditCraneManager", "Set Boom Angle: ");
			BHPropertyUtil.CreateProperty(m_SwingAngle, this, Battlehub.Utils.Strong.PropertyInfo((_3DLPEditCraneManager x) => x.SwingAngle),
				m_localization, "ID_RTEditor_EditCraneManager_EditCraneManager", "Swing Angle: ");
			BHPropertyUtil.CreateProperty(m_CarrierAngle, this, Battlehub.Utils.Strong.PropertyInfo((_3DLPEditCraneManager x) => x.CarrierAngle),
				m_localization, "ID_RTEditor_EditCraneManager_EditCraneManager", "Carrier Angle: ");
			BHPropertyUtil.CreateProperty(m_MoveLoad, this, Battlehub.Utils.Strong.PropertyInfo((_3DLPEditCraneManager x) => x.MoveLoad),
				m_localization, "ID_RTEditor_EditCraneManager_EditCraneManager", "Move Load: ");
		}

		public override void Init()
		{
			base.Init();

			// Properties are bound before listeners are attached, and the panel is cleared last,
			// so it starts from a known state.
			CreateProperties();
			SetupInputFieldListeners();
			ClearPanel();
		}

		/// <summary>
		/// Uses each flag as a record of which mode was left on. For example, if only SwingAngle
		/// and MoveLoad are true, only ToggleRotateSwingAngle(false) and ToggleMoveLoad(false) are
		/// called, and the other three modes are left alone.
		/// </summary>
		public override void OnDestroy()
		{
			// The manager is looked up at destroy time rather than cached, so whichever
			// EditCraneManager is in the scene at that moment receives the calls.
			EditCraneManager manager = FindObjectOfType<global::EditCraneManager>();

			if(SetCraneLocation)
			{
				manager.ToggleMoveCrane(false);
			}
			if(SetBoomAngle)
			{
				manager.ToggleMoveBoom(false);
			}
			if(SwingAngle)
			{
				manager.ToggleRotateSwingAngle(false);
			}
			if(CarrierAngle)
			{
				manager.ToggleRotateCarrierAngle(false);
			}
			if(MoveLoad)
			{
				manager.ToggleMoveLoad(false);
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

			// Each handler fires when the user finishes editing that toggle.
			m_SetCraneLocation.transform.OnEndEditListenerToToggle(OnSetCraneLocationChanged);
			m_SetBoomAngle.transform.OnEndEditListenerToToggle(OnSetBoomAngleChanged);
			m_SwingAngle.transform.OnEndEditListenerToToggle(OnSwingAngleChanged);
			m_CarrierAngle.transform.OnEndEditListenerToToggle(OnCarrierAngleChanged);
			m_MoveLoad.transform.OnEndEditListenerToToggle(OnMoveLoadChanged);
		}

		private void OnSetCraneLocationChanged()
		{
		}

		private void OnSetBoomAngleChanged()
		{
		}

		private void OnSwingAngleChanged()
		{
		}

		private void OnCarrierAngleChanged()
		{
		}

		private void OnMoveLoadChanged()
		{
		}
	}
}
