/*
 * Turns incoming requests into command objects and hands them to
 * Commander.Instance.ExecuteCommand. String entry points parse JSON with LitJson's JsonMapper or
 * ParametersHelper into the matching parameter type, and typed overloads skip parsing. Batch entry
 * points collect a whole script of commands in one LoadFileCommand. That script comes from a URL,
 * a raw string, data.json in persistent storage, or the body of an upload response. Some batch
 * paths wait on AssetLoader.Instance.IsLoading before finishing. JsonUtil is initialized in Start,
 * before any Unity message to a later frame reaches this component.
 */
using System;
using System.Collections;
using UnityEngine;
using LitJson;
using System.IO;
using UnityEngine.Networking;

/// <summary>
/// Single entry component, reached as CommLineIn.Instance through its singleton base. Each public
/// method builds one command and runs it, except for the batch loaders and TakeSnapshot.
/// </summary>
public class CommLineIn : IXTELIXSingleton<CommLineIn>
{

    private readonly Coroutine getRequestCo;

    /// <summary>
    /// Calls Initialize only while JsonUtil reports it isn't initialized, so it doesn't run twice
    /// when other code has already done it.
    /// </summary>
    private void Start()
    {
        if (!JsonUtil.Initialized)
        {
            JsonUtil.Initialize();
        }
    }

    /// <summary>
    /// Stops the coroutine held in getRequestCo, if one is held, when the component is destroyed.
    /// </summary>
    private void OnDestroy()
    {
        if (getRequestCo != null)
        {
            StopCoroutine(getRequestCo);
        }
    }

    /// <summary>
    /// Every string entry point follows this pattern: parse, wrap, execute. JsonMapper throws if
    /// the string isn't valid JSON, so in that case no command is built or run.
    /// </summary>
    public void Add3DObject(string aParams)
    {
        Add3DObjectParameter settings = JsonMapper.ToObject<Add3DObjectParameter>(aParams);
        Add3DObjectCommand cmd = new Add3DObjectCommand(settings);

        Commander.Instance.ExecuteCommand(cmd);
    }
    public void AddTexture(string aParams)
    {
        AddTextureParameter settings = JsonMapper.ToObject<AddTextureParameter>(aParams);
        AddTextureCommand cmd = new AddTextureCommand(settings);

        Commander.Instance.ExecuteCommand(cmd);
    }
    /// <summary>
    /// Typed entry points take a parameter object the caller has already built, so no JSON is
    /// parsed here.
    /// </summary>
    public void AddRiggingLoad(AddRiggingLoadParameter settings)
    {
        AddRiggingLoadCommand com = new AddRiggingLoadCommand(settings);
        Commander.Instance.ExecuteCommand(com);
    }
    public void AddHook(AddHookParameter settings)
    {
        AddHookCommand com = new AddHookCommand(settings);
        Commander.Instance.ExecuteCommand(com);
    }
    public void AddSpreaderbar(AddSpreaderbarParameter settings)
    {
        AddSpreaderbarCommand com = new AddSpreaderbarCommand(settings);
        Commander.Instance.ExecuteCommand(com);
    }
    public void AddSnatchblock(AddSnatchblockParameter settings)
    {
        AddSnatchblockCommand com = new AddSnatchblockCommand(settings);
        Commander.Instance.ExecuteCommand(com);
    }
    public void AddSling(AddSlingParameter settings)
    {
        AddSlingCommand com = new AddSlingCommand(settings);
        Commander.Instance.ExecuteCommand(com);
    }
    public void AddCustomRiggingHardware(AddCustomRiggingHardwareParameter settings)
    {
        AddCustomRiggingHardwareCommand com = new AddCustomRiggingHardwareCommand(settings);
        Commander.Instance.ExecuteCommand(com);
    }
    /// <summary>
    /// String form of the overload above. It parses the same parameter type and runs the same
    /// command type.
    /// </summary>
    public void AddCustomRiggingHardware(string aParams)
    {
        AddCustomRiggingHardwareParameter parameters = JsonMapper.ToObject<AddCustomRiggingHardwareParameter>(aParams);
        AddCustomRiggingHardwareCommand com = new AddCustomRiggingHardwareCommand(parameters);
        Commander.Instance.ExecuteCommand(com);
    }
    /// <summary>
    /// Each menu and panel method wraps the given parameter object in its command unchanged and
    /// executes it through Commander.
    /// </summary>
    public void CreateSettingsMenuCommand(SettingsMenuParameter settings)
    {
        SettingsMenuCommand com = new SettingsMenuCommand(settings);
        Commander.Instance.ExecuteCommand(com);
    }
    public void CreateLiftSimulationMenuCommand(LiftSimulationMenuParameter settings)
    {
        LiftSimulationMenuCommand com = new LiftSimulationMenuCommand(settings);
        Commander.Instance.ExecuteCommand(com);
    }

    public void CreateTiltUpLiftMenuCommand(TiltUpLiftMenuParameter settings)
    {
        TiltUpLiftMenuCommand com = new TiltUpLiftMenuCommand(settings);
        Commander.Instance.ExecuteCommand(com);
    }

    public void CreateDimensionsMenuCommand(DimensionsMenuParameter settings)
    {
        DimensionsMenuCommand com = new DimensionsMenuCommand(settings);

        Commander.Instance.ExecuteCommand(com);
    }
    public void CreateObstructionDimensionCommand(ObstructionDimensionParameter settings)
    {
        ObstructionDimensionCommand com = new ObstructionDimensionCommand(settings);
        Commander.Instance.ExecuteCommand(com);
    }

    public void CreateSearchSetupPg1PanelMenuCommand(SearchSetupPg1PanelParameter settings)
    {
        SearchSetupPg1PanelCommand com = new SearchSetupPg1PanelCommand(settings);

        Commander.Instance.ExecuteCommand(com);
    }

    public void CreateSearchSetupPg2PanelMenuCommand(SearchSetupPg2PanelParameter settings)
    {
        SearchSetupPg2PanelCommand com = new SearchSetupPg2PanelCommand(settings);

        Commander.Instance.ExecuteCommand(com);
    }
    public void CreateSearchSetupPg3PanelMenuCommand(SearchSetupPg3PanelParameter settings)
    {
        SearchSetupPg3PanelCommand com = new SearchSetupPg3PanelCommand(settings);

        Commander.Instance.ExecuteCommand(com);
    }
    public void CreateSearchResultMenuCommand(SearchResultParameter settings)
    {
        SearchResultCommand com = new SearchResultCommand(settings);

        Commander.Instance.ExecuteCommand(com);
    }
    public void CreateCraneConfigurationMenuCommand(CraneConfigurationMenuParameter settings)
    {
        CraneConfigurationMenuCommand com = new CraneConfigurationMenuCommand(settings);

        Commander.Instance.ExecuteCommand(com);
    }

    public void CreateLoadMenuCommand(LoadMenuParameter settings)
    {
        LoadMenuCommand com = new LoadMenuCommand(settings);

        Commander.Instance.ExecuteCommand(com);
    }
    public void CreateQuickCraneSetupMenuCommand(QuickCraneSetupParameter setting)
    {
        QuickCraneSetupCommand com = new QuickCraneSetupCommand(setting);

        Commander.Instance.ExecuteCommand(com);
    }

    /// <summary>
    /// Both the parsed Settings and the original JSON string go to the command, so it gets the raw
    /// text as well as the typed object.
    /// </summary>
    public void EditSettings(string aParams)
    {
        Settings settings = JsonMapper.ToObject<Settings>(aParams);
        EditSettingsCommand cmd = new EditSettingsCommand(settings, aParams);

        Commander.Instance.ExecuteCommand(cmd);
    }
    public void EditAppSettings(string aParams)
    {
        AppSettingsParameter settings = JsonMapper.ToObject<AppSettingsParameter>(aParams);
        EditAppSettingsCommand cmd = new EditAppSettingsCommand(settings);

        Commander.Instance.ExecuteCommand(cmd);
    }

    public void UISettings(string aParams)
    {
        UIParameters parameters = JsonMapper.ToObject<UIParameters>(aParams);
        UICommands uiCommands = new UICommands(parameters, aParams);
        
        Commander.Instance.ExecuteCommand(uiCommands);   
    }

    public void InitRiggingUI(string aParams)
    {
        RiggingUIParameters parameters = JsonMapper.ToObject<RiggingUIParameters>(aParams);
        RiggingUICommands uiCommands = new RiggingUICommands(parameters, aParams);
        
        Commander.Instance.ExecuteCommand(uiCommands);   
    }

    /// <summary>
    /// Does exactly what EditSettings does: the same parameter type, the same command type and the
    /// same arguments.
    /// </summary>
    public void EditCrane(string aParams)
    {
        Settings settings = JsonMapper.ToObject<Settings>(aParams);
        EditSettingsCommand cmd = new EditSettingsCommand(settings, aParams);
        Commander.Instance.ExecuteCommand(cmd);
    }

    /// <summary>
    /// Object parameters are parsed by ParametersHelper.ParseObjectParams rather than JsonMapper.
    /// It returns the BaseObjectSettingsParameter that AddObject, EditObject, ClearSubObjects and
    /// RemoveObject all use.
    /// </summary>
    public void AddObject(string aParams)
    {
        BaseObjectSettingsParameter parameters = ParametersHelper.ParseObjectParams(aParams);
        AddObjectCommand cmd = new AddObjectCommand(parameters);
        Commander.Instance.ExecuteCommand(cmd);
    }
    
    /// <summary>
    /// Overload for callers that already hold a BaseObjectSettingsParameter. It runs the same
    /// AddObjectCommand as the string form.
    /// </summary>
    public void AddObject(BaseObjectSettingsParameter parameters)
    {
        AddObjectCommand cmd = new AddObjectCommand(parameters);
        Commander.Instance.ExecuteCommand(cmd);
    }

    public void SelectObjectToScale(string aParams)
    {
        SelectImageParameter parameters = JsonMapper.ToObject <SelectImageParameter>(aParams);
        SelectImageToScaleCommand cmd = new SelectImageToScaleCommand(parameters);
        Commander.Instance.ExecuteCommand(cmd);
    }

    /// <summary>
    /// Like EditSettings, passes the raw JSON along with the parsed parameters to the command.
    /// </summary>
    public void EditObject(string aParams)
    {
        BaseObjectSettingsParameter parameters = ParametersHelper.ParseObjectParams(aParams);
        EditObjectCommand cmd = new EditObjectCommand(parameters, aParams);
        Commander.Instance.ExecuteCommand(cmd);
    }

    public void ClearSubObjects(string aParams)
    {
        BaseObjectSettingsParameter parameters = ParametersHelper.ParseObjectParams(aParams);
        ClearObjectCommand cmd = new ClearObjectCommand(parameters);
        Commander.Instance.ExecuteCommand(cmd);
    }
    public void CompleteComplexObject(string aParams)
    {
        CompleteComplexObjectParameter parameters = JsonMapper.ToObject<CompleteComplexObjectParameter>(aParams);
        CompleteComplexObjectCommand cmd = new CompleteComplexObjectCommand(parameters);
        Commander.Instance.ExecuteCommand(cmd);
    }

    public void CollisionDetection(string aParams)
    {
        CollisionParameter parameters = JsonMapper.ToObject<CollisionParameter>(aParams);
        CollisionDetectionCommand cmd = new CollisionDetectionCommand(parameters);
        Commander.Instance.ExecuteCommand(cmd);
    }

    public void SetViewMode(string aParams)
    {
        UserModeParameter parameters = JsonMapper.ToObject<UserModeParameter>(aParams);
        ChangeUserModeCommand cmd = new ChangeUserModeCommand(parameters);
        Commander.Instance.ExecuteCommand(cmd);
    }

    public void SetCabViewpoint(string aParams)
    {
        CabViewParameter parameters = JsonMapper.ToObject<CabViewParameter>(aParams);
        CabViewCommand cmd = new CabViewCommand(parameters);

        Commander.Instance.ExecuteCommand(cmd);
    }



    public void RemoveObject(string aParams)
    {
        BaseObjectSettingsParameter parameters = ParametersHelper.ParseObjectParams(aParams);
        RemoveObjectCommand cmd = new RemoveObjectCommand(parameters);
        Commander.Instance.ExecuteCommand(cmd);
    }

    /// <summary>
    /// Parses a RemoveCraneParameter but runs the same RemoveObjectCommand type that RemoveObject
    /// uses, through a different constructor argument.
    /// </summary>
    public void RemoveCrane(string aParams)
    {
        RemoveCraneParameter parameters = JsonMapper.ToObject<RemoveCraneParameter>(aParams);
        RemoveObjectCommand cmd = new RemoveObjectCommand(parameters);
        Commander.Instance.ExecuteCommand(cmd);
    }

    /// <summary>
    /// The command type here is named AddCraneLevel, the same as this method. Only the parameter's
    /// type tells the two apart.
    /// </summary>
    public void AddCraneLevel(string aParams)
    {
        CraneLevelParameters parameters = JsonMapper.ToObject<CraneLevelParameters>(aParams);
        AddCraneLevel cmd = new AddCraneLevel(parameters);
        Commander.Instance.ExecuteCommand(cmd);
    }

    public void EditCraneLevel(string aParams)
    {
        CraneLevelParameters parameters = JsonMapper.ToObject<CraneLevelParameters>(aParams);
        EditCraneLevelCommand cmd = new EditCraneLevelCommand(parameters, aParams);
        Commander.Instance.ExecuteCommand(cmd);
    }

    public void AddCrane(string aParams)
    {
        CraneParameters parameters = JsonMapper.ToObject<CraneParameters>(aParams);
        AddCraneCommand cmd = new AddCraneCommand(parameters);
        Commander.Instance.ExecuteCommand(cmd);
    }

    public void ChangeSunPosition(string aParams)
    {
        SunPositionParameter parameters = JsonMapper.ToObject<SunPositionParameter>(aParams);
        SetSunPositionCommand cmd = new SetSunPositionCommand(parameters);
        Commander.Instance.ExecuteCommand(cmd);
    }

    public void SelectObject(string aParams)
    {
        SelectObjectParameter parameters = JsonMapper.ToObject<SelectObjectParameter>(aParams);
        SelectObjectCommand cmd = new SelectObjectCommand(parameters);
        Commander.Instance.ExecuteCommand(cmd);
    }

    public void AddSkybox(string aParams)
    {
        SkyboxParameter parameters = JsonMapper.ToObject<SkyboxParameter>(aParams);
        AddSkyboxCommand cmd = new AddSkyboxCommand(parameters);
        Commander.Instance.ExecuteCommand(cmd);
    }

    public void EditIncrement(string aParams)
    {
        IncrementParameter parameters = JsonMapper.ToObject<IncrementParameter>(aParams);
        EditIncrementCommand cmd = new EditIncrementCommand(parameters);
        Commander.Instance.ExecuteCommand(cmd);
    }

    /// <summary>
    /// Takes the snapshot directly through ScreenShot.Instance, with no command and no Commander
    /// call.
    /// </summary>
    public void TakeSnapshot()
    {
        ScreenShot.Instance.TakeSnapshot();
    }

    /// <summary>
    /// Reads the same SelectObjectParameter shape as SelectObject, but runs
    /// SetCameraSelectionCommand instead of SelectObjectCommand.
    /// </summary>
    public void SetCameraTarget(string aParams)
    {
        SelectObjectParameter selectParams = JsonMapper.ToObject<SelectObjectParameter>(aParams);
        SetCameraSelectionCommand cmd = new SetCameraSelectionCommand(selectParams);
        Commander.Instance.ExecuteCommand(cmd);
    }

    public void SetCurrentCrane(string aParams)
    {
        SelectCraneParameter parameters = JsonMapper.ToObject<SelectCraneParameter>(aParams);
        SetCurrentCraneCommand cmd = new SetCurrentCraneCommand(parameters);
        Commander.Instance.ExecuteCommand(cmd);
    }

    public void ResetScene(string aParams)
    {
        ResetSceneParameter parameters = JsonMapper.ToObject<ResetSceneParameter>(aParams);
        ResetSceneCommand cmd = new ResetSceneCommand(parameters);
        Commander.Instance.ExecuteCommand(cmd);
    }

    /// <summary>
    /// The JSON gives a LoadFileParameter whose URL is fetched by DoFileLoading. Any fileContent in
    /// the JSON is overwritten by the downloaded text.
    /// </summary>
    public void GetCommandsFromFile(string aParams)
    {
        LoadFileParameter parameters = JsonMapper.ToObject<LoadFileParameter>(aParams);
        StartCoroutine(DoFileLoading(parameters));
    }

    /// <summary>
    /// The argument is the command script itself, not JSON. It is only HTML-decoded before use, and
    /// URL is left unset.
    /// </summary>
    public void ExecuteBatch(string aParams)
    {
        LoadFileParameter parameters = new LoadFileParameter
        {
            fileContent = Utilities.DecodeHtmlChars(aParams)
        };
        StartCoroutine(DoBatchExecution(parameters));
    }

    /// <summary>
    /// Runs the batch through Commander, then stays alive while assets load. Unlike DoFileLoading,
    /// nothing follows the wait.
    /// </summary>
    IEnumerator DoBatchExecution(LoadFileParameter aParams)
    {
        LoadFileCommand cmd = new LoadFileCommand(aParams);
        Commander.Instance.ExecuteCommand(cmd);

        // Checks IsLoading in the same frame as ExecuteCommand, so it waits only if loading has
        // been flagged by the time that call returns. After that it checks every 0.2 seconds.
        while (AssetLoader.Instance.IsLoading)
        {
            yield return new WaitForSeconds(0.2f);
        }
    }

    public void RequestImageCapture(string aParams)
    {
        RequestImageParameter parameters = JsonMapper.ToObject<RequestImageParameter>(aParams);
        RequestImageCommand cmd = new RequestImageCommand(parameters);
        Commander.Instance.ExecuteCommand(cmd);
    }
    /// <summary>
    /// Parses the same RequestImageParameter shape as RequestImageCapture but runs the
    /// window-capture command.
    /// </summary>
    public void RequestWindowCapture(string aParams)
    {
        RequestImageParameter parameters = JsonMapper.ToObject<RequestImageParameter>(aParams);
        RequestWindowCaptureCommand cmd = new RequestWindowCaptureCommand(parameters);
        Commander.Instance.ExecuteCommand(cmd);
    }

    /// <summary>
    /// Each boom and crane-definition setter parses its own parameter type and runs the matching
    /// command. Only SetCraneDescription also passes the raw JSON.
    /// </summary>
    public void AddBoomMode(string aParams)
    {
        AddBoomModeParameter parameters = JsonMapper.ToObject<AddBoomModeParameter>(aParams);
        AddBoomModeCommand cmd = new AddBoomModeCommand(parameters);
        Commander.Instance.ExecuteCommand(cmd);
    }
    public void AddBoomConfig(string aParams)
    {
        AddBoomConfigParameter parameters = JsonMapper.ToObject<AddBoomConfigParameter>(aParams);
        AddBoomConfigCommand cmd = new AddBoomConfigCommand(parameters);
        Commander.Instance.ExecuteCommand(cmd);
    }
    public void SetCraneBoomConfig(string aParams)
    {
        CraneBoomConfigsParameter parameters = JsonMapper.ToObject<CraneBoomConfigsParameter>(aParams);
        CraneBoomConfigsCommand cmd = new CraneBoomConfigsCommand(parameters);
        Commander.Instance.ExecuteCommand(cmd);
    }
    public void SetCraneColors(string aParams)
    {
        CraneColorsParameter parameters = JsonMapper.ToObject<CraneColorsParameter>(aParams);
        CraneColorsCommand cmd = new CraneColorsCommand(parameters);
        Commander.Instance.ExecuteCommand(cmd);
    }
    public void SetCraneConfigs(string aParams)
    {
        CraneConfigsParameter parameters = JsonMapper.ToObject<CraneConfigsParameter>(aParams);
        CraneConfigsCommand cmd = new CraneConfigsCommand(parameters);
        Commander.Instance.ExecuteCommand(cmd);
    }
    public void SetCraneDescription(string aParams)
    {
        CraneDescriptionParameter parameters = JsonMapper.ToObject<CraneDescriptionParameter>(aParams);
        CraneDescriptionCommand cmd = new CraneDescriptionCommand(parameters, aParams);
        Commander.Instance.ExecuteCommand(cmd);
    }
    public void SetCraneDimensions(string aParams)
    {
        CraneDimensionsParameter parameters = JsonMapper.ToObject<CraneDimensionsParameter>(aParams);
        CraneDimensionsCommand cmd = new CraneDimensionsCommand(parameters);
        Commander.Instance.ExecuteCommand(cmd);
    }
    public void SetCraneGraphics(string aParams)
    {
        CraneGraphicsParameter parameters = JsonMapper.ToObject<CraneGraphicsParameter>(aParams);
        CraneGraphicsCommand cmd = new CraneGraphicsCommand(parameters);
        Commander.Instance.ExecuteCommand(cmd);
    }
    public void SetCraneLoadChartNotes(string aParams)
    {
        CraneLoadChartNotesParameter parameters = JsonMapper.ToObject<CraneLoadChartNotesParameter>(aParams);
        CraneLoadChartNotesCommand cmd = new CraneLoadChartNotesCommand(parameters);
        Commander.Instance.ExecuteCommand(cmd);
    }
    public void SetCraneWeightsParameter(string aParams)
    {
        CraneWeightsParameter parameters = JsonMapper.ToObject<CraneWeightsParameter>(aParams);
        CraneWeightsCommand cmd = new CraneWeightsCommand(parameters);
        Commander.Instance.ExecuteCommand(cmd);
    }

    /// <summary>
    /// Downloads the script at aParams.URL, runs it as one LoadFileCommand through Commander, and
    /// reports "fileLoaded" to the page once asset loading has ended.
    /// </summary>
    IEnumerator DoFileLoading(LoadFileParameter aParams)
    {
        WWW fileLoader = new WWW(aParams.URL);

        // Yielding the WWW object suspends the coroutine until the download completes.
        yield return fileLoader;

        // The downloaded text goes into fileContent as it is, with no format conversion, unlike
        // the local-file and upload paths.
        aParams.fileContent = fileLoader.text;

        LoadFileCommand cmd = new LoadFileCommand(aParams);
        Commander.Instance.ExecuteCommand(cmd);

        // The page isn't told until AssetLoader stops loading. Without the wait, "fileLoaded"
        // would fire while assets the script requested were still coming in.
        while (AssetLoader.Instance.IsLoading)
        {
            yield return new WaitForSeconds(.2f);
        }
        // Sends the notification with an empty argument array.
        WebCallsUtil.ExternalCall("fileLoaded", Array.Empty<object>());

    }

    public void RequestNotification(string aParams)
    {
        RequestNotificationParameter parameters = JsonMapper.ToObject<RequestNotificationParameter>(aParams);
    }

    /// <summary>
    /// Replays commands saved in data.json under Application.persistentDataPath. If the file
    /// doesn't exist, nothing happens.
    /// </summary>
    public void LoadFromFile()
    {
        string filePath = Path.Combine(Application.persistentDataPath, "data.json");

        if (File.Exists(filePath))
        {
            // The whole file is read at once and converted from page-call lines to the script
            // format before it is executed.
            string fileContent = File.ReadAllText(filePath);

            LoadFileParameter parameters = new LoadFileParameter
            {
                URL = "",
                fileContent = ConvertWebCommandsToReadableFormat(fileContent)
            };
            LoadFileCommand cmd = new LoadFileCommand(parameters);
            // Runs the command directly with Execute instead of through
            // Commander.Instance.ExecuteCommand, as the per-command methods do.
            cmd.Execute();
        }
    }

    /// <summary>
    /// Rewrites lines written as page calls, such as mCommandLineIn.AddCrane("{\"id\":1}");, into
    /// the "Name: {json} " form that LoadFileCommand reads. Worked through, that line becomes
    /// AddCrane: {"id":1} (with a trailing space). The order of the replacements matters, as the following comments
    /// explain.
    /// </summary>
    string ConvertWebCommandsToReadableFormat(string fileContent)
    {
        // Drops carriage returns so that Windows line endings become plain newlines before the
        // patterns below are matched.
        fileContent = fileContent.Replace("\r", "");
        fileContent = fileContent.Replace("mCommandLineIn.", "");
        // Matches only an opening parenthesis followed directly by a quote and a brace. A call
        // with no JSON argument, such as TakeSnapshot(), keeps its parentheses.
        fileContent = fileContent.Replace("(\"{", ": {");
        // The closing "); of each call becomes the one character the parser drops, before escaped
        // quotes are unescaped. With the steps swapped, a value ending in \"); would become "); and
        // be cut from inside the JSON.
        fileContent = fileContent.Replace("\");", " ");
        // Runs last, after the closing "); of each call has already become a space, so unescaped
        // quotes can't be mistaken for a call's end.
        fileContent = fileContent.Replace("\\\"", "\"");

        return fileContent;
    }

    /// <summary>
    /// Executes a set of commands.
    /// </summary>
    /// <param name="content">Set of commands</param>
    public void ExecuteCommands(string content)
    {
        // Skips null, empty, or a lone "\r\n" body, so no command is built for an empty reply.
        if (!string.IsNullOrEmpty(content) && content != "\r\n")
        {
            LoadFileParameter parameters = new LoadFileParameter
            {
                URL = "",
                fileContent = ConvertWebCommandsToReadableFormatLocal(content)
            };
            // Logs the converted script, not the raw content, so the log shows what
            // LoadFileCommand receives.
            Debug.Log("ExecuteCommands:\n" + parameters.fileContent);
            LoadFileCommand cmd = new LoadFileCommand(parameters);
            // Runs directly with Execute, bypassing Commander, like LoadFromFile.
            cmd.Execute();
        }
    }

    /// <summary>
    /// Converts a json string with commands to a readable C# available format.
    /// </summary>
    /// <param name="fileContent">Contents of unityCommands in the returned JSON string.</param>
    string ConvertWebCommandsToReadableFormatLocal(string fileContent)
    {
        // Swaps the "unityCommands":" marker for ~ and splits on it, so content[1] is the text
        // after the marker. For {"unityCommands":"A: {\"x\":1}\r\n"}, content[1] is A:
        // {\"x\":1}\r\n"}.
        string[] content = fileContent.Replace("\"unityCommands\":\"", "~").Split('~');
        // Without the marker the split gives one element, and the input passes through unchanged
        // except for the "base" renaming below.
        string newContent = fileContent;

        if (content.Length > 1)
        {
            // Only the text between the marker and the next ~, if there is one, is kept. Text
            // after the command string, such as the wrapper's closing "}, stays at the end.
            newContent = content[1];
            // Unescapes quotes first. For the example above, this gives A: {"x":1} followed by a
            // literal \r\n.
            newContent = newContent.Replace("\\\"", "\"");
            // Turns the two-character escapes \r\n into real newlines so that each command sits on
            // its own line.
            newContent = newContent.Replace("\\r\\n", "\n");
            // Every apostrophe in the extracted text becomes a space.
            newContent = newContent.Replace("'", " ");
        }
        
        // Applied on both paths, whether or not the marker was found, so every quoted "base"
        // becomes "Base".
        newContent = newContent.Replace("\"base\"", "\"Base\"");

        return newContent;
    }

    public void SendFileData(string cmdData)
    {
        StartCoroutine(Upload(cmdData));
    }

    /// <summary>
    /// Posts cmdData to the lift-plan URI and treats the response body as a script of page calls to
    /// run. When URILibrary returns null or empty, nothing is sent.
    /// </summary>
    IEnumerator Upload(string cmdData) {
        string uploadURI = URILibrary.UpdateLiftPlanURI();
        if (!String.IsNullOrEmpty(uploadURI))
        {
            // PostWwwForm sends cmdData as a URL-encoded form body.
            UnityWebRequest www = UnityWebRequest.PostWwwForm(uploadURI, cmdData);
            yield return www.SendWebRequest();

            // Connection and protocol errors are only logged, and no commands run.
            if (www.result == UnityWebRequest.Result.ConnectionError || www.result == UnityWebRequest.Result.ProtocolError)
            {
                Debug.Log(www.error);
            }
            else
            {
                // The response uses the page-call format, so it goes through
                // ConvertWebCommandsToReadableFormat rather than the unityCommands extractor.
                string fileContent = www.downloadHandler.text;

                // Uses the same empty and lone "\r\n" checks as ExecuteCommands before building a
                // command.
                if (!String.IsNullOrEmpty(fileContent) && fileContent != "\r\n")
                {
                    LoadFileParameter parameters = new LoadFileParameter
                        { URL = "", fileContent = ConvertWebCommandsToReadableFormat(fileContent) };
                    LoadFileCommand cmd = new LoadFileCommand(parameters);
                    // Like the other batch paths, runs the command directly instead of through
                    // Commander.
                    cmd.Execute();
                }
            }
        }
    }
}
