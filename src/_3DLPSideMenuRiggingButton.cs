/*
 * Requests the advanced lift setup page 3 data from the server and parses the reply. An empty
 * errorMessage loads ALSetupPg3, and any error text loads ALSetupPg4.
 */
using UnityEngine;

public class _3DLPSideMenuRiggingButton : MonoBehaviour
{
    public void OpenRiggingMenu()
    {
        SendServerUpdates();
    }

    public void SendServerUpdates()
    {
        IXTELIXSingleton<CommLineOut>.Instance.ReceiveDataFromServer(URILibrary.AdvancedLiftSetupPg3(), ReceiveRiggingData);
    }

    public void ReceiveRiggingData(string aParams)
    {
        AdvancedLiftSetupPg3Parameter param = LitJson.JsonMapper.ToObject<AdvancedLiftSetupPg3Parameter>(aParams);
        if (string.IsNullOrEmpty(param.errorMessage))
            GlobalSettings.MenuData.ALSetupPg3.LoadMenu();
        else
            GlobalSettings.MenuData.ALSetupPg4.LoadMenu();
    }
}
