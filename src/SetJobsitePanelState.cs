/*
 * Makes a Unity UI button switch the jobsite edit panel to normal or sketchpad mode, as chosen by
 * the serialized jobsiteMenuMode.
 */
using TalraRix.Utilities;
using Battlehub.RTEditor;
using UnityEngine;
using UnityEngine.UI;
using static Battlehub.RTEditor._3DLPEditJobsitePanelManager;

public class SetJobsitePanelState : MonoBehaviour
{
    [SerializeField] JobsiteMenuMode jobsiteMenuMode;

    Button button;

    private void Awake()
    {
        button = GetComponent<Button>();
        button.onClick.AddListener(OnButtonPress);
    }

    private void OnButtonPress()
    {
        // The update is handed to FunctionDelayer with a condition that is true while no
        // _3DLPEditJobsitePanelManager is found in the scene.
        FunctionDelayer.Instance.DelayFunctionUntil(UpdateJobsiteMenuState, () =>
        {
            return FindObjectOfType<_3DLPEditJobsitePanelManager>() == null;
        });
    }

    private void UpdateJobsiteMenuState()
    {
        var pm = FindObjectOfType<_3DLPEditJobsitePanelManager>();

        switch (jobsiteMenuMode)
        {
            // Any other mode value leaves the panel unchanged.
            case JobsiteMenuMode.NORMAL:
                pm.SetNormalMode();
                break;
            case JobsiteMenuMode.SKETCHPAD:
                pm.SetSketchPadMode();
                break;
        }
    }
}
