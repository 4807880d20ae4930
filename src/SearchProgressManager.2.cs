/*
 * Drives a server-side search through a ProgressDialog that carries this component. SearchStart
 * creates the dialog and calls Init, which fetches an initial status. Each status reply goes
 * through ReceiveProgressData, which parses the JSON and passes it to UpdateProgress. On a reply
 * that is not finished, CheckProgress shows the count and percentage, waits one second and posts
 * panelParameter back, and the next reply re-enters the same loop. The loop ends on searchIsDone,
 * on cancelSearch, or through StopSearch.
 */
using System.Collections;
using UnityEngine;

public class SearchProgressManager : MonoBehaviour
{

    SearchResultsProgressParameter panelParameter = null;
    ProgressDialog searchDialog;
    /// <summary>
    /// A single WaitForSeconds is cached and reused for every poll.
    /// </summary>
    WaitForSeconds refreshInterval = new WaitForSeconds(1);

    public static void SearchStart()
    {
        ProgressDialog myProgressDialog = ProgressDialog.CreateNew("Searching", "Search Progress");
        // The ProgressDialog prefab must carry a SearchProgressManager, or this lookup yields null
        // and Init throws.
        SearchProgressManager progressManager = myProgressDialog.GetComponent<SearchProgressManager>();

        progressManager.Init();
    }

    public void Init()
    {
        panelParameter = new SearchResultsProgressParameter();
        searchDialog = GetComponent<ProgressDialog>();
        // The dialog's button becomes the stop button for the search.
        searchDialog.SetButtonAction(StopSearch);
        searchDialog.StartSpin();

        IXTELIXSingleton<CommLineOut>.Instance.ReceiveDataFromServer(GetURI(), this.ReceiveProgressData);
    }

    public string GetCommandName()
    {
        return "SearchStatusCommand";
    }

    public AbstractParameter GetUpdatedParameter()
    {
        return panelParameter;
    }

    public string GetURI()
    {
        return URILibrary.GenerateSearchResults();
    }

    public void ReceiveProgressData(string aParams)
    {
        // Replaces panelParameter with the server's reply, so the next post sends that reply's
        // state back.
        panelParameter = LitJson.JsonMapper.ToObject<SearchResultsProgressParameter>(aParams);
        UpdateProgress(panelParameter);
    }

    public void UpdateProgress(SearchResultsProgressParameter _abstractParameter)
    {
        // A finished search switches to View mode if needed, opens the results menu, halts any
        // pending poll and closes the dialog.
        if(panelParameter.status.searchIsDone)
        {
            if (GlobalSettings.currentUserMode != EUserModes.View)
            {
                WebCallsUtil.SetMenuState(EUserModes.View);
            }

            SettingsManager.Instance.hasSearchResults = true;
            GlobalSettings.MenuData.SearchResults.LoadMenu();

            StopAllCoroutines();
            searchDialog.Close();

            return;
        }

        // A cancelled status ends the polling loop without closing anything, since StopSearch
        // already handled that.
        if (panelParameter.status.cancelSearch)
        {
            return;
        }
            
        StartCoroutine(CheckProgress(panelParameter));
    }

    IEnumerator CheckProgress(SearchResultsProgressParameter parameter)
    {
        if (parameter.status.maxProgress > 0)
        {
            searchDialog.SetMessage("Searching " + parameter.status.progress + " of " + parameter.status.maxProgress
                + " \n" + parameter.status.resultCount + " charts found");

            // Progress as a fraction; 30 of 120 gives 0.25.
            float fPercent = (float)parameter.status.progress / (float)parameter.status.maxProgress;
            searchDialog.SetProgress(fPercent);
        }
        else
        {
            searchDialog.SetMessage("Searching");
        }

        yield return refreshInterval;
        SendServerUpdates();
    }

    public virtual void SendServerUpdates()
    {
        IXTELIXSingleton<CommLineOut>.Instance.PostDataToServer(GetURI(), GetUpdatedParameter(), (this.ReceiveProgressData));
    }

    public void StopSearch()
    {
        // The cancel flag is set before posting, so the update sent to the server carries the
        // cancellation.
        panelParameter.status.cancelSearch = true;

        SettingsManager.Instance.hasSearchResults = true;
        SendServerUpdates();
        // Stops any CheckProgress wait so that no further poll follows the cancel post.
        StopAllCoroutines();

        if (GlobalSettings.currentUserMode != EUserModes.View)
        {
            WebCallsUtil.SetMenuState(EUserModes.View);
        }

        GlobalSettings.MenuData.SearchResults.LoadMenu();
        searchDialog.Close();
    }
}
