/*
 * Drives a panel that plays back server-supplied snapshots frame by frame. Three drop-down editors
 * hold indices into lists that arrive in a VideoSnapShotParameter. UpdateMenu refreshes their
 * options, and GetUpdatedParameter writes the chosen indices back. Choosing a snapshot posts the
 * parameter to the video snapshot URI. The reply is split into lines that run one by one as
 * load-file commands, pausing at each END_OF_FRAME line for the time given by the chosen
 * seconds-between-frames entry.
 */
using Battlehub.RTEditor;
using Battlehub.Utils;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
#pragma warning disable 1591

namespace Battlehub.RTEditor
{
    public class _3DLPVideoPanelManager : NetworkedPanelManager
    {
        VideoSnapShotParameter panelParameter;
        VideoSnapShotParameter PanelParameter
        {
            get
            {
                if (panelParameter == null)
                {
                    panelParameter = new VideoSnapShotParameter();
                }

                return panelParameter;
            }
            set { panelParameter = value; }
        }

        #region Editor Properties

        /// <summary>
        /// While true, UpdateMenu returns at once and leaves the drop-downs and PanelParameter as
        /// they are.
        /// </summary>
        private bool doingAnimation = false;

        [SerializeField]
        private DropDownEditor m_NumberOfFrames;
        /// <summary>
        /// Holds a selected index into the parameter's increments list, not a frame count itself.
        /// </summary>
        private int numberOfFrames;
        public int NumberOfFrames
        {
            get { return numberOfFrames; }
            set { numberOfFrames = value; }
        }

        [SerializeField]
        private DropDownEditor m_SecondsBetweenFrames;
        /// <summary>
        /// Index into frameTime.listText. ParseCommandList parses the entry at this index as
        /// seconds to wait, so index 1 of a list reading 0.5, 1, 2 gives a one-second pause.
        /// </summary>
        private int secondsBetweenFrames;
        public int SecondsBetweenFrames
        {
            get { return secondsBetweenFrames; }
            set { secondsBetweenFrames = value; }
        }

        [SerializeField]
        private DropDownEditor m_LoadASnapshot;
        /// <summary>
        /// Index into the loadSnapShot list. A change to its drop-down starts a load.
        /// </summary>
        private int loadASnapshot;
        public int LoadASnapshot
        {
            get { return loadASnapshot; }
            set { loadASnapshot = value; }
        }

        #endregion

        #region overrides

        /// <summary>
        /// Replaces the serialized editor references with the editors found by property name. Each
        /// as cast leaves its field null if the editor found is not a DropDownEditor.
        /// </summary>
        public override void InitInspectors()
        {
            base.InitInspectors();

            m_NumberOfFrames = FindPropertyEditor("NumberOfFrames") as DropDownEditor;
            m_SecondsBetweenFrames = FindPropertyEditor("SecondsBetweenFrames") as DropDownEditor;
            m_LoadASnapshot = FindPropertyEditor("LoadASnapshot") as DropDownEditor;
        }

        public override void CreateProperties()
        {
            base.CreateProperties();

            m_localization.Editors.Add(m_NumberOfFrames);
            BHPropertyUtil.CreateProperty(m_NumberOfFrames, this, Strong.PropertyInfo((_3DLPVideoPanelManager x) => x.NumberOfFrames), m_localization, "ID_RTEditor__3DLPVideoPanelManager__3DLPVideoPanelManager", "Number Of Frames: ");

            m_localization.Editors.Add(m_SecondsBetweenFrames);
            BHPropertyUtil.CreateProperty(m_SecondsBetweenFrames, this, Strong.PropertyInfo((_3DLPVideoPanelManager x) => x.SecondsBetweenFrames), m_localization, "ID_RTEditor__3DLPVideoPanelManager__3DLPVideoPanelManager", "Seconds Between Frames: ");

            m_localization.Editors.Add(m_LoadASnapshot);
            BHPropertyUtil.CreateProperty(m_LoadASnapshot, this, Strong.PropertyInfo((_3DLPVideoPanelManager x) => x.LoadASnapshot), m_localization, "ID_RTEditor__3DLPVideoPanelManager__3DLPVideoPanelManager", "Load A Snapshot: ");
        }

        /// <summary>
        /// Binds editors, attaches listeners and clears the panel, and only then requests server
        /// data.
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
        /// Refreshes each drop-down's option list from the parameter. The frame-count and seconds
        /// drop-downs also get their selected index set, while the snapshot drop-down gets only new
        /// options. The cast throws InvalidCastException for any other parameter type.
        /// </summary>
        public override void UpdateMenu(AbstractParameter _abstractParameter)
        {
            if (doingAnimation)
            {
                return;
            }
            PanelParameter = (VideoSnapShotParameter)_abstractParameter;

            m_LoadASnapshot.UpdateOptions(PanelParameter.loadSnapShot.listText);

            m_NumberOfFrames.UpdateOptions(PanelParameter.increments.listText);
            m_NumberOfFrames.LinkedSetInputField(PanelParameter.increments.selectedIndex);

            m_SecondsBetweenFrames.UpdateOptions(PanelParameter.frameTime.listText);
            m_SecondsBetweenFrames.LinkedSetInputField(PanelParameter.frameTime.selectedIndex);
        }

        public override string GetURI()
        {
            return URILibrary.VideoSnapShot();
        }

        public override string GetCommandName()
        {
            return "VideoSnapShotCommand";
        }

        /// <summary>
        /// Writes the three indices back into the cached parameter's lists and returns that same
        /// object. The option texts stay as they were last received.
        /// </summary>
        public override AbstractParameter GetUpdatedParameter()
        {
            PanelParameter.frameTime.selectedIndex = SecondsBetweenFrames;
            PanelParameter.increments.selectedIndex = NumberOfFrames;
            PanelParameter.loadSnapShot.selectedIndex = LoadASnapshot;

            return (AbstractParameter)PanelParameter;
        }

        /// <summary>
        /// Posts the current selections to the snapshot URI and hands the reply string to
        /// ReceiveAnimationData.
        /// </summary>
        public void LoadVideoSnapShot()
        {
            IXTELIXSingleton<CommLineOut>.Instance.PostDataToServer(URILibrary.VideoSnapShot(), GetUpdatedParameter(), ReceiveAnimationData);
        }

        private void ReceiveAnimationData(string aParams)
        {
            // Playback runs as a coroutine, so the pauses between frames do not block the frame
            // loop.
            StartCoroutine(ParseCommandList(aParams));
        }

        private IEnumerator ParseCommandList(string aFileContent)
        {
            // Turns the unityCommands key into a tilde and splits on tildes, so element 1 is the
            // text after the key up to any next tilde. For a reply of {"unityCommands":"A\r\nB"},
            // the text kept is A\r\nB"} with its escapes still in place.
            string[] stringArray = aFileContent.Replace("\"unityCommands\":\"", "~").Split('~');
            string cleanFile = aFileContent;

            // Text is unescaped only when the key was present. Backslash-quote becomes a quote,
            // the four characters backslash r backslash n become a newline, and apostrophes become
            // spaces. Without the key, the whole reply is split as it stands.
            if (stringArray.Length > 1)
            {
                cleanFile = stringArray[1];
                cleanFile = cleanFile.Replace("\\\"", "\"");
                cleanFile = cleanFile.Replace("\\r\\n", "\n");
                cleanFile = cleanFile.Replace("'", " ");
            }

            // Empty lines are dropped. All lines between two END_OF_FRAME markers run in the same
            // frame, because only a marker yields.
            string[] newLineArray = cleanFile.Split(new string[] { "\n" }, System.StringSplitOptions.RemoveEmptyEntries);
            foreach (string s in newLineArray)
            {
                if (s.Contains("END_OF_FRAME"))
                {
                    // Waits the seconds shown at the chosen index of the frame-time list.
                    yield return new WaitForSeconds(float.Parse(PanelParameter.frameTime.listText[secondsBetweenFrames], System.Globalization.CultureInfo.InvariantCulture));
                }
                else
                {
                    // Each non-marker line becomes a LoadFileCommand with an empty URL and that
                    // line as its file content, and it is executed at once.
                    LoadFileParameter lFP = new LoadFileParameter();
                    lFP.URL = "";
                    lFP.fileContent = s;
                    new LoadFileCommand(lFP).Execute();
                }
            }
        }

        public override void SetupInputFieldListeners()
        {
            // All three drop-downs are hooked through their enum fields. Only the snapshot handler
            // starts a load, and the other two handlers are empty.
            base.SetupInputFieldListeners();
            BHPropertyUtil.OnEndEditListenerToEnumField(m_NumberOfFrames.transform, OnNumberOfFramesChanged);
            BHPropertyUtil.OnEndEditListenerToEnumField(m_SecondsBetweenFrames.transform, OnSecondsBetweenFramesChanged);
            BHPropertyUtil.OnEndEditListenerToEnumField(m_LoadASnapshot.transform, OnLoadASnapshotChanged);
        }

        private void OnNumberOfFramesChanged()
        {
        }
        private void OnSecondsBetweenFramesChanged()
        {
        }

        private void OnLoadASnapshotChanged()
        {
            LoadVideoSnapShot();
        }

        #endregion
    }
}
#pragma warning restore 1591
