/*
 * Lists every crane held by the crane manager as a button labelled with its make and model, and
 * marks the crane active in menus as selected. Init builds the buttons once. On a button
 * selection, the panel updates each button's selected flag, makes the chosen crane active for
 * operation, sets the active-crane dropdown found in the scene, and raises activeCraneSet with the
 * index.
 */
using GalraTix;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Battlehub.RTEditor
{
    public class CraneSelectionPanel : PanelManager
    {
        [SerializeField] private Transform craneLayoutGroup;
        /// <summary>
        /// Static event raised with the chosen crane's list index after the manager and the
        /// dropdown have been updated.
        /// </summary>
        public static event Action<int> activeCraneSet;

        public override void InitInspectors()
        {
            base.InitInspectors();
        }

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

            CreateCraneButtons();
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
        }

        private List<CraneSelectionButton> craneSelectionButtons = new List<CraneSelectionButton>();

        private void CreateCraneButtons()
        {
            Utilities.DestroyObjectsInList(craneSelectionButtons);
            for (int i = 0; i < IXTELIXSingleton<LVCranesManager>.Instance.craneDatas.Count; i++)
            {
                GameObject selectionButtonInstance = Instantiate(Resources.Load("CraneSelectionButton") as GameObject, craneLayoutGroup);
                CraneSelectionButton button = selectionButtonInstance.GetComponent<CraneSelectionButton>();
                LVCraneData item = IXTELIXSingleton<LVCranesManager>.Instance.craneDatas[i];

                // Each button's index is its position in craneDatas, and the same index is later
                // passed to the manager, the dropdown and the event; the initial selection is
                // found by reference equality with ActiveCraneInMenusData.
                button.Init(gameObject, i, item.CraneDescription.make + " " + item.CraneDescription.model, item == IXTELIXSingleton<LVCranesManager>.Instance.ActiveCraneInMenusData);
                craneSelectionButtons.Add(button);
            }
            
            Utilities.ApplyColors();
        }

        private void OnCraneButtonSelected(int _index)
        {
            for (int i = 0; i < craneSelectionButtons.Count; i++)
            {
                craneSelectionButtons[i].IsSelected(i == _index);
            }

            IXTELIXSingleton<LVCranesManager>.Instance.SetActiveCabForOperation(_index);
            // FindObjectOfType searches the scene on every selection, so an LVActiveCraneDropdown
            // must exist there or this line throws.
            FindObjectOfType<LVActiveCraneDropdown>().activeCranesDropdown.value = _index;
            activeCraneSet?.Invoke(_index);
        }
    }
}
