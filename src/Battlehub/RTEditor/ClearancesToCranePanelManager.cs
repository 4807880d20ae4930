/*
 * Shows or hides crane-to-crane clearances from a settings panel and reports each change to the
 * server. Init finds the ClearanceToCraneChecker in the scene. CreateProperties then seeds
 * ShowCraneClearances from the saved settings before binding the BoolEditor to it, and
 * SetupInputFieldListeners hooks that editor's toggle. The property setter keeps three UI
 * containers' visibility equal to the flag and forwards the flag to the checker. The arrow and
 * per-crane toggle buttons never touch the checker; they send same-named messages to the scene
 * object "ClearanceToCraneManager".
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Battlehub.RTEditor
{
    public class ClearancesToCranePanelManager : PanelManager
    {
        /// <summary>
        /// Assigned in Init and again on demand in the setter, so a set that happens before Init
        /// still has a checker to forward to.
        /// </summary>
        ClearanceToCraneChecker clearanceChecker;

        [SerializeField]
        GameObject TitleHeader = null;

        [Header("Clearances")]
        [SerializeField]
        BoolEditor m_ShowCraneClearances = null;

        bool showCraneClearances = false;
        /// <summary>
        /// Every set, from CreateProperties or the bound editor, re-applies the containers' active
        /// state and calls ToggleClearances, even when the value is unchanged.
        /// </summary>
        public bool ShowCraneClearances
        {
            get { return showCraneClearances; }

            set
            {
                showCraneClearances = value;
                if(clearanceChecker == null)
                {
                    clearanceChecker = FindObjectOfType<ClearanceToCraneChecker>();
                }
                scrollButtonsContainer.SetActive(showCraneClearances);
                craneLabelContainer.SetActive(showCraneClearances);
                toggleClearanceButtonsContainer.SetActive(showCraneClearances);

                clearanceChecker.ToggleClearances(ShowCraneClearances);
            }
        }

        public GameObject scrollButtonsContainer;
        public GameObject craneLabelContainer;
        public GameObject toggleClearanceButtonsContainer;

        public TextMeshProUGUI activeCraneLabel;

        public override void CreateProperties()
        {
            // Runs the setter before the editor is bound, so the containers and checker follow the
            // stored setting at startup and the editor shows that value.
            ShowCraneClearances = SettingsManager.Instance.CurrentSettings.CheckCraneToCraneClearances;
            base.CreateProperties();

            BHPropertyUtil.CreateProperty(m_ShowCraneClearances, this, Battlehub.Utils.Strong.PropertyInfo((ClearancesToCranePanelManager x) => x.ShowCraneClearances), m_localization, "ID_RTEditor_EditClearanceToCraneData_ShowCraneClearances", "Show Clearances:");
        }

        public override void Init()
        {
            base.Init();

            // Looked up before CreateProperties, whose assignment to ShowCraneClearances forwards
            // to this checker.
            clearanceChecker = FindObjectOfType<ClearanceToCraneChecker>();

            CreateProperties();
            // Listeners attach to the editor's transform, so they come after the property is
            // bound.
            SetupInputFieldListeners();
        }

        public void OnLeftArrowButtonClick()
        {
            // The object is found by name on each click. SendMessage calls any method of that name
            // on its components, passing the object itself, and does nothing if none exists.
            GameObject thisObject = GameObject.Find("ClearanceToCraneManager");
            thisObject.SendMessage("OnLeftArrowButtonClick", thisObject, SendMessageOptions.DontRequireReceiver);
        }
        public void OnRightArrowButtonClick()
        {
            GameObject thisObject = GameObject.Find("ClearanceToCraneManager");
            thisObject.SendMessage("OnRightArrowButtonClick", thisObject, SendMessageOptions.DontRequireReceiver);
        }

        public void ToggleClearancesOffActiveCrane()
        {
            GameObject thisObject = GameObject.Find("ClearanceToCraneManager");
            thisObject.SendMessage("ToggleClearancesOffActiveCrane", thisObject, SendMessageOptions.DontRequireReceiver);
        }
        public void ToggleClearancesOnActiveCrane()
        {
            GameObject thisObject = GameObject.Find("ClearanceToCraneManager");
            thisObject.SendMessage("ToggleClearancesOnActiveCrane", thisObject, SendMessageOptions.DontRequireReceiver);
        }

        public override void SetupInputFieldListeners()
        {
            base.SetupInputFieldListeners();

            // Each toggle change calls SetClearancesActive, which reports the value the setter has
            // just stored.
            BHPropertyUtil.OnEndEditListenerToToggle(m_ShowCraneClearances.transform, SetClearancesActive);

        }

        public void SetClearancesActive()
        {
            // bool.ToString yields "True" or "False", sent under the same key as the settings
            // field read in CreateProperties.
            WebCallsUtil.SettingsEdited("CheckCraneToCraneClearances", ShowCraneClearances.ToString());
        }
    }
}
