/*
 * Polls the server for search progress. SearchStart fetches the first status through CommLineOut,
 * and each response is parsed into panelParameter and passed to UpdateProgress. When the search is
 * done, UpdateProgress closes the loading panel, switches to View mode and loads the
 * search-results menu. Otherwise it starts CheckProgress, which shows progress, waits one second
 * and posts the parameter back. Each response therefore drives the next poll, until the server
 * reports done or cancelled. StopSearch posts a cancel flag and closes at once.
 */
using System.Collections;
using System.Collections.Generic;
using TalraRix.Core;
using static TalraRix.Core.AssetLoadingManager;

using TalraRix.Core.SketchpadMenu;
using TalraRix.Core.SceneDataManagement;
using TalraRix.Scripts;
using LitJson;
using UnityEngine;
using UnityEngine.UI;
using static TalraRix.Core.SketchpadMenu.SaveFileHandler;
using static TalraRix.Core.UserIDHandler;
using Debug = UnityEngine.Debug;
using TalraRix.Core.CommandPattern;

public class SearchProgressManager : MonoBehaviour
{
    private SearchResultsProgressParameter panelParameter;
    /// <summary>
    /// One cached one-second wait, reused by every poll.
    /// </summary>
    private WaitForSeconds refreshInterval = new WaitForSeconds(1.0f);

    private LoadingPanel loadingPanel;


    [SerializeField]
    private Button stopSearchButton;


    /// <summary>
    /// Finds the loading panel once and wires the stop button.
    /// </summary>
    public void Init()
    {
        if (loadingPanel == null)
        {
            loadingPanel = FindObjectOfType<LoadingPanel>();
        }
        stopSearchButton.onClick.AddListener(() => { StopSearch(); });
    }

    private void OnEnable()
    {
        SearchResultsProgressCommand.SettingsChanged += UpdateProgress;
    }

    private void OnDisable()
    {
        SearchResultsProgressCommand.SettingsChanged -= UpdateProgress;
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
        // Replaces the stored parameter with the server's latest status, which is also what the
        // next post sends back.
        panelParameter = JsonMapper.ToObject<SearchResultsProgressParameter>(aParams);
        UpdateProgress(panelParameter);
    }

    public void UpdateProgress(SearchResultsProgressParameter _abstractParameter)
    {
        // Decisions use panelParameter, the last parsed response. StopAllCoroutines ends any
        // pending CheckProgress.
        if (panelParameter.status.searchIsDone)
        {
            loadingPanel.CloseLoadingPlanel(false);
            if (GlobalSettings.currentUserMode != EUserModes.View)
                WebCallsUtil.SetMenuState(EUserModes.View);
            SettingsManager.Instance.hasSearchResults = true;
            GlobalSettings.MenuData.SearchResults.LoadMenu();
            StopAllCoroutines();
            return;
        }
        // A cancelled status starts no further poll, so the loop ends here.
        if (panelParameter.status.cancelSearch)
        {
            return;
        }
        else
        {
            StartCoroutine(CheckProgress(panelParameter));
        }
    }

    public void SearchStart()
    {
        Init();
        // A fresh parameter exists before the first response arrives, so StopSearch has an object
        // to flag.
        panelParameter = new SearchResultsProgressParameter();
        IXTELIXSingleton<CommLineOut>.Instance.ReceiveDataFromServer(GetURI(), ReceiveProgressData);
    }

    IEnumerator CheckProgress(SearchResultsProgressParameter parameter)
    {
        // Example: progress 3, maxProgress 10 and resultCount 2 show "Searching 3 of 10" and "2
        // charts found" on the next line; a maxProgress of 0 shows plain "Searching".
        if (parameter.status.maxProgress > 0)
            loadingPanel.UpdateText(string.Format("Searching {0} of {1} \n{2} charts found", parameter.status.progress, parameter.status.maxProgress, parameter.status.resultCount));
        else
            loadingPanel.UpdateText("Searching");
        yield return refreshInterval;
        SendServerUpdates();
    }

    public virtual void SendServerUpdates()
    {
        IXTELIXSingleton<CommLineOut>.Instance.PostDataToServer(GetURI(), GetUpdatedParameter(), ReceiveProgressData);
    }
    public void StopSearch()
    {
        // The flag goes into the posted body. The reply is parsed again and ends the loop in
        // UpdateProgress.
        panelParameter.status.cancelSearch = true;
        SettingsManager.Instance.hasSearchResults = true;
        SendServerUpdates();
        this.StopAllCoroutines();

        if (GlobalSettings.currentUserMode != EUserModes.View)
            WebCallsUtil.SetMenuState(EUserModes.View);
        GlobalSettings.MenuData.SearchResults.LoadMenu();
        // false keeps the panel's GameObject active and only hides it.
        loadingPanel.CloseLoadingPlanel(false);
    }
}
