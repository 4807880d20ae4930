/*
 * Makes the attached button select a given runtime tool in the editor resolved from the IOC
 * container in Awake. On enable it subscribes the click and, if that tool is already current,
 * slides out the button's indicator; on disable it clears all click listeners.
 */
using NovaEditors;
using NovaSamples.UIControls;
using UnityEngine;
using Battlehub.RTCommon;
using Button = NovaSamples.UIControls.Button;

public class SelectTransformerTool : MonoBehaviour
{
    protected Button actionButton;
    [SerializeField] private RuntimeTool transformTool;

    private IRTE m_editor;
    public IRTE Editor => m_editor;
    

    private void Awake()
    {
        m_editor = IOC.Resolve<IRTE>();
        if (m_editor == null)
        {
            Debug.LogError("RTE is null");
            return;
        }
    }
    
    void OnEnable()
    {
        actionButton = GetComponent<Button>();
        actionButton.Clicked += PerformAction;
        if (Editor.Tools.Current == transformTool)
        {
            if (gameObject.TryGetComponent<ButtonIndicator>(out var buttonIndicator))
                buttonIndicator.SlideOut();
        }
    }
    
    private void OnDisable()
    {
        actionButton.RemoveAllClickListeners();
    }

    protected void PerformAction()
    {
        Editor.Tools.Current = transformTool;
    }
}
