/*
 * Shows the boom modes of the crane currently active in menus in a dropdown and, for the chosen
 * mode, builds one selectable button per boom configuration. Init creates the dropdown property,
 * wires its end-edit listener, builds the mode options and subscribes to the crane manager's
 * active-crane change event; OnDestroy removes that subscription. Mode options are rebuilt on that
 * event and whenever UpdateActiveEditors runs. Once the dropdown is filled, the config buttons are
 * rebuilt through FunctionDelayer with a 0 delay rather than by a direct call, and again whenever
 * the user changes the mode. The button list is shared between these paths, and each rebuild
 * destroys the buttons it holds before creating new ones.
 */
using GalraTix;
using System.Collections.Generic;
using System.Linq.Expressions;
using UnityEngine;

namespace Battlehub.RTEditor
{
    public class BoomConfigPanel : PanelManager
    {
        [SerializeField] private Transform boomConfigsContainer;
        [SerializeField] private DropDownEditor m_BoomMode;

        private int boomMode;

        /// <summary>
        /// Read through the singleton on every access, so after the active crane changes each later
        /// use sees the new crane's data.
        /// </summary>
        private LVCraneData ActiveCraneData => IXTELIXSingleton<LVCranesManager>.Instance.ActiveCraneInMenusData;

        /// <summary>
        /// Bound to the dropdown by name in InitInspectors and CreateProperties; holds the selected
        /// option index, or -1 when no option matched.
        /// </summary>
        public int BoomMode { get => boomMode; set => boomMode = value; }

        public override void InitInspectors()
        {
            base.InitInspectors();
            // Must run before CreateProperties and SetupInputFieldListeners, because both
            // dereference m_BoomMode.
            m_BoomMode = FindPropertyEditor(nameof(BoomMode)) as DropDownEditor;
        }

        public override void CreateProperties()
        {
            base.CreateProperties();
            m_BoomMode.CreateProperty(this, x => x.BoomMode, m_localization, LocalizationKeys.ID_RTEditor_LVBoomConfigPanel_LVBoomConfigPanel, "Boom Mode: ");
        }

        public override void Init()
        {
            base.Init();
            CreateProperties();
            SetupInputFieldListeners();
            ClearPanel();
            UpdateActiveEditors();
            // Subscribed only after the first build; the matching unsubscribe in OnDestroy stops
            // the static event from calling into a destroyed panel.
            LVCranesManager.activeCraneInMenusChanged += ActiveCraneChanged;
        }

        public void OnDestroy()
        {
            LVCranesManager.activeCraneInMenusChanged -= ActiveCraneChanged;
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
            CreateBoomModeOptions();
        }

        public override void UpdateEditorValues(bool bTransformOnly = false)
        {
            base.UpdateEditorValues(bTransformOnly);
        }

        public override void SetupInputFieldListeners()
        {
            base.SetupInputFieldListeners();

            // Ending an edit on the dropdown rebuilds only the config buttons; the mode options
            // stay as they are.
            m_BoomMode.transform.OnEndEditListenerToEnumField(OnBoomModeChanged);
        }

        private void OnBoomModeChanged()
        {
            CreateBoomConfigOptions();
        }

        private void ActiveCraneChanged(int craneID)
        {
            CreateBoomModeOptions();
        }

        /// <summary>
        /// START through O take values 0 to 15, and LAST (16) bounds the fallback loop in
        /// CreateBoomModeOptions.
        /// </summary>
        private enum DefaultModes
        {
            START,
            A,
            B,
            C,
            D,
            E,
            F,
            G,
            H,
            I,
            J,
            K,
            L,
            M,
            N,
            O,
            LAST,
        }

        private void CreateBoomModeOptions()
        {
            // A null array, or one whose only entry is null, counts as having no modes: the
            // dropdown shows a single "None" option, the selection is reset to 0, and the config
            // buttons are destroyed and the list cleared.
            if (ActiveCraneData.BoomModes == null || (ActiveCraneData.BoomModes.Length == 1 && ActiveCraneData.BoomModes[0] == null))
            {
                List<string> defaultModeNames = new List<string>();
                defaultModeNames.Add("None");
                m_BoomMode.UpdateOptions(defaultModeNames);
                m_BoomMode.m_input.value = 0;
                BoomMode = 0;
                Utilities.DestroyObjectsInList(boomConfigButtons);
                boomConfigButtons.Clear();
                return;
            }

            List<string> modeNames = new List<string>();
            int selectedBoomModeIndex = -1;
            for (int i = 0; i < ActiveCraneData.BoomModes.Length; i++)
            {
                // Null or empty names are skipped, so a dropdown position can be lower than its
                // array position; for example, BoomModes {"X", "", "Y"} gives the options X and Y,
                // and "Y" becomes option 1.
                if (string.IsNullOrEmpty(ActiveCraneData.BoomModes[i]))
                    continue;
                modeNames.Add(ActiveCraneData.BoomModes[i]);

                // The position in modeNames, which excludes skipped empty entries.
                if (ActiveCraneData.BoomModes[i] == ActiveCraneData.ActiveBoomModeDescription)
                    selectedBoomModeIndex = modeNames.Count - 1;
            }

            //there are times where the BoomModes array has not been initialized. This will show the default description (START) in that case
            if (selectedBoomModeIndex == -1)
            {
                // Looks the description up among the default names; a match at index i also reads
                // BoomModes[i], so only indices within BoomModes are matched.
                for (int i = 0; i < (int)DefaultModes.LAST; i++)
                {
                    // Example: the description "B" matches i = 2, so when BoomModes has at least
                    // three entries, the name in BoomModes[2] is looked up in modeNames; if that
                    // entry was empty and therefore skipped, IndexOf returns -1.
                    if (i < ActiveCraneData.BoomModes.Length && ((DefaultModes)i).ToString() == ActiveCraneData.ActiveBoomModeDescription)
                    {
                        selectedBoomModeIndex = modeNames.IndexOf(ActiveCraneData.BoomModes[i]);
                        // Replaces the default name with the real mode name, so the later
                        // description comparison in CreateBoomConfigOptions can match by name.
                        ActiveCraneData.ActiveBoomModeDescription = ActiveCraneData.BoomModes[i];
                    }
                }
            }

            m_BoomMode.UpdateOptions(modeNames);
            // selectedBoomModeIndex is the position in modeNames, so it is the dropdown option.
            // If nothing matched, it stays -1.
            m_BoomMode.m_input.value = selectedBoomModeIndex;
            BoomMode = selectedBoomModeIndex;
            IXTELIXSingleton<FunctionDelayer>.Instance.DelayFunction(CreateBoomConfigOptions, 0);
        }

        private List<BoomConfigParameter> currentBoomConfigs = new List<BoomConfigParameter>();
        /// <summary>
        /// Kept across rebuilds so the next rebuild, or the no-modes branch, can destroy the
        /// earlier buttons.
        /// </summary>
        private List<BoomConfigSelection> boomConfigButtons = new List<BoomConfigSelection>();

        public void CreateBoomConfigOptions()
        {
            // Configs are fetched for the dropdown's current option, not looked up through
            // BoomMode.
            currentBoomConfigs = ActiveCraneData.GetBoomConfigs(m_BoomMode.GetCurrentOption());

            Utilities.DestroyObjectsInList(boomConfigButtons);
            for (int i = 0; i < currentBoomConfigs.Count; i++)
            {
                // Loads the prefab from Resources on every iteration and parents each instance
                // under boomConfigsContainer.
                GameObject boomConfigInstance = Instantiate(Resources.Load("BoomConfigButton") as GameObject, boomConfigsContainer);
                BoomConfigSelection button = boomConfigInstance.GetComponent<BoomConfigSelection>();

                // A button is marked selected only when both the stored config index and the mode
                // description match, so the same index under a different mode stays unselected.
                bool isSelected = ActiveCraneData.ActiveBoomConfigIndex == i && ActiveCraneData.ActiveBoomModeDescription == currentBoomConfigs[i].description;

                button.SetupItem(gameObject, i, currentBoomConfigs[i].boomLength, ActiveCraneData.GetBoomPercentage(currentBoomConfigs[i]), isSelected);
                boomConfigButtons.Add(button);
            }
            Utilities.ApplyColors();
        }

        /// <summary>
        /// Updates every button's selected flag, then switches the crane data's mode to the
        /// dropdown's current option before setting the config index.
        /// </summary>
        private void SwitchBoomConfig(int _index)
        {
            for (int i = 0; i < boomConfigButtons.Count; i++)
            {
                boomConfigButtons[i].IsSelected(i == _index);
            }

            ActiveCraneData.SwitchBoomMode(m_BoomMode.GetCurrentOption());
            ActiveCraneData.SwitchBoomConfig(_index);
        }
    }
}
