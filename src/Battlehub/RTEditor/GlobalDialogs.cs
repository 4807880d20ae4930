using System;
using Battlehub.RTCommon;
using Battlehub.UIControls.Dialogs;
using UnityEngine;
using UnityEngine.UI;

namespace Battlehub.RTEditor
{
    /// <summary>
    /// The editor's shared dialogs: a warning that asks to go on, and the save / open / load file
    /// dialog. They are made by the window manager.
    /// </summary>
    public static class GlobalDialogs
    {
        private const string DO_NOT_SHOW_KEY = "DoNotShowDialog_";

        /// <summary>
        /// The answer that changes nothing: the dialog just closes.
        /// </summary>
        public static void Cancel()
        {
        }

        /// <summary>
        /// Asks aMessage under aTitle; aOk runs on Yes and aCancel on No. Once the user chose not
        /// to see the dialog named aDialogName again, aOk runs at once.
        /// </summary>
        public static void CustomWarningDialog(string aTitle, string aMessage, Action aOk, Action aCancel, string aDialogName)
        {
            if (!string.IsNullOrEmpty(aDialogName) && PlayerPrefsUtil.GetBool(DO_NOT_SHOW_KEY + aDialogName, false))
            {
                aOk?.Invoke();
                return;
            }
            IWindowManager t_WindowManager = IOC.Resolve<IWindowManager>();
            t_WindowManager.Confirmation(aTitle, aMessage,
                (sender, args) => { aOk?.Invoke(); },
                (sender, args) => { aCancel?.Invoke(); },
                "Yes", "No");
        }

        /// <summary>
        /// The file dialog titled aTitle (its object is named "Dialog " and the title): its
        /// content comes from the "SaveLoadDialog" resource, whose "Delete" button runs aDelete.
        /// </summary>
        public static void SaveLoadDialog(Action aOk, Action aCancel, Action aDelete, string aTitle, string aOkText)
        {
            IWindowManager t_WindowManager = IOC.Resolve<IWindowManager>();
            GameObject t_Prefab = Resources.Load("SaveLoadDialog") as GameObject;
            Transform t_Content = t_Prefab != null ? UnityEngine.Object.Instantiate(t_Prefab).transform : new GameObject("SaveLoadDialog").transform;

            Dialog t_Dialog = t_WindowManager.Dialog(aTitle, t_Content,
                (sender, args) => { aOk?.Invoke(); },
                (sender, args) => { aCancel?.Invoke(); },
                aOkText, "Cancel");
            if (t_Dialog != null)
            {
                t_Dialog.gameObject.name = "Dialog " + aTitle;
            }

            Transform t_Delete = t_Content.Find("Delete");
            Button t_DeleteButton = t_Delete != null ? t_Delete.GetComponent<Button>() : null;
            if (t_DeleteButton != null && aDelete != null)
            {
                t_DeleteButton.onClick.AddListener(() => aDelete());
            }
        }
    }
}
