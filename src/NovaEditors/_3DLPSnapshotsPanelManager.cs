/*
 * Runs a snapshot panel in one of two layouts chosen by isInSidePanel: a compact side panel with a
 * drop-down of saved snapshots, or a full panel whose ListView rows carry load, delete and video
 * buttons. Snapshot state travels as a SnapShotParameter. Each action sets a flag and a one-based
 * selection, sends, then resets both so later sends are plain updates. The full layout also
 * fetches a VideoSnapShotParameter that fills the frame-count and frame-time drop-downs. Posting
 * that parameter returns a command list, which a coroutine replays frame by frame.
 */
using System.Collections;
using System.Collections.Generic;
using Battlehub.RTEditor;
using Nova;
using static Nova.Data;
using Nova.Internal.Utilities;
using UnityEngine;
using UnityEngine.Serialization;
using Button = NovaSamples.UIControls.Button;
using TextField = NovaSamples.UIControls.TextField;

namespace NovaEditors
{
    using System;

    public class _3DLPSnapshotsPanelManager : NetworkedPanelManager
    {
        private TextField[] textFields;

        private SnapShotParameter panelParameter;
        private VideoSnapShotParameter videoParameter;

        private SnapShotParameter PanelParameter
        {
            get => panelParameter ?? (panelParameter = new SnapShotParameter());
            set => panelParameter = value;
        }
        private VideoSnapShotParameter VideoParameter
        {
            get => videoParameter ?? (videoParameter = new VideoSnapShotParameter());
            set => videoParameter = value;
        }

        /// <summary>
        /// Must not change while the component is enabled, because OnEnable and OnDisable each pick
        /// their subscriptions by its current value.
        /// </summary>
        [Header("Options")]
        [SerializeField] [Tooltip("True is in the side dialog")] private bool isInSidePanel;

        [Header("Video Settings")]
        [SerializeField] private DropDownEditor NumberOfFrames;
        [SerializeField] private DropDownEditor SecondsBetweenFrames;
        
        [Header("Save A Snapshot")]
        [SerializeField] private StringEditor Description;
        [SerializeField] private ListView SnapShotList;
        [SerializeField] private DropDownEditor SnapShotDropDown;

        [Header("Menu Buttons")]
        [SerializeField] private Button SaveSnapshotButton;

        private void Awake()
        {
            if(!isInSidePanel)
            {
                // Only the full layout binds list rows; the side layout shows snapshot names in
                // the drop-down instead.
                SnapShotList.AddDataBinder<string, SnapShotImageVisual>(PopulateSnapShot);
            }
        }

        private void OnEnable()
        {
            textFields = GetComponentsInChildren<TextField>(true);
            
            CommLineOut.PostToServerComplete += RequestServerUpdate;
            SnapShotCommand.OnSettingsChanged += UpdateMenu;
            
            SetupInputFieldListeners();
            RequestServerUpdate();

            // Video options are fetched only in the full layout, so in the side layout
            // VideoParameter stays a new default.
            if(!isInSidePanel)
            {
                RequestVideoUpdate();
                VideoSnapShotCommand.OnSettingsChanged += UpdateVideoOptions;
            }
            else
            {
                SnapShotDropDown.ValueChanged += LoadSnapShot;
            }

            SaveSnapshotButton.Clicked += SaveSnapshotButtonListener;
            
            TopAndBottomBar.NetworkPanelManagerUpdate += RequestServerUpdate;

            if(isInSidePanel)
            {
                // Only the side panel reacts to sub-app changes.
                DoNotDestroyData.SubAppSet += SubAppChanged;
            }
        }

        private void OnDisable()
        {
            SnapShotCommand.OnSettingsChanged -= UpdateMenu;
            RemoveInputFieldListeners();
            CommLineOut.PostToServerComplete -= RequestServerUpdate;

            if(!isInSidePanel)
            {
                VideoSnapShotCommand.OnSettingsChanged -= UpdateVideoOptions;
            }
            else
            {
                SnapShotDropDown.ValueChanged -= LoadSnapShot;
            }

            // Removes every listener on the button, not only the one added in OnEnable.
            SaveSnapshotButton.RemoveAllClickListeners();

            TopAndBottomBar.NetworkPanelManagerUpdate -= RequestServerUpdate;

            if(isInSidePanel)
            {
                DoNotDestroyData.SubAppSet -= SubAppChanged;
            }
        }

        private void SubAppChanged(SubApps apps)
        {
            // Deactivating the object runs OnDisable, which drops the subscriptions made in
            // OnEnable.
            if(apps == SubApps.JobsiteDesigner || apps == SubApps.Sketchpad)
            {
                gameObject.SetActive(false);
            }
        }

        public override void SetupInputFieldListeners()
        {
            Description.ValueChanged += SendUpdatesAtEndOfFrame;
        }

        public void RemoveInputFieldListeners()
        {
            Description.ValueChanged -= SendUpdatesAtEndOfFrame;

        }

        public override void UpdateMenu(AbstractParameter _abstractParameter)
        {
            PanelParameter = (SnapShotParameter)_abstractParameter;
            
            Description.SetValue(PanelParameter.newSnapShotName, false);


            // Entry 0 of the server list is dropped, so UI index i matches server index i + 1. For
            // example, a list of four names gives three options. listText needs at least one
            // entry, or GetRange throws on the negative count.
            var options = PanelParameter.loadSnapShot.listText.GetRange(1, PanelParameter.loadSnapShot.listText.Count - 1);
            if(isInSidePanel)
            {
                SnapShotDropDown.SetOptions(options);
                // Converts back to UI indexing: a server selection of 3 selects option 2, and a
                // selection of 0 gives -1.
                SnapShotDropDown.SetValue(PanelParameter.loadSnapShot.selectedIndex - 1);
            }
            else
            {
                SnapShotList.SetDataSource(options);
            }
            
            HideFieldVisuals();
        }

        private void PopulateSnapShot(OnBind<string> evt, SnapShotImageVisual target, int index)
        {
            target.imageName.Text = evt.UserData;

            // Row visuals can be bound again for other items, so old click handlers are removed
            // before new ones capture this row's index.
            target.loadButton.RemoveAllClickListeners();
            target.loadButton.Clicked += () => {LoadSnapShot(index);};
            target.deleteButton.RemoveAllClickListeners();
            target.deleteButton.Clicked += () => DeleteSnapShot(index);

            target.videoButton.RemoveAllClickListeners();
            target.videoButton.Clicked += () => LoadVideoSnapShot(index);
        }
        
        private void DeleteSnapShot(int index)
        {
            PanelParameter.delete = true;
            // UI index 2 is sent as server index 3, matching the entry dropped in UpdateMenu.
            PanelParameter.deleteSnapShot.selectedIndex = index + 1;
            SendServerUpdates();

            // Put back after posting, so later posts do not carry the selection or flag again.
            PanelParameter.deleteSnapShot.selectedIndex = 0;
            PanelParameter.delete = false;
        }

        private void LoadSnapShot()
        {
            if(!isInSidePanel)
            {
                return;
            }

            // Item1 of the drop-down value is the option index, which LoadSnapShot(int) shifts up
            // by one.
            LoadSnapShot(SnapShotDropDown.GetValue().Item1);
        }

        private void LoadSnapShot(int index)
        {
            PanelParameter.load = true;
            // Uses the same set, send and reset sequence as DeleteSnapShot, with the load flag and
            // load selection.
            PanelParameter.loadSnapShot.selectedIndex = index + 1;
            SendServerUpdates();

            PanelParameter.loadSnapShot.selectedIndex = 0;
            PanelParameter.load = false;
        }

        public override string GetURI()
        {
            return URILibrary.SnapShot();
        }

        public override string GetCommandName()
        {
            return "SnapShotCommand";
        }

        public override AbstractParameter GetUpdatedParameter()
        {
            PanelParameter.newSnapShotName = Description.GetValue();
            return PanelParameter;
        }

        private void HideFieldVisuals()
        {
            foreach(var f in textFields)
            {
                f.HideAllVisuals();
            }
        }
        
        #region Button Listeners

        public void SaveSnapshotButtonListener()
        {
            PanelParameter.create = true;
            // Only the side panel also hands RequestServerUpdate to the send; the full panel sends
            // without it.
            if(isInSidePanel)
            {
                SendServerUpdates(RequestServerUpdate);
            }
            else
            {
                SendServerUpdates();
            }
            
            // Resets the load selection and the create flag, so the next ordinary send does not
            // create another snapshot.
            PanelParameter.loadSnapShot.selectedIndex = 0;
            PanelParameter.create = false;
        }

        #endregion
        
        #region Video Snapshots
        
        private void UpdateVideoOptions(VideoSnapShotParameter parameter)
        {
            VideoParameter = parameter;

            // Only the option lists are applied here; the chosen indices are read from the
            // drop-downs when a video is requested.
            NumberOfFrames.SetOptions(VideoParameter.increments.listText);
            SecondsBetweenFrames.SetOptions(VideoParameter.frameTime.listText);
            HideFieldVisuals();
        }

        private void RequestVideoUpdate()
        {
            IXTELIXSingleton<CommLineOut>.Instance.ReceiveDataFromServer(URILibrary.VideoSnapShot(), "VideoSnapShotCommand");
        }

        public void LoadVideoSnapShot(int snapShotIndex)
        {
            VideoParameter.frameTime.selectedIndex = SecondsBetweenFrames.GetValue().Item1;
            VideoParameter.increments.selectedIndex = NumberOfFrames.GetValue().Item1;
            // Uses the same one-based snapshot index as the still snapshots.
            VideoParameter.loadSnapShot.selectedIndex = snapShotIndex + 1;
            
            // ReceiveAnimationData is given as the reply handler, so the replay starts from the
            // server's answer.
            IXTELIXSingleton<CommLineOut>.Instance.PostDataToServer(URILibrary.VideoSnapShot(), VideoParameter, ReceiveAnimationData);
        }

        private void ReceiveAnimationData(string aParams)
        {
            StartCoroutine(ParseCommandList(aParams));
        }

        /// <summary>
        /// Runs as a Unity coroutine, so deactivating this object stops the replay partway.
        /// </summary>
        private IEnumerator ParseCommandList(string aFileContent)
        {
            // Swaps the unityCommands key marker for '~' and splits on it, so element 1 is the
            // text after the marker up to any next '~'. Without the marker, the whole reply is
            // parsed unchanged.
            string[] fileContentString = aFileContent.Replace("\"unityCommands\":\"", "~").Split('~');
            string commandListText = aFileContent;
            if(fileContentString.Length > 1 )
            {
                commandListText = fileContentString[1];
                // Turns escaped quotes into plain quotes and the literal backslash sequence \r\n
                // into a real newline, then replaces single quotes with spaces.
                commandListText = commandListText.Replace("\\\"", "\"");
                commandListText = commandListText.Replace("\\r\\n", "\n");
                commandListText = commandListText.Replace("'", " ");            
            }            
            
            // One command per line; blank lines are dropped.
            string[] commandStrings = commandListText.Split(new[] { "\n" }, StringSplitOptions.RemoveEmptyEntries);
          
            foreach (string commandString in commandStrings) 
            {
                if( commandString.Contains("END_OF_FRAME"))
                {
                    // The delay is read from the drop-down label at each marker, so the label must
                    // parse as a number; "0.5" waits half a second. Changing the choice during a
                    // replay alters the remaining waits.
                    float delay = float.Parse(SecondsBetweenFrames.GetValue().Item2, System.Globalization.CultureInfo.InvariantCulture);
                    yield return new WaitForSeconds(delay);
                    continue;
                }

                // Every other line is executed as file content with an empty URL, in order.
                LoadFileCommand loadCommand = new LoadFileCommand(new LoadFileParameter { URL = "", fileContent = commandString });
                loadCommand.Execute();
            }
        }
        
        #endregion
        
        public void ToggleSidePanel()
        {
            // Has no effect in the full layout.
            if(!isInSidePanel) { return; }
            
            gameObject.SetActive(!gameObject.activeSelf);
        }
    }
}
