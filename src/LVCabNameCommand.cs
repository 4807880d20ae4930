/*
 * Raises LVCabNameReceived with crane ID and cab name during construction, so merely creating the
 * command notifies subscribers.
 */
using System;

public class LVCabNameCommand : AbstractCommand
{    
    public static event Action<int, string> LVCabNameReceived;

    public LVCabNameCommand(AbstractParameter aParam) : base(aParam)
    {
        LVCabNameParameter param = aParam as LVCabNameParameter;
        LVCabNameReceived?.Invoke(param.CraneID, param.CabName);
    }
}
