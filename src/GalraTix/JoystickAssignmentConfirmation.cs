/*
 * Confirmation panel shown once loading completes: Awake hides it through its CanvasGroup while
 * leaving the GameObject active so it can still hear the loading event, and Open reveals it and
 * broadcasts isOpen true. OK closes it, and reassign loads the joystick configuration menu first;
 * both paths broadcast false and deactivate the object, which runs OnDisable and drops the loading
 * subscription.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using TalraRix.Utilities;
using static GlobalSettings;

namespace GalraTix
{
    public class JoystickAssignmentConfirmation : MonoBehaviour
    {
        public static event Action<bool> isOpen;

        [SerializeField] Button reassignButton = null;
        [SerializeField] Button okButton = null;
        [SerializeField] GameObject joystickConfigMenu = null;
        void Awake()
        {
        
            var canvasGroup = GetComponent<CanvasGroup>();
            canvasGroup.alpha = 0;
            canvasGroup.interactable = false;
            canvasGroup.blocksRaycasts = false;
        }

        void OnEnable() {
            LV_LoadingScreen.loadingComplete += Open;
            reassignButton.onClick.AddListener(() => OpenJoystickConfig());
            okButton.onClick.AddListener(()=>Close());
        }
        /// <summary>
        /// Listeners are added on every enable, so removing them all here keeps a click from firing
        /// a handler more than once.
        /// </summary>
        void OnDisable()
        {
            LV_LoadingScreen.loadingComplete -= Open;
            reassignButton.onClick.RemoveAllListeners();
            okButton.onClick.RemoveAllListeners();
        }


        void Open()
        {
        
            var canvasGroup = GetComponent<CanvasGroup>();
            canvasGroup.alpha = 1;
            canvasGroup.interactable = true;
            canvasGroup.blocksRaycasts = true;
            isOpen?.Invoke(true);
            
        }

        void Close()
        {
            isOpen?.Invoke(false);
            gameObject.SetActive(false);
        }

        void OpenJoystickConfig()
        {
            MenuData.JoystickConfig.LoadMenu();
            Close();
        }
    }
}
