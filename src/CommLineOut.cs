/*
 * Wraps UnityWebRequest in coroutines for GET, POST and DELETE calls, and feeds many replies
 * straight into the scene's command line through CommandLineIn.ExecuteCommands. Menu and data
 * posts go through ProcessWebRequest, which leaves its reply in shared state, so they queue on a
 * busy flag and each reads the reply before the next one runs. The secure and upload paths add a
 * Basic Authorization header built from the stored username and password. The CreateParam helpers
 * build JSON fragments by plain string concatenation, without escaping quotes in names or values.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

public class CommLineOut : IXTELIXSingleton<CommLineOut>
{
    /// <summary>
    /// Reply text of the last ProcessWebRequest, shared by every post that uses it; posts take
    /// turns through webRequestBusy so each reads its own reply.
    /// </summary>
    private string webRequestContent;

    /// <summary>
    /// True while one post is inside ProcessWebRequest; other posts wait a frame at a time until it
    /// clears. Coroutines only interleave at yields, so the check and the set that follows it
    /// cannot be split.
    /// </summary>
    private bool webRequestBusy;

    /// <summary>
    /// Raised after a menu post gets a usable reply and the menu has been updated, before that
    /// post's own callback runs.
    /// </summary>
    public static event Action PostToServerComplete;

    public void ReceiveDataFromServer(string uri, Action<string> action)
    {
        StartCoroutine(ReceiveDataFromServerCo(uri, action));
    }

    IEnumerator ReceiveDataFromServerCo(string uri, Action<string> action)
    {
        var webRequest = UnityWebRequest.Get(uri);
        // A redirect limit of zero means redirects are not followed, here and in the other
        // requests that set it.
        webRequest.redirectLimit = 0;


        yield return webRequest.SendWebRequest();

        if (webRequest.result is UnityWebRequest.Result.ConnectionError or UnityWebRequest.Result.ProtocolError)
        {
            Debug.Log("Server Data not loading");
        }
        else
        {
            string dataReceived = webRequest.downloadHandler.text;
            // Only a non-empty body other than a bare CRLF reaches the action; on an error or a
            // blank reply it is never called, so callers get no failure signal.
            if (!string.IsNullOrEmpty(dataReceived) && !(dataReceived == "\r\n"))
            {
                action?.Invoke(dataReceived);
            }
            else
            {
                Debug.Log("Server Data loading null");
            }
        }
    }

    public void ReceiveDataFromServer(string uri, string commandName, Action callback = null)
    {
        StartCoroutine(ReceiveDataFromServerCo(uri, commandName, callback));
    }

    IEnumerator ReceiveDataFromServerCo(string uri, string commandName, Action callback = null)
    {
        var webRequest = UnityWebRequest.Get(uri);
        webRequest.redirectLimit = 0;

        yield return webRequest.SendWebRequest();

        if (webRequest.result is UnityWebRequest.Result.ConnectionError or UnityWebRequest.Result.ProtocolError)
        {
            Debug.Log("Send Data to Server not working");
        }
        else
        {
            string dataReceived = webRequest.downloadHandler.text;
            if (!string.IsNullOrEmpty(dataReceived) && !(dataReceived == "\r\n"))
            {
                // The reply becomes a command line prefixed by the command name, e.g. commandName
                // Load and body 42 give "Load: 42 " with a trailing space.
                string webReply = commandName + ": " + dataReceived + " ";
                IXTELIXSingleton<IXTELIXSceneManager>.Instance.CommandLineIn.ExecuteCommands(webReply);
            }

            // The callback runs one frame after the commands, and on any non-error reply, even a
            // blank one.
            yield return null;
            callback?.Invoke();
        }
    }

    #region Menu Post To Server

    //Send
    public void PostMenuToServer(string uri, AbstractParameter abstractParameter, Action callback = null)
    {
        // A null parameter sends an empty body; otherwise LitJson serializes the object to JSON.
        string cmdData = abstractParameter == null ? "" : JsonMapper.ToJson(abstractParameter);

        Debug.Log("PostMenuToServer: " + uri + "\nData:" + cmdData);
        StartCoroutine(PostMenuToServerCo(uri, cmdData, callback));
    }

    IEnumerator PostMenuToServerCo(string uri, string cmdData, Action callback = null)
    {
        while (webRequestBusy) yield return null;
        webRequestBusy = true;
        yield return ProcessWebRequest(uri, cmdData);
        webRequestBusy = false;

        // This check lets an empty string through, unlike the GET paths. On an error
        // ProcessWebRequest still stores the response body, so that text is what gets executed if
        // it passes.
        if (webRequestContent != null && webRequestContent != "\r\n")
        {
            UpdateActiveMenu();
            PostToServerComplete?.Invoke();

            yield return null;
            callback?.Invoke();
        }
    }

    #endregion

    #region REST API: CrppObjects Post Data to Server

    public void PostDataToServer(string uri, AbstractParameter abstractParameter, Action<string> action = null)
    {
        string cmdData = abstractParameter == null ? "" : JsonMapper.ToJson(abstractParameter);

        Debug.Log("PostDataToServer: " + uri + "\nData:" + cmdData);
        StartCoroutine(PostDataToServerCo(uri, cmdData, action));
    }

    IEnumerator PostDataToServerCo(string uri, string cmdData, Action<string> action)
    {
        while (webRequestBusy) yield return null;
        webRequestBusy = true;
        yield return ProcessWebRequest(uri, cmdData);
        // The reply is copied before the flag is released because the yield below lets a queued
        // post overwrite webRequestContent before the action runs.
        string reply = webRequestContent;
        webRequestBusy = false;

        if (reply != null && reply != "\r\n")
        {
            yield return null;
            action?.Invoke(reply);
        }
    }

    public void PostDataToServerSecure(string uri, AbstractParameter abstractParameter, Action<string> action = null)
    {
        string cmdData = abstractParameter == null ? "" : JsonMapper.ToJson(abstractParameter);
        Debug.Log("PostDataToServerSecure: " + uri + "\nData:" + cmdData);
        StartCoroutine(PostDataToServerSecureCo(uri, cmdData, action));
    }

    IEnumerator PostDataToServerSecureCo(string uri, string cmdData, Action<string> action)
    {
        // Credentials are read from DoNotDestroyData on each call, so a login change applies to
        // the next request. This path uses neither webRequestBusy nor webRequestContent, so it can
        // run alongside other posts.
        string username = IXTELIXSingleton<DoNotDestroyData>.Instance.username;
        string password = IXTELIXSingleton<DoNotDestroyData>.Instance.password;
        string auth = Authenticate(username, password);

        var webRequest = new UnityWebRequest(uri, "POST");
        byte[] jsonBytes = System.Text.Encoding.UTF8.GetBytes(cmdData);
        webRequest.uploadHandler = new UploadHandlerRaw(jsonBytes);
        webRequest.downloadHandler = new DownloadHandlerBuffer();

        // Set the content type
        webRequest.SetRequestHeader("Content-Type", "application/json");
        webRequest.SetRequestHeader("Authorization", auth);
        webRequest.redirectLimit = 0;


        yield return webRequest.SendWebRequest();

        if (webRequest.result is UnityWebRequest.Result.ConnectionError or UnityWebRequest.Result.ProtocolError)
        {
            Debug.LogError("Error while sending request: " + webRequest.error);
            // Callers must handle null: it is passed on a connection or protocol error, and again
            // below for a blank reply.
            action?.Invoke(null);
            yield break;
        }

        string responseText = webRequest.downloadHandler.text;
        if (!string.IsNullOrEmpty(responseText) && responseText != "\r\n")
        {
            action?.Invoke(responseText);
            yield break;
        }

        action?.Invoke(null);
    }

    #endregion

    void UpdateActiveMenu()
    {
        // The shared reply is run as commands first, then the active panel manager, if any, is
        // asked to refresh.
        IXTELIXSingleton<IXTELIXSceneManager>.Instance.CommandLineIn.ExecuteCommands(webRequestContent);

        if (GlobalSettings.ActivePanelManager != null)
        {
            GlobalSettings.ActivePanelManager.RequestServerUpdate();
        }
    }

    #region Variable Path Post (simple)

    /// <summary>
    /// Actions waiting for the next successful external call; each is run once and then dropped.
    /// </summary>
    readonly List<Action> externalCallbacks = new List<Action>();

    public void PostExternalCall(string cmdData)
    {
        StartCoroutine(PostExternalCallCo(cmdData));
    }

    IEnumerator PostExternalCallCo(string cmdData)
    {
        // The target URL is fetched from URILibrary on each call; when it is empty nothing is sent
        // and queued callbacks stay pending.
        string activeUrl = URILibrary.UpdateLiftPlanURI();

        if (!string.IsNullOrEmpty(activeUrl))
        {
            var webRequest = new UnityWebRequest(activeUrl, "POST");
            byte[] jsonBytes = System.Text.Encoding.UTF8.GetBytes(cmdData);
            webRequest.uploadHandler = new UploadHandlerRaw(jsonBytes);
            webRequest.downloadHandler = new DownloadHandlerBuffer();

            // Set the content type
            webRequest.SetRequestHeader("Content-Type", "application/json");

            yield return webRequest.SendWebRequest();

            webRequest.uploadHandler.Dispose();

            string dataReceived = webRequest.downloadHandler.text;

            if (webRequest.result is UnityWebRequest.Result.ConnectionError or UnityWebRequest.Result.ProtocolError)
            {
                Debug.Log(webRequest.error + "____uri:" + activeUrl + "______cmdData:" + cmdData);
            }
            else
            {
                if (!string.IsNullOrEmpty(dataReceived) && dataReceived != "\r\n")
                {
                    Debug.Log("Web Reply: " + dataReceived);
                    IXTELIXSingleton<IXTELIXSceneManager>.Instance.CommandLineIn.ExecuteCommands(dataReceived);
                    // Callbacks only run after a non-empty reply has been executed; after an error
                    // or a blank reply they wait for a later call.
                    ExecuteExternallCallbacks();
                }
            }
        }
    }

    void ExecuteExternallCallbacks()
    {
        // Count is read on each pass, so a callback registered during the loop also runs now; null
        // entries are skipped, and Clear then drops every entry.
        for (int i = 0; i < externalCallbacks.Count; i++)
            externalCallbacks[i]?.Invoke();

        externalCallbacks.Clear();
    }

    public void AddExternallCallback(Action callback)
    {
        externalCallbacks.Add(callback);
    }

    #endregion

    IEnumerator ProcessWebRequest(string uri, string cmdData)
    {
        // With an empty uri nothing is sent and webRequestContent keeps its earlier value; in
        // every case one extra frame is yielded at the end.
        if (!string.IsNullOrEmpty(uri))
        {
            var webRequest = new UnityWebRequest(uri, "POST");
            byte[] jsonBytes = System.Text.Encoding.UTF8.GetBytes(cmdData);
            webRequest.uploadHandler = new UploadHandlerRaw(jsonBytes);
            webRequest.downloadHandler = new DownloadHandlerBuffer();

            // Set the content type
            webRequest.SetRequestHeader("Content-Type", "application/json");

            yield return webRequest.SendWebRequest();

            webRequest.uploadHandler.Dispose();
            if (webRequest.result is UnityWebRequest.Result.ConnectionError or UnityWebRequest.Result.ProtocolError)
            {
                // The body is stored on errors too, so callers see whatever text came back with
                // the failed request.
                webRequestContent = webRequest.downloadHandler.text;
                Debug.LogError(webRequest.error);
            }
            else
            {
                webRequestContent = webRequest.downloadHandler.text;
            }
        }


        yield return null;
    }


    #region Create Param

    public string CreateStringObjectParamNoBrackets(string paramName, object paramValue)
    {
        // The value is always quoted and formatted with its own ToString, e.g. ("id", 7) gives
        // "id":"7".
        return "\"" + paramName + "\":\"" + paramValue + "\"";
    }

    public string CreateObjectParamNoBracketsNonString(string paramName, string paramValue)
    {
        return "\"" + paramName + "\":" + paramValue;
    }

    public string CreateBoolObjectParamNoBrackets(string paramName, object paramValue)
    {
        // Lowercasing the value text turns a boxed bool into the JSON literal, e.g. True becomes
        // true.
        return "\"" + paramName + "\":" + paramValue.ToString().ToLower();
    }

    public string CreateParam(string paramName, string paramValue)
    {
        // Wraps a single string pair in braces: ("id", "7") gives {"id":"7"}.
        return "{\"" + paramName + "\":\"" + paramValue + "\"}";
    }

    public string CreateParamNoBrackets(string paramName, string paramValue)
    {
        return "\"" + paramName + "\":\"" + paramValue + "\"";
    }

    public string CreateParamNoBrackets(string paramName, object paramValue)
    {
        // The value is unquoted, so its ToString must already be valid JSON; a float passed as
        // object is formatted with the current culture, unlike the float overload.
        return "\"" + paramName + "\":" + paramValue + "";
    }

    public string CreateParamNoBrackets(string paramName, int paramValue)
    {
        return "\"" + paramName + "\":" + paramValue + "";
    }

    /// <summary>
    /// The bool form gives the JSON literal true or false; the float form is written with the
    /// invariant culture.
    /// </summary>
    public string CreateParamNoBrackets(string paramName, float paramValue)
    {
        return "\"" + paramName + "\":" + paramValue.ToString(System.Globalization.CultureInfo.InvariantCulture) + "";
    }

    public string CreateParamNoBrackets(string paramName, bool paramValue)
    {
        return "\"" + paramName + "\":" + paramValue.ToString().ToLower() + "";
    }

    public string CreateParamNoBracketsNonString(string paramName, string paramValue)
    {
        // Inserts paramValue as raw JSON text, so a nested object or array string can be embedded,
        // e.g. ("p", "[1,2]") gives "p":[1,2].
        return "\"" + paramName + "\":" + paramValue + "";
    }

    /// <summary>
    /// Produces the same text as CreateParam.
    /// </summary>
    public string CreateMultiParam(string paramName, string paramValue)
    {
        return "{\"" + paramName + "\":\"" + paramValue + "\"}";
    }

    #endregion


    #region Secure Rest Api
    /// <summary>
    /// DELETE FILE DATA
    /// </summary>
    /// <param name="uri"></param>

    public void DeleteFileData(string uri)
    {
        StartCoroutine(Delete(uri));
    }

    IEnumerator Delete(string uri)
    {
        string username = IXTELIXSingleton<DoNotDestroyData>.Instance.username;
        string password = IXTELIXSingleton<DoNotDestroyData>.Instance.password;
        // The Authorization value is built before the uri is checked, and the request is only made
        // for a non-empty uri; its result is only logged.
        string auth = Authenticate(username, password);
        if (!string.IsNullOrEmpty(uri))
        {
            var webRequest = UnityWebRequest.Delete(uri);
            webRequest.SetRequestHeader("AUTHORIZATION", auth);
            webRequest.redirectLimit = 0;

            yield return webRequest.SendWebRequest();

            if (webRequest.result is UnityWebRequest.Result.ConnectionError or UnityWebRequest.Result.ProtocolError)
            {
                Debug.Log(webRequest.error);
            }
            else
            {
                Debug.Log("Web Delete Completed!");
            }
        }
    }

    //Authenticate with Basic 64 credentials passed to headers
    string Authenticate(string username, string password)
    {
        string authInfo = username + ":" + password;
        // Text is encoded as ISO-8859-1 before Base64. Example: user u and password p give u:p,
        // which encodes to dTpw, so the header is Basic dTpw.
        authInfo = Convert.ToBase64String(System.Text.Encoding.GetEncoding("ISO-8859-1").GetBytes(authInfo));
        authInfo = "Basic " + authInfo;
        return authInfo;
    }

    public void LoadDataFromServerSecure(string uri, Action<string> callback, string requestHeaderKey = "",
        string requestValue = "")
    {
        StartCoroutine(LoadDataFromServerCoSecure(uri, callback, requestHeaderKey, requestValue));
    }

    IEnumerator LoadDataFromServerCoSecure(string uri, Action<string> callback, string requestHeaderKey = "",
        string requestValue = "")
    {
        string username = IXTELIXSingleton<DoNotDestroyData>.Instance.username;
        string password = IXTELIXSingleton<DoNotDestroyData>.Instance.password;
        string auth = Authenticate(username, password);
        var webRequest = UnityWebRequest.Get(uri);
        webRequest.SetRequestHeader("AUTHORIZATION", auth);

        // The optional extra header is sent only when a key is given.
        if (!string.IsNullOrEmpty(requestHeaderKey))
        {
            webRequest.SetRequestHeader(requestHeaderKey, requestValue);
        }

        webRequest.redirectLimit = 0;

        yield return webRequest.SendWebRequest();

        if (webRequest.result is UnityWebRequest.Result.ConnectionError or UnityWebRequest.Result.ProtocolError)
        {
            // Errors reach the callback as the literal text ConnectionError rather than null, so
            // callers must compare against it; callback is invoked without a null check, so it is
            // required.
            callback("ConnectionError");
            yield break;
        }

        string dataReceived = webRequest.downloadHandler.text;
        if (!string.IsNullOrEmpty(dataReceived) && dataReceived != "\r\n")
        {
            callback(dataReceived);
            yield break;
        }

        // A blank body still reaches the callback when the status is 200; a blank body with any
        // other status gets no callback at all.
        if (webRequest.responseCode == 200)
        {
            Debug.Log("Getting '200 OK' response. - this is not a bad thing.");
            callback(dataReceived);
            yield break;
        }
    }

    #endregion

    #region Basic Api

    public void SendFileData(string uri, string cmdData, Action sendDataComplete = null)
    {
        StartCoroutine(Upload(uri, cmdData, sendDataComplete));
    }

    IEnumerator Upload(string uri, string cmdData, Action sendDataComplete = null)
    {
        string username = IXTELIXSingleton<DoNotDestroyData>.Instance.username;
        string password = IXTELIXSingleton<DoNotDestroyData>.Instance.password;
        string auth = Authenticate(username, password);
        if (!string.IsNullOrEmpty(uri))
        {
            // PostWwwForm sends cmdData as a form-encoded body, not as JSON like the other posts.
            var webRequest = UnityWebRequest.PostWwwForm(uri, cmdData);
            webRequest.SetRequestHeader("AUTHORIZATION", auth);
            webRequest.redirectLimit = 0;

            yield return webRequest.SendWebRequest();

            if (webRequest.result is UnityWebRequest.Result.ConnectionError or UnityWebRequest.Result.ProtocolError)
            {
                Debug.Log(webRequest.error + "____uri:" + uri + "______cmdData:" + cmdData);
            }
            else
            {
                string dataReceived = webRequest.downloadHandler.text;
                Debug.Log("Web Post Completed!");
                // Completion is signalled only on success; errors are logged and the callback is
                // skipped.
                sendDataComplete?.Invoke();
            }
        }
    }

    #endregion
}
