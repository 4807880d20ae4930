/*
 * Measuring-tool panel that relies on the base PanelManager for its properties and listeners. Init
 * runs base setup, then CreateProperties and SetupInputFieldListeners, which only defer to the
 * base. The custom-dimension button forwards to the scene's DrawCustomDimension component.
 */
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Battlehub.RTEditor
{
    public class DimensionsPanelManager : PanelManager
    {
        [SerializeField]
        GameObject TitleHeader = null;

        [Header("Measuring Tool")]
        public Transform dimensionsContainer;

        public override void CreateProperties()
        {         
            base.CreateProperties();
        }

        public override void Init()
        {
            base.Init();

            CreateProperties();
            SetupInputFieldListeners();
        }

        public void UpdateEditorValues()
        {
            _ = SettingsManager.Instance.CurrentSettings;
        }

        private void OnEndEditListenerToIF(Transform trans, UnityAction<string> action)
        {
            // Expects the editor's second child to hold, as its first child, the TMP_InputField
            // whose end-edit event gets the action.
            trans.GetChild(1).GetChild(0).GetComponent<TMP_InputField>().onEndEdit.AddListener(action);
        }

        private void OnEndEditListenerToToggle(Transform trans, UnityAction<bool> action)
        {
            // Uses the same child path as above, but for a Toggle's value-changed event.
            trans.GetChild(1).GetChild(0).GetComponent<Toggle>().onValueChanged.AddListener(action);
        }

        public override void SetupInputFieldListeners()
        {
            base.SetupInputFieldListeners();

        }

        public void OnCustomDimensionClick()
        {
            // The component is searched for on every click.
            FindObjectOfType<DrawCustomDimension>().OnCustomDimensionClick();
        }
    }
}
