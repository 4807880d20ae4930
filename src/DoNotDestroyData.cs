/*
 * Keeps one object alive across scene loads that holds login state, the active sub-app and the
 * developer-tools flag, and also watches for idle input and guards the account session.
 * GetNewSessionID makes a random ID and posts it, and the post's callback, StartNewSession, starts
 * MonitorSession. MonitorSession fetches the server's ID every five seconds and hands it to
 * CheckID, and a mismatch forces a logout through IXTELIXSceneManager.QuitToLauncher. Separately,
 * FixedUpdate sends the user back to the launcher scene once the idle limit passes with no input
 * held.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// This will handle data that needs to continue to last from scene to scene.
/// </summary>
public class DoNotDestroyData : IXTELIXSingleton<DoNotDestroyData>
{
    SubApps activeSubApp;

    int IdleTimeSetting = 1200;//20min
    /// <summary>
    /// Time.time of the last held input or idle reset; IdleCheck measures elapsed time from this
    /// value.
    /// </summary>
    float LastIdleTime;
    Coroutine monitorCo;
    /// <summary>
    /// Loop flag for MonitorSession; it is set when the coroutine starts and cleared by
    /// StopMonitorCo.
    /// </summary>
    bool bSessionActive;

    /// <summary>
    /// Set true by CheckID when the server reports a different session ID; nothing in this class
    /// sets it back to false.
    /// </summary>
    public bool bForceLogout = false;

    Coroutine monitorGalraTixCo;         
    bool bGalraTixSessionActive;
    public string username = "";
    public string password = "";

    public string tookOverAccount = "";

    public AccountInfoDTOModel Account { get; set; }

    public UserSettingsParameter UserSettings { get; set; }


    public string sessionID = "";


    int currScreenWidth;
    int currScreenHeight;

    float AspectRatio { get { return 16 / 9f; } }

    bool isResizing = false;
    bool updatingSize = false;

    public int mCurrentTerrainIndex;
    public int skyboxID;

    public bool developerTools;

    public static event Action<SubApps> SubAppSet;

    public bool GalraTixSessionActive
    {
        get { return bGalraTixSessionActive; }
    }
    
    /// <summary>
    /// The field is assigned before SubAppSet fires, so handlers that read ActiveSubApp see the new
    /// value.
    /// </summary>
    public SubApps ActiveSubApp
    {
        get
        {
            return activeSubApp;
        }
        set
        {
            activeSubApp = value;
            SubAppSet?.Invoke(value);
        }
    }

    public static event Action<bool> developerToolSet;
    public bool DeveloperTools
    {
        get { return developerTools; }
        // Unlike ActiveSubApp, developerToolSet fires before the field changes, so a handler that
        // reads DeveloperTools during the event still sees the old value and must use the argument
        // instead.
        set 
        {
            developerToolSet?.Invoke(value);
            developerTools = value;
        }
    }

    /// <summary>
    /// If Instance resolves to a different object, this copy destroys itself, so only one
    /// persistent instance survives scene loads.
    /// </summary>
    private void Awake()
    {
        doNotDestroy = true;

        DontDestroyOnLoad(gameObject);
        if (DoNotDestroyData.Instance.gameObject != gameObject)
        {
            Utilities.DestroyObject(gameObject);
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        LastIdleTime = Time.time;      
        currScreenWidth = Screen.width;
        currScreenHeight = Screen.height;
    }       

    void Update()
    {
        if (Utilities.ToggleDeveloperTools())
        {
            DeveloperTools = !DeveloperTools;
        }        
    }

    void FixedUpdate()
    {
        // Input.anyKey stays true while any key or mouse button is held, so held input keeps
        // pushing the idle start forward.
        if (Input.anyKey)
        {
            LastIdleTime = Time.time;
        }

        if (IdleCheck())
        {
            // Resetting the time first stops IdleCheck from firing again on the next fixed step
            // while the launcher scene loads.
            LastIdleTime = Time.time;
               
            SceneManager.LoadScene("_ProductLauncherNova", LoadSceneMode.Single);
        }
    }

    public bool IdleCheck()
    {
        // Example: with LastIdleTime at 100 and a limit of 1200, this becomes true once Time.time
        // passes 1300.
        return Time.time-LastIdleTime> IdleTimeSetting;
    }

    /// <summary>
    /// Builds 20 characters, each picked by a cryptographic 32-bit random value taken modulo the
    /// 61-character alphabet, which has no zero, so each index runs from 0 to 60.
    /// </summary>
    public void GetNewSessionID()
    {
        string chars = "abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ123456789";
        string newSessionID = "";

        using (RandomNumberGenerator rng = RandomNumberGenerator.Create())
        {
            byte[] buffer = new byte[4];
            for (int i = 0; i < 20; i++)
            {
                rng.GetBytes(buffer);
                char c = chars[(int)(BitConverter.ToUInt32(buffer, 0) % (uint)chars.Length)];
                newSessionID += c;
            }
        }

        sessionID = newSessionID;

        SendSessionIDToServer();
    }

    public void SendSessionIDToServer()
    {
        string myURI = URILibrary.PostSessionID();
        
        // Posts with an empty body and passes StartNewSession as the callback, so session
        // monitoring is started from that callback rather than here.
        IXTELIXSingleton<CommLineOut>.Instance.SendFileData(myURI, "", StartNewSession);
    }

    public void StartNewSession()
    {
        // Stop the coroutine before we start a new one.
        if (monitorCo != null)
        {
            StopCoroutine(monitorCo);
            monitorCo = null;
        }

        monitorCo = StartCoroutine(MonitorSession());        
    }

    /// <summary>
    /// Waits five seconds before the first poll, then requests the server's ID every five seconds
    /// while bSessionActive stays true; each reply is handled by CheckID.
    /// </summary>
    IEnumerator MonitorSession()
    {
        bSessionActive = true;

        yield return new WaitForSeconds(5);

        while (bSessionActive)
        {
            string myURI = URILibrary.GetSessionID();
            IXTELIXSingleton<CommLineOut>.Instance.ReceiveDataFromServer(myURI, (serverSessionID) => { CheckID(serverSessionID); });

            yield return new WaitForSeconds(5);
        }
    }

    void CheckID(string serverSessionID)
    {
        // Stripping quotes lets a quoted reply compare equal to the bare local ID, and an empty
        // reply is ignored rather than treated as a mismatch.
        serverSessionID = serverSessionID.Replace("\"", "");
        if (!string.IsNullOrEmpty(serverSessionID) && sessionID != serverSessionID) // If the sessionIDs don't match, that means someone else logged into that account.
        {
            bForceLogout = true;
            StopMonitorCo();
            IXTELIXSceneManager.Instance.QuitToLauncher();
        }
    }

    public void StopMonitorCo()
    {
        bSessionActive = false;

        if (monitorCo != null)
        {
            StopCoroutine(monitorCo);
            monitorCo = null;
        }
    }

    // New session after changing lift plans
    public void StartNewGalraTixSession()
    {
        string myURI = URILibrary.SendGalraTixSession(true);
        IXTELIXSingleton<CommLineOut>.Instance.SendFileData(myURI, "");
    }

    private void OnDestroy()
    {
        // Monitoring is stopped here only while appIsQuitting is set, which IXTELIXSceneManager
        // also sets around its own scene loads.
        if (Utilities.appIsQuitting)
        {
            StopMonitorCo();
        }
    }

    void PrintDate()
    {
        // Account must already be assigned before this runs.
        Debug.Log(Account.objectLicenseExpiration);
    }

    public void SetActiveSubApp(SubApps mySubApp)
    {
        ActiveSubApp = mySubApp;
    }
}
