/*
 * Measuring-tool panel that relies on PanelManager for its setup and passes the custom-dimension
 * button on to a DrawCustomDimension found in the scene. Init runs the base setup, then
 * CreateProperties and SetupInputFieldListeners, which here only call their base versions.
 */
using Sirenix.OdinInspector;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using BH = Battlehub.RTCommon;
using Outline = Plugins.Outline;

namespace Battlehub.RTEditor
{
    public class MeasuringToolPanelManager : PanelManager
    {
        [SerializeField] private GameObject TitleHeader;


        [HeaderAttribute("Measuring Tool")]
        public Button customDimensionButton;       
        public Transform measuringToolDimensionsContainer;


        private DrawCustomDimension drawCustomDimension;
        /// <summary>
        /// Finds the first DrawCustomDimension in the scene on first use and caches it; while none
        /// exists, each access searches again and returns null.
        /// </summary>
        private DrawCustomDimension DrawCustomDimension
        {
            get
            {
                if (drawCustomDimension == null)
                {
                    drawCustomDimension = FindObjectOfType<DrawCustomDimension>();
                }
                return drawCustomDimension;
            }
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
        }

        public void UpdateEditorValues()
        {
            var settings = SettingsManager.Instance.CurrentSettings;
            
        }

        public override void SetupInputFieldListeners()
        {
            base.SetupInputFieldListeners();
            
        }

        public void OnCustomDimensionClick()
        {
            DrawCustomDimension.OnCustomDimensionClick();
        }

    }
}
