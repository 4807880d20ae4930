using Battlehub.RTEditor;
using UnityEngine;
using TalraRix.Utility;
using NovaSamples.UIControls;

namespace NovaEditors
{
	/// <seealso cref="NetworkedPanelManager" />
    public class _3DLPQLSPg3PanelManager : NetworkedPanelManager
    {   
        /// <summary>
        /// Lazily created so SetJobsiteType and GetUpdatedParameter work before the first server
        /// reply.
        /// </summary>
        private QuickLiftSetupPg3Parameter panelParameter;
		private QuickLiftSetupPg3Parameter PanelParameter {
			get
			{
				if(panelParameter == null)
					panelParameter = new QuickLiftSetupPg3Parameter();
				return panelParameter;
			}
			set
			{
				panelParameter = value;
			}
		}
	
		public override void Init()
		{
			base.Init();
			
		}

        [Header("Menu Sub Sections")]
        [SerializeField]
		private Transform SelectJobsiteDesignSection;
        [SerializeField]
        private Transform CreateJobsiteDesignButtons;
        [SerializeField]
        private Transform NavButtons;
        [SerializeField]
        private Transform Obstruction1Section;
        [SerializeField]
        private Transform Obstruction2Section;
        [SerializeField]
        private Transform Obstruction3Section;
        [SerializeField]
        private Transform BackNextContainer;
        
        [Header("Obstruction 1")]
        [SerializeField]
        private NumberEditor Length;
        [SerializeField]
        private NumberEditor Width;
        [SerializeField]
        private NumberEditor Height;
        
        [Header("Obstruction 2")]
        [SerializeField]
        private NumberEditor Length2;
        [SerializeField]
        private NumberEditor Height2;
        
        [Header("Obstruction 3")]
        [SerializeField]
        private NumberEditor Length3;
        [SerializeField]
        private NumberEditor Height3;

		[Header("Menu Buttons")]
		[SerializeField]
		private Button QSJob0;
		[SerializeField]
		private Button QSJob1;
		[SerializeField]
		private Button QSJob2;
		[SerializeField]
		private Button QSJob3;
		
		[Header("Nav Buttons")]
		[SerializeField]
		private Button NextButton;
		[SerializeField]
		private Button BackButton;

        private void OnEnable()
		{
            CommLineOut.PostToServerComplete += RequestServerUpdate;
            QuickLiftSetupPg3Command.OnSettingsChanged += UpdateMenu;
            SetupInputFieldListeners();
            // Loads the server state at once, so the obstruction sections match the saved jobsite
            // type.
            RequestServerUpdate();
            QSJob0.Clicked += QSJob0Listener;
			QSJob1.Clicked += QSJob1Listener;
			QSJob2.Clicked += QSJob2Listener;
			QSJob3.Clicked += QSJob3Listener;
			// Only warns when objects tagged GroundObject exist; closing the dialog does not block
			// anything.
			if (GameObject.FindGameObjectsWithTag("GroundObject").Length != 0)
				DialogPopUp.CreateNew("Warning: Your current jobsite will be cleared if you proceed.", "")
					.AddClose("Close");
			NextButton.Clicked += NextPanel.LoadMenu;
			BackButton.Clicked += PreviousPanel.LoadMenu;
		}

		private void OnDisable()
		{
            CommLineOut.PostToServerComplete -= RequestServerUpdate;
            QuickLiftSetupPg3Command.OnSettingsChanged -= UpdateMenu;
            RemoveInputFieldListeners();
			QSJob0.RemoveAllClickListeners();
			QSJob1.RemoveAllClickListeners();
			QSJob2.RemoveAllClickListeners();
			QSJob3.RemoveAllClickListeners();
			NextButton.RemoveAllClickListeners();
			BackButton.RemoveAllClickListeners();
		}
		public void OnDestroy () { }

        // attach listeners for all button elements 
        // wait until end of frame to make the post; this will prevent multiple from going at once if our input field is also changing others as we change this one
       public override void SetupInputFieldListeners()
        {
            
			Length.ValueChanged += SendUpdatesAtEndOfFrame;
            Width.ValueChanged += SendUpdatesAtEndOfFrame;
            Height.ValueChanged += SendUpdatesAtEndOfFrame;
    
			Length2.ValueChanged += SendUpdatesAtEndOfFrame;
			Height2.ValueChanged += SendUpdatesAtEndOfFrame;
            
            Length3.ValueChanged += SendUpdatesAtEndOfFrame;
            Height3.ValueChanged += SendUpdatesAtEndOfFrame;
        }
        
        // remove listeners on disable
        public void RemoveInputFieldListeners()
        {
			Length.ValueChanged -= SendUpdatesAtEndOfFrame;
			Width.ValueChanged -= SendUpdatesAtEndOfFrame;
			Height.ValueChanged -= SendUpdatesAtEndOfFrame;
			Length2.ValueChanged -= SendUpdatesAtEndOfFrame;
			Height2.ValueChanged -= SendUpdatesAtEndOfFrame;
			Length3.ValueChanged -= SendUpdatesAtEndOfFrame;
			Height3.ValueChanged -= SendUpdatesAtEndOfFrame;
        }

		/// <summary>
		///     Update the canvas elements with updated values from the server
		/// </summary>
		/// <param name="_abstractParameter"></param>
		public override void UpdateMenu(AbstractParameter _abstractParameter)
		{
			PanelParameter = (QuickLiftSetupPg3Parameter)_abstractParameter;
			// Sections are toggled before the values are written, but SetValue with false raises
			// no events either way.
			ToggleObstructionSections(PanelParameter.jobsiteType);
			Length.SetValue(PanelParameter.obstruction1Length.value, false);
			Width.SetValue(PanelParameter.obstruction1Width.value, false);
			// The editor named Height shows and writes the obstruction Depth fields; the same
			// applies to Height2 and Height3.
			Height.SetValue(PanelParameter.obstruction1Depth.value, false);
			Length2.SetValue(PanelParameter.obstruction2Length.value, false);
			Height2.SetValue(PanelParameter.obstruction2Depth.value, false);
			Length3.SetValue(PanelParameter.obstruction3Length.value, false);
			Height3.SetValue(PanelParameter.obstruction3Depth.value, false);
		}

		/// <summary>
		///     Enable or disable the obstruction dimension input fields based on the jobsite type
		/// </summary>
		/// <param name="jobsiteType">User's chosen jobsite type</param>
		void ToggleObstructionSections(int jobsiteType)
		{
			// Disable all obstruction sections by default, then enable the correct ones below
			
			Obstruction1Section.gameObject.SetActive(false);
			Obstruction2Section.gameObject.SetActive(false);
			Obstruction3Section.gameObject.SetActive(false);
			
			// Jobsite type 1 shows no obstructions and 4 shows all three. Each type above 1 adds
			// one more section. Unknown types leave them all hidden.
			switch (jobsiteType)
			{
				case 1:
					break;
				case 2:
					Obstruction1Section.gameObject.SetActive(true);
					break;
				case 3:
					Obstruction1Section.gameObject.SetActive(true);
					Obstruction2Section.gameObject.SetActive(true);
					break;
				case 4:
					Obstruction1Section.gameObject.SetActive(true);
					Obstruction2Section.gameObject.SetActive(true);
					Obstruction3Section.gameObject.SetActive(true);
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

		public override AbstractParameter GetUpdatedParameter()
		{	
			// Every obstruction field is sent regardless of jobsite type, so values in hidden
			// sections still go to the server.
			PanelParameter.obstruction1Length.value = Length.GetValue();
			PanelParameter.obstruction1Width.value = Width.GetValue();
			PanelParameter.obstruction1Depth.value = Height.GetValue();
			PanelParameter.obstruction2Length.value = Length2.GetValue();
			PanelParameter.obstruction2Depth.value = Height2.GetValue();
			PanelParameter.obstruction3Length.value = Length3.GetValue();
			PanelParameter.obstruction3Depth.value = Height3.GetValue();
			return PanelParameter;
		}

		/// <summary>
		///     Set the jobsite type and toggle the visibility of the appropriate menu fields
		/// </summary>
		/// <param name="jobsiteType">User's chosen jobsite type</param>
		public void SetJobsiteType(int jobsiteType)
		{
			// This parameter object is built but never posted. The type goes to the server only
			// inside PanelParameter through SendUpdatesAtEndOfFrame.
			JobsiteTypeParameter parameter = new JobsiteTypeParameter(jobsiteType);
			PanelParameter.jobsiteType = jobsiteType;
			// Deferred to the end of the frame, so the post happens after this call; the sections
			// below are toggled right away without waiting for it.
			SendUpdatesAtEndOfFrame();
			ToggleObstructionSections(jobsiteType);
		}

		/// <summary>
		///     Set jobsite type to 1 to toggle menu accordingly
		/// </summary>
		public void QSJob0Listener()
		{
			SetJobsiteType(1);
		}

		/// <summary>
		///     Set jobsite type to 2 to toggle menu accordingly
		/// </summary>
		public void QSJob1Listener()
		{
			SetJobsiteType(2);
		}

		/// <summary>
		///     Set jobsite type to 3 to toggle menu accordingly
		/// </summary>
		public void QSJob2Listener()
		{
			SetJobsiteType(3);
		}

		/// <summary>
		///     Set jobsite type to 4 to toggle menu accordingly
		/// </summary>
		public void QSJob3Listener()
		{
			SetJobsiteType(4);
		}
    }
}
