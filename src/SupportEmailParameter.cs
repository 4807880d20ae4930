/*
 * Support email payload. It holds the sender's name and address, a description, error and success
 * message texts, a unityCommands flag, device and graphics details, and recent commands.
 */
using System.Collections.Generic;
using static BackendUIModel;

public class SupportEmailParameter : AbstractParameter
{
    public string userName;
    public string email;
    public string description;
    public string errorMessage;
    public string successMessage;
    public bool unityCommands = false;
    //device data
    public string deviceModel;
    public string graphicDeviceModel;
    public int graphicsMemorySize;
    public string graphicsDriverVersion;
    public string operatingSystem;
    public int systemMemory;
    /// <summary>
    /// Starts as an empty list, so commands can be appended without a null check.
    /// </summary>
    public List<string> recentCommands = new List<string>();

}
