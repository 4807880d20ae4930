/*
 * Checks a remote JSON endpoint for the latest Windows standalone version and shows it against the
 * running version. If the two differ, a dialog offers an update. Confirming downloads the
 * installer into the data folder, starts it silently and quits the application. Start must run
 * first, because it sets the URLs and the current version that the coroutines read.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using Nova;
using LitJson;
using System;
using System.IO;

public class UpdateChecker : MonoBehaviour
{
    private string currentVersion = "";
    private string latestVersion = "";
    private string updateUrl;
    private string installerUrl;
    /// <summary>
    /// Polled by the download dialog's close condition, and set only after the installer file has
    /// downloaded successfully.
    /// </summary>
    private bool installerDownloaded = false;

    [SerializeField]
    private TextBlock version;

    void Start()
    {
        updateUrl =  URILibrary.LatestVersion();
        installerUrl = URILibrary.StandaloneInstaller();
        currentVersion = AppVersions.GetActiveVersion();
        version.Text = "Version: " + AppVersions.GetActiveVersion();
        StartCoroutine(CheckForUpdate());
    }

    IEnumerator CheckForUpdate()
    {
        UnityWebRequest www = UnityWebRequest.Get(updateUrl);

        yield return www.SendWebRequest();

        if (www.result != UnityWebRequest.Result.Success)
        {
            Debug.Log(www.error);
        }
        else
        {
            Debug.Log("Update checked");
            AppVersionParameter result = JsonMapper.ToObject<AppVersionParameter>(www.downloadHandler.text);

            latestVersion = result.standaloneWinVersion;
            
            // This is plain string inequality, so any different version string prompts an update,
            // including an older one.
            if (result.standaloneWinVersion != currentVersion)
            {
                DialogPopUp.CreateNew("Please click confirm to start update", "Version " + latestVersion + " Available!")
                    .AddButton(() =>
                    {
                        StartCoroutine(DownloadAndUpdate());
                    }, "Confirm", true).AddButton(null, "Cancel", true).HideDoNotShow();

            }
        }
    }

    IEnumerator DownloadAndUpdate()
    {
        yield return null;
        Debug.Log("Download Requested");
        DialogPopUp.CreateNew("Please wait while we download the installer", "Downloading " + latestVersion).HideDoNotShow()
           .CloseWhen(() => {return installerDownloaded; });
        UnityWebRequest www = UnityWebRequest.Get(installerUrl);
        string path = Path.Combine(Application.dataPath, "IXTELIX Product Suite.exe");

        // Writes the response body straight to the file at path instead of keeping it in memory.
        www.downloadHandler = new DownloadHandlerFile(path);

        yield return www.SendWebRequest();

        // On failure the error is only logged, and the flag stays false, so the wait dialog is not
        // closed by its condition.
        if (www.result != UnityWebRequest.Result.Success)
        {
            Debug.Log(www.error);
        }
        else
        {
            installerDownloaded = true;
            Debug.Log("run installer");
            RunInstaller(path);
        }
    }

    private void RunInstaller(string path)
    {
        // Starts the downloaded exe directly rather than through the shell and passes /SILENT. The
        // application then quits at once without waiting for the installer to finish.
        System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo()
        {
            FileName = path,
            Arguments = "/SILENT",
            UseShellExecute = false,
        });
        Application.Quit();
    }
}
