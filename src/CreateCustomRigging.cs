/*
 * Starts the creation of one custom rigging component and reports when it is done. StartAction,
 * which ToggleAction also calls, loads the custom-rigging menu data. It then posts a parameter to
 * the server with one flag set, chosen by the serialized riggingComponent. ActionComplete fires on
 * the next CustomRiggingCommand.SettingsChanged event, which is only subscribed while the
 * component is enabled. CancelAction does nothing.
 */
using System;
using UnityEngine;

public class CreateCustomRigging : MonoBehaviour, IHaveActionButton, ICompleteAction
{
    private Action CreationComplete;

    public Action ActionComplete { get => CreationComplete; set => CreationComplete = value; }

    [SerializeField]
    private CreateCustomRigging.RiggingComponent riggingComponent;

    void OnEnable()
    {
        // The subscription is paired with the removal in OnDisable, so a disabled instance never
        // reports completion.
        CustomRiggingCommand.SettingsChanged += RiggingAdded;
    }

    void OnDisable()
    {
        CustomRiggingCommand.SettingsChanged -= RiggingAdded;
    }

    void CreateComponent()
    {
        var parameter = GetParameter(riggingComponent);
        CommLineOut.Instance.PostMenuToServer(URILibrary.CustomRigging(), parameter, null);
    }

    private CustomRiggingParameter GetParameter(RiggingComponent riggingComponent)
    {
        var p = new CustomRiggingParameter();
        // Only the flag matching the chosen component is set, and the others keep their default
        // values.
        switch (riggingComponent)
        {
            case RiggingComponent.Sling:
                p.addSling = true;
                break;
            case RiggingComponent.SpreaderBar:
                p.addSpreader = true;
                break;
            case RiggingComponent.SnatchBlock:
                p.addSnatchBlock = true;
                break;

        }
        return p;
    }

    public void ToggleAction()
    {
        StartAction();
    }

    public void StartAction()
    {
        GlobalSettings.MenuData.CustomRigging.LoadMenu();
        CreateComponent();
    }

    public void CancelAction()
    {   
    }

    private void RiggingAdded(CustomRiggingParameter parameter)
    {
        // The parameter is not inspected, so any SettingsChanged raised while this instance is
        // enabled completes the action.
        CreationComplete?.Invoke();
    }

    public enum RiggingComponent
    {
        Sling,
        SpreaderBar,
        SnatchBlock
    }
}
