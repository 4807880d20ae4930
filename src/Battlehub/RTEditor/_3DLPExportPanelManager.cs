/*
 * Lets the user export a plan from the server as either of two file formats and opens the
 * resulting download link. Init requests server state, and UpdateMenu applies a received
 * ExportPlanParameter, enabling both export buttons or showing the license warning. ExportWRF and
 * ExportDXF set the format flag on the same parameter and post it. ReceiveProgressData then
 * replaces the parameter with the server's reply and opens its downloadURL.
 */
using UnityEngine;
using UnityEngine.UI;
using BHPropertyUtil = global::BHPropertyUtil;

namespace Battlehub.RTEditor
{
	public class _3DLPExportPanelManager : NetworkedPanelManager
	{
		#region Data
		private ExportPlanParameter panelParameter;
		#endregion
		#region Editors
		[SerializeField]
		private Button wrlLink;
		[SerializeField]
		private Button dxfLink;
		[SerializeField]
		private GameObject licenseExpiredWarning;
		#endregion
		#region Properties
		/// <summary>
		/// Created on first read, so the export buttons can post a parameter even before any server
		/// reply has been stored.
		/// </summary>
		private ExportPlanParameter PanelParameter
		{
			get
			{
				if(panelParameter == null)
				{
					panelParameter = new ExportPlanParameter();
				}
				return panelParameter;
			}
			set
			{
				panelParameter = value;
			}
		}
		#endregion

		#region Overrides
		public override void CreateProperties()
		{
			base.CreateProperties();
		}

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

		public override void UpdateMenu(AbstractParameter _abstractParameter)
		{
			// The incoming parameter is cast directly, so any other AbstractParameter type throws
			// InvalidCastException.
			PanelParameter = (ExportPlanParameter) _abstractParameter;
			wrlLink.interactable = PanelParameter.buttonsEnabled;
			dxfLink.interactable = PanelParameter.buttonsEnabled;
			// The warning is the exact inverse of the buttons: enabled buttons hide it, and
			// disabled buttons show it.
			licenseExpiredWarning.SetActive(!PanelParameter.buttonsEnabled);
		}
		public override string GetURI()
		{
			return URILibrary.ExportPlan();
		}

		public override string GetCommandName()
		{
			return "ExportPlanCommand";
		}

		public override AbstractParameter GetUpdatedParameter()
		{
			return PanelParameter;
		}

		public override void SendServerUpdates()
		{
			// The reply is handled by ReceiveProgressData, which opens the download.
			CommLineOut.Instance.PostDataToServer(URILibrary.ExportPlan(), GetUpdatedParameter(), ReceiveProgressData);
		}

		public void ReceiveProgressData(string aParams)
		{
			// The whole parameter is replaced by the reply, so the next export starts from the
			// server's values with only convertToDXF overwritten.
			PanelParameter = LitJson.JsonMapper.ToObject<ExportPlanParameter>(aParams);
			Application.OpenURL(PanelParameter.downloadURL);
		}
		#endregion

		#region Public Functions

		public override void SetupInputFieldListeners()
		{
			base.SetupInputFieldListeners();
		}

		public void ExportWRF()
		{
			// The only difference between the two exports is this flag. False requests the
			// WRL-style export, and true requests DXF.
			PanelParameter.convertToDXF = false;
			SendServerUpdates();
		}

		public void ExportDXF()
		{
			PanelParameter.convertToDXF = true;
			SendServerUpdates();
		}
		#endregion
	}
}
