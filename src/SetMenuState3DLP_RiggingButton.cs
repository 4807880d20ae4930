/// <summary>
/// Loads its assigned panel only when HasLoad is true and HasRigging false, otherwise ALSetupPg4;
/// with no panel it logs an error.
/// </summary>
public class SetMenuState3DLP_RiggingButton : SetMenuState3DLP
{
    public override void LoadMenu()
    {

        if(menuPanel == null)
        {
            UnityEngine.Debug.LogError("No MenuPanel assigned.");
            return;
        }

        if (HasLoad() && !HasRigging())
        {
            menuPanel.LoadMenu();
        }
        else
        {
            GlobalSettings.MenuData.ALSetupPg4.LoadMenu();

        }
    }
}
