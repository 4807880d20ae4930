/*
 * Shows or hides world clearances from a settings panel and reports each change to the server.
 * Init locates the ClearanceChecker. CreateProperties seeds ShowClearances from the saved settings
 * and binds the BoolEditor to it. SetupInputFieldListeners makes each toggle change send the new
 * value. The setter drives three UI containers and the checker together. The arrow and per-crane
 * toggle buttons relay same-named messages to the scene object "ClearanceManager".
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Battlehub.RTEditor
{
    public class ClearancesToWorldPanelManager : PanelManager
    {
        /// <summary>
        /// Found in Init, and found again in the setter if still unset, so an early set can still
        /// reach a checker.
        /// </summary>
        ClearanceChecker clearanceChecker;

        [SerializeField]
        GameObject TitleHeader = null;

        [Header("Clearances")]
        [SerializeField]
        BoolEditor m_ShowClearances = null;

        bool showClearances = false;
        /// <summary>
        /// Each assignment shows or hides all three containers together and passes the flag to
        /// ToggleClearances, repeated or not.
        /// </summary>
        public bool ShowClearances
        {
            get { return showClearances; }

            set
            {
                showClearances = value;
                if (clearanceChecker == null)
                {
                    clearanceChecker = FindObjectOfType<ClearanceChecker>();
                }
                scrollButtonsContainer.SetActive(showClearances);
                craneLabelContainer.SetActive(showClearances);
                toggleClearanceButtonsContainer.SetActive(showClearances);
                clearanceChecker.ToggleClearances(ShowClearances);
            }
        }

        public GameObject scrollButtonsContainer;
        public GameObject craneLabelContainer;
        public GameObject toggleClearanceButtonsContainer;

        public TextMeshProUGUI activeCraneLabel;

        public override void CreateProperties()
        {
            // Assigning through the setter before binding makes the UI and checker match the
            // stored CheckClearances value from the start.
            ShowClearances = SettingsManager.Instance.CurrentSettings.CheckClearances;

            base.CreateProperties();

            BHPropertyUtil.CreateProperty(m_ShowClearances, this, Battlehub.Utils.Strong.PropertyInfo((ClearancesToWorldPanelManager x) => x.ShowClearances), m_localization, "ID_RTEditor_EditClearanceToWorldData_ShowWorldClearances", "Show Clearances:");            
        }

        public override void Init()
        {
            base.Init();

            // Must precede CreateProperties, because its property assignment forwards to this
            // checker.
            clearanceChecker = FindObjectOfType<ClearanceChecker>();

            CreateProperties();
            SetupInputFieldListeners();
        }

        public void OnLeftArrowButtonClick()
        {
            // Name lookup happens per click. With DontRequireReceiver, a missing receiver method
            // is silently ignored; the found object is passed as the argument.
            GameObject thisObject = GameObject.Find("ClearanceManager");
            thisObject.SendMessage("OnLeftArrowButtonClick", thisObject, SendMessageOptions.DontRequireReceiver);
        }
        public void OnRightArrowButtonClick()
        {
            GameObject thisObject = GameObject.Find("ClearanceManager");
            thisObject.SendMessage("OnRightArrowButtonClick", thisObject, SendMessageOptions.DontRequireReceiver);
        }

        public void ToggleClearancesOffActiveCrane()
        {
            GameObject thisObject = GameObject.Find("ClearanceManager");
            thisObject.SendMessage("ToggleClearancesOffActiveCrane", thisObject, SendMessageOptions.DontRequireReceiver);

        }
        public void ToggleClearancesOnActiveCrane()
        {
            GameObject thisObject = GameObject.Find("ClearanceManager");
            thisObject.SendMessage("ToggleClearancesOnActiveCrane", thisObject, SendMessageOptions.DontRequireReceiver);

        }

        public override void SetupInputFieldListeners()
        {
            base.SetupInputFieldListeners();
            // Toggle changes trigger SetClearancesActive, after the bound property has taken the
            // new value.
            BHPropertyUtil.OnEndEditListenerToToggle(m_ShowClearances.transform, SetClearancesActive);
            
        }

        public void SetClearancesActive()
        {
            // Sends "True" or "False" under the key that CreateProperties reads from the current
            // settings.
            WebCallsUtil.SettingsEdited("CheckClearances", ShowClearances.ToString());
        }
    }
}
