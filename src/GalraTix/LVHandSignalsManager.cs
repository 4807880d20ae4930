/*
 * Builds one button per hand-signal sprite and broadcasts the chosen signal's sprite, together
 * with the current Track the Hook flag, through a static event, with optional audio first. Init
 * runs in a fixed order: the base setup, then CreateProperties binding both settings to the
 * BoolEditors found in InitInspectors, then the toggle listeners, which use those editors'
 * transforms, then clearing the panel and building the buttons. Changing Track the Hook resends
 * the last signal so listeners get the new flag.
 */
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Rendering;
using Battlehub.RTEditor;
using Battlehub.Utils;

namespace GalraTix
{
    public class LVHandSignalsManager : PanelManager
    {
        public Transform handSignalsContainer;
        public List<Sprite> handSignalSprites;
        List<GameObject> HandSignalsButtons { get; set; } = new List<GameObject>();

        GameObject activeHandSignalButton;
        [SerializeField] BoolEditor m_TrackTheHook;

        bool trackTheHook;
        public bool TrackTheHook
        {
            // Reads the stored preference and falls back to the backing field only when nothing is
            // stored yet. The setter writes both, so the setting carries over between sessions.
            get => PlayerPrefsUtil.GetBool("TrackTheHook", trackTheHook);
            set
            {
                trackTheHook = value;
                PlayerPrefsUtil.SetBool("TrackTheHook", value);
            }
        }

        [SerializeField] BoolEditor m_PlayAudioWithSignals;
        bool playAudioWithSignals;
        public bool PlayAudioWithSignals
        {
            // Held only in memory, unlike TrackTheHook, so it starts from the field's default each
            // time the component is created.
            get => playAudioWithSignals;
            set => playAudioWithSignals = value;
        }

        /// <summary>
        /// Static, so subscribers get signals from any instance without holding a reference to it.
        /// </summary>
        public static event Action<Sprite, bool> handSignalChanged;

        public override void InitInspectors()
        {
            base.InitInspectors();
            // Editors are found by property name, and the "as" cast leaves the field null when the
            // found editor is not a BoolEditor.
            m_PlayAudioWithSignals = FindPropertyEditor(nameof(PlayAudioWithSignals)) as BoolEditor;
            m_TrackTheHook = FindPropertyEditor(nameof(TrackTheHook)) as BoolEditor;
        }

        public override void CreateProperties()
        {
            base.CreateProperties();
            BHPropertyUtil.CreateProperty(m_TrackTheHook, this, Strong.PropertyInfo((LVHandSignalsManager x) => x.TrackTheHook), m_localization, "ID_RTEditor_GalraTixHandSignalsManager_TrackTheHook", "Track the Hook: " );
            BHPropertyUtil.CreateProperty(m_PlayAudioWithSignals, this, Strong.PropertyInfo((LVHandSignalsManager x) => x.PlayAudioWithSignals), m_localization, "ID_RTEditor_GalraTixHandSignalsManager_GalraTixHandSignalsManager", "Play Audio With Signals: ");
        }

        public override void Init()
        {
            base.Init();
            // Must run before SetupInputFieldListeners, because the listeners are attached to
            // these editors' transforms.
            CreateProperties();
            SetupInputFieldListeners();
            ClearPanel();
            CreateHandSignalButtons();
        }

        public void OnDestroy()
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

        public override void SetupInputFieldListeners()
        {
            base.SetupInputFieldListeners();

            BHPropertyUtil.OnEndEditListenerToToggle(m_TrackTheHook.transform, OnTrackTheHookChanged, false);
            BHPropertyUtil.OnEndEditListenerToToggle(m_PlayAudioWithSignals.transform, OnPlayAudioWithSignalsChanged, false);
        }

        void OnTrackTheHookChanged()
        {
            // Does nothing until a signal has been sent once. After that it resends the same
            // sprite so subscribers see the changed tracking flag.
            if (activeHandSignalButton != null)
                SendHandSignal(activeHandSignalButton);
        }

        void OnPlayAudioWithSignalsChanged()
        {
            
        }

        void CreateHandSignalButtons()
        {
            // Removes the buttons from an earlier build so that calling this again does not stack
            // a second set under the container.
            Utilities.DestroyObjectsInList(HandSignalsButtons);
            for (int i = 0; i < handSignalSprites.Count; i++)
            {
                GameObject instance = Instantiate(Resources.Load("HandSignalsButton") as GameObject, handSignalsContainer);
                instance.GetComponent<Image>().sprite = handSignalSprites[i];

                // Fix sprite name to display properly
                string name = handSignalSprites[i].name.Replace("_", " ");
                // The match is case-sensitive, so only lowercase "the " is removed. For example,
                // "Raise_the_Hook" becomes "Raise the Hook" and then "Raise Hook", while
                // "The_Boom" stays "The Boom".
                name = name.Replace("the ", "");
                // The button's label is expected on its first child.
                instance.transform.GetChild(0).GetComponent<TextMeshProUGUI>().text = name;
                HandSignalsButtons.Add(instance);
            }
            Utilities.ApplyColors();
        }

        void SendHandSignal(GameObject handSignalButton)
        {
            activeHandSignalButton = handSignalButton;
            // The clip is looked up under the same name as the sprite, so each audio resource must
            // be named after its sprite.
            if (PlayAudioWithSignals)
                PlayHandSignalAudio(handSignalButton.GetComponent<Image>().sprite.name);
            // The null-conditional call makes sending harmless when no one is subscribed.
            handSignalChanged?.Invoke(handSignalButton.GetComponent<Image>().sprite, TrackTheHook);
        }

        void PlayHandSignalAudio(string clipName)
        {
            AudioClip audioClip = Instantiate(Resources.Load("Audio/" + clipName) as AudioClip);
            LVManager.Instance.GetComponent<LVAudioManager>().PlayHandSignals(audioClip);
        }
    }
}
