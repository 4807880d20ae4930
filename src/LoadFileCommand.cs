/*
 * Turns a block of text whose lines look like "Name: {json}," into command objects and runs them
 * in file order. Execute parses the text held in mParam once through ParseCommandList and keeps
 * the list in mCommands for later calls. It runs every non-null entry, then queues a refresh of
 * 3DLP menus and BHPropertyUtil labels through FunctionDelayer. ExecuteSceneReset parses the same
 * text on its own, keeping only ResetScene lines, and clears mCommands afterwards.
 * ParseCommandList picks a factory method by the text before the first colon, and most factories
 * deserialize the JSON part with LitJson's JsonMapper.
 */
using System.Collections.Generic;
using UnityEngine;
using LitJson;
using System;
using Nova;
using Nova.UXTools;

/// <summary>
/// The instance keeps its parsed list between calls, so one object can be executed repeatedly or
/// mixed with scene resets.
/// </summary>
public class LoadFileCommand : AbstractCommand
{
	/// <summary>
	/// Supplies fileContent, the whole newline-separated text. Once mCommands holds a list, Execute
	/// does not read fileContent again, so a change made after the first Execute has no effect
	/// until mCommands is null again.
	/// </summary>
	public LoadFileParameter mParam;

	/// <summary>
	/// Null means not parsed yet. Execute fills it once and keeps it; ExecuteSceneReset replaces it
	/// with the reset-only list and then sets it back to null. Entries can themselves be null, for
	/// lines that produced no command, so both loops over it check each entry.
	/// </summary>
	List<AbstractCommand> mCommands;

	public LoadFileCommand( AbstractParameter aParam )
		: base( aParam )
	{
		// The as cast yields null when aParam is some other AbstractParameter type. Neither
		// Execute nor ExecuteSceneReset checks mParam before reading fileContent, so callers must
		// pass a LoadFileParameter.
		mParam = aParam as LoadFileParameter;
	}

	/// <summary>
	/// Because it builds its own list, a scene reset can run before or between Execute calls. It
	/// does not write the recent-command record that ParseCommandList writes.
	/// </summary>
	public void ExecuteSceneReset()
	{
		// Parses the reset lines each time, even where Execute has left its own list in mCommands.
		// Execute never clears mCommands, but this method does at the end.
		mCommands = ParseCommandListForSceneReset( mParam.fileContent );

		// Runs the ResetScene commands in the order their lines appear; null entries stand for
		// every other colon line of the file.
		mCommands.ForEach( command =>
		{
			if ( command != null )
				command.Execute();
		} );

		// With mCommands null again, the next Execute calls ParseCommandList and builds new
		// objects for the whole file instead of rerunning this reset-only list.
		mCommands = null;
	}

	/// <summary>
	/// Returns one entry per line that contains a colon: a ResetSceneCommand for ResetScene lines
	/// and null for all others. Example: the lines "ResetScene: {...}," and "AddObject: {...},"
	/// give [ResetSceneCommand, null].
	/// </summary>
	List<AbstractCommand> ParseCommandListForSceneReset( string aFileContent )
	{
		List<AbstractCommand> lCommands = new List<AbstractCommand>();

		// Splits on the line-feed character only. RemoveEmptyEntries drops the empty strings
		// between consecutive newlines, but a carriage return from CRLF text stays at the end of
		// each line.
		string[] lCommandsText = aFileContent.Split( new string[]
			{
			"\n"
			}, StringSplitOptions.RemoveEmptyEntries );

		foreach ( string lLine in lCommandsText )
		{
			// IndexOf finds the first colon, so the name is everything before it and any later
			// colons, such as those inside the JSON, stay in the data.
			int lColonInd = lLine.IndexOf( ":" );
			// Lines without a colon are skipped and add no entry at all, unlike colon lines with
			// other names.
			if ( !string.IsNullOrEmpty( lLine ) && lColonInd >= 0 )
			{
				string lCommandName = lLine.Substring( 0, lColonInd );
				// Skips the colon and exactly one following character, expected to be a space. A
				// line with fewer than two characters after the colon makes this Substring or the
				// next one throw ArgumentOutOfRangeException, which ends the whole parse.
				string lCommandData = lLine.Substring( lColonInd + 2 );
				// Drops the last character of the data, whatever it is. Example: "ResetScene:
				// {"a":1}," has its colon at index 10, so the data starts at index 12 as {"a":1},
				// with its comma and becomes {"a":1}. With CRLF text the carriage return is the
				// character dropped instead.
				lCommandData = lCommandData.Substring( 0, lCommandData.Length - 1 );

				AbstractCommand lCommand = null;
				// Only ResetScene builds a command here. ParseCommandList yields null for the same
				// name, so a reset line is acted on only through this parser.
				if ( lCommandName == "ResetScene" )
				{
					lCommand = CreateResetSceneCommand( lCommandData );
				}

				// A null is added for every non-reset colon line; the loop in ExecuteSceneReset
				// skips those nulls.
				lCommands.Add( lCommand );
			}
		}
		return lCommands;
	}

	/// <summary>
	/// The first call parses and caches. Later calls execute the same command instances again
	/// without reading fileContent or calling AddRecentCommand.
	/// </summary>
	public override void Execute()
	{
		if ( mCommands == null )
		{
			// If parsing throws, for example from a malformed JSON part or a short line, the
			// assignment never happens. In that case mCommands stays null, no command runs and the
			// refreshes below are not queued.
			mCommands = ParseCommandList( mParam.fileContent );
		}

		// Commands run synchronously in list order. An exception from one command's Execute leaves
		// the rest of the list unrun and skips the two refreshes below.
		mCommands.ForEach( command =>
		{
			if ( command != null )
				command.Execute();
		} );

		// Both refreshes are handed to FunctionDelayer with a delay argument of 0 after every
		// command has run, menu state first and labels second. When they actually fire is decided
		// by FunctionDelayer.
		IXTELIXSingleton<FunctionDelayer>.Instance.DelayFunction( Update3DLPMenus, 0 );
		IXTELIXSingleton<FunctionDelayer>.Instance.DelayFunction( BHPropertyUtil.UpdateLabels, 0 );
	}

	/// <summary>
	/// Queued only from Execute, so menus are rechecked after a full file has been applied, not
	/// after a scene reset.
	/// </summary>
	void Update3DLPMenus()
	{
		// Menus are refreshed only outside GalraTix and RiggingDesigner, and only when
		// URILibrary.RequiresServer is set.
		if ( IXTELIXSingleton<DoNotDestroyData>.Instance.ActiveSubApp != SubApps._GalraTix &&
		     IXTELIXSingleton<DoNotDestroyData>.Instance.ActiveSubApp != SubApps._RiggingDesigner )
		{
			if ( URILibrary.RequiresServer )
			{
				// FindObjectsOfType returns only active loaded objects of the type, so inactive
				// menus are not refreshed here; with no menus the loop does nothing.
				foreach ( SetMenuState3DLP menu in UnityEngine.Object.FindObjectsOfType<SetMenuState3DLP>() )
					menu.CheckMenuState();

				// The null-conditional call makes a missing TopAndBottomBar a no-op.
				UnityEngine.Object.FindObjectOfType<NovaEditors.TopAndBottomBar>()?.CheckMenuState();
			}
		}
	}

	/// <summary>
	/// Per line there are four outcomes: a server message is logged and dropped, a GalraTix-skipped
	/// name is dropped, a known name yields its command, and an ignored or unknown name yields
	/// null. Dropped lines leave no entry, so list positions need not match line positions.
	/// </summary>
	List<AbstractCommand> ParseCommandList( string aFileContent )
	{
		// Records the raw text before parsing begins, so it is recorded even when a later line
		// makes the parse throw. It runs once per parse; cached Execute calls skip it.
		IXTELIXSingleton<IXTELIXSessionManager>.Instance.CurrentLiftPlan.AddRecentCommand( aFileContent );

		List<AbstractCommand> lCommands = new List<AbstractCommand>();

		// Uses the same line-feed split and slicing as ParseCommandListForSceneReset, including
		// the two-character minimum after the colon and the removal of the last character.
		string[] lCommandsText = aFileContent.Split( new string[]
		{
			"\n"
		}, StringSplitOptions.RemoveEmptyEntries );

		foreach ( string lLine in lCommandsText )
		{
			int lColonInd = lLine.IndexOf( ":" );
			if ( !string.IsNullOrEmpty( lLine ) && lColonInd >= 0 )
			{
				string lCommandName = lLine.Substring( 0, lColonInd );
				string lCommandData = lLine.Substring( lColonInd + 2 );
				lCommandData = lCommandData.Substring( 0, lCommandData.Length - 1 );

				AbstractCommand lCommand = null;
				// Looks at the data, not the name, and comes before the switch. Any line whose
				// JSON text contains the quoted key Message is logged and adds no list entry, not
				// even a null, whatever its name.
				if ( lCommandData.Contains( "\"Message\"" ) )
				{
					// Parsing continues with the next line after the error is logged.
					Debug.LogError( "Server Message:\n" + lCommandData );
				}
				else
				{
					// In GalraTix, every scene and crane case uses "continue", which moves on to
					// the next line of the foreach. Those lines add nothing to the list, not even
					// a null. Menu, dimension and settings cases still run in every sub app.
					switch ( lCommandName )
					{
					case "AddObject":
						if ( IXTELIXSingleton<DoNotDestroyData>.Instance.ActiveSubApp == SubApps._GalraTix )
							continue;
						lCommand = CreateAddObjectCommand( lCommandData );
						break;
					case "EditSettings":
						if ( IXTELIXSingleton<DoNotDestroyData>.Instance.ActiveSubApp == SubApps._GalraTix )
							continue;
						lCommand = CreateEditSettingsCommand( lCommandData );
						break;
					// UISettings and InitRiggingUI run in every sub app, including GalraTix.
					case "UISettings":
						lCommand = CreateUICommand( lCommandData );
						break;
					case "InitRiggingUI":
						lCommand = CreateRiggingUI( lCommandData );
						break;
					case "EditObject":
						if ( IXTELIXSingleton<DoNotDestroyData>.Instance.ActiveSubApp == SubApps._GalraTix )
							continue;
						lCommand = CreateEditObjectCommand( lCommandData );
						break;
					case "AddCrane":
						if ( IXTELIXSingleton<DoNotDestroyData>.Instance.ActiveSubApp == SubApps._GalraTix )
							continue;
						lCommand = CreateAddCraneCommand( lCommandData );
						break;
					case "SetCraneColors":
						if ( IXTELIXSingleton<DoNotDestroyData>.Instance.ActiveSubApp == SubApps._GalraTix )
							continue;
						lCommand = CreateSetCraneColorsCommand( lCommandData );
						break;
					case "AddCraneLevel":
						if ( IXTELIXSingleton<DoNotDestroyData>.Instance.ActiveSubApp == SubApps._GalraTix )
							continue;
						lCommand = CreateAddCraneLevelCommand( lCommandData );
						break;
					case "EditCraneLevel":
						if ( IXTELIXSingleton<DoNotDestroyData>.Instance.ActiveSubApp == SubApps._GalraTix )
							continue;
						lCommand = CreateEditCraneLevelCommand( lCommandData );
						break;
					case "CompleteComplexObject":
						if ( IXTELIXSingleton<DoNotDestroyData>.Instance.ActiveSubApp == SubApps._GalraTix )
							continue;
						lCommand = CreateCompleteComplexCommand( lCommandData );
						break;
					case "ClearSubObjects":
						if ( IXTELIXSingleton<DoNotDestroyData>.Instance.ActiveSubApp == SubApps._GalraTix )
							continue;
						lCommand = CreateClearSubObjectsCommand( lCommandData );
						break;
					case "RemoveObject":
						if ( IXTELIXSingleton<DoNotDestroyData>.Instance.ActiveSubApp == SubApps._GalraTix )
							continue;
						lCommand = CreateRemoveObjectCommand( lCommandData );
						break;
					case "RemoveCrane":
						if ( IXTELIXSingleton<DoNotDestroyData>.Instance.ActiveSubApp == SubApps._GalraTix )
							continue;
						lCommand = CreateRemoveCraneCommand( lCommandData );
						break;
					case "SelectObject":
						if ( IXTELIXSingleton<DoNotDestroyData>.Instance.ActiveSubApp == SubApps._GalraTix )
							continue;
						lCommand = CreateSelectObjectCommand( lCommandData );
						break;
					case "SetCurrentCrane":
						if ( IXTELIXSingleton<DoNotDestroyData>.Instance.ActiveSubApp == SubApps._GalraTix )
							continue;
						lCommand = CreateSetCurrentCraneCommand( lCommandData );
						break;
					case "ChangeSunPosition":
						if ( IXTELIXSingleton<DoNotDestroyData>.Instance.ActiveSubApp == SubApps._GalraTix )
							continue;
						lCommand = CreateSetSunPositionCommand( lCommandData );
						break;
					case "SetCameraTarget":
						if ( IXTELIXSingleton<DoNotDestroyData>.Instance.ActiveSubApp == SubApps._GalraTix )
							continue;
						lCommand = CreateSetCameraTargetCommand( lCommandData );
						break;
					case "SetViewMode":
						if ( IXTELIXSingleton<DoNotDestroyData>.Instance.ActiveSubApp == SubApps._GalraTix )
							continue;
						lCommand = CreateSetViewModeCommand( lCommandData );
						break;
					case "RequestImageCapture":
						if ( IXTELIXSingleton<DoNotDestroyData>.Instance.ActiveSubApp == SubApps._GalraTix )
							continue;
						lCommand = CreatePrintCommand( lCommandData );
						break;
					case "SelectObjectToScale":
						if ( IXTELIXSingleton<DoNotDestroyData>.Instance.ActiveSubApp == SubApps._GalraTix )
							continue;
						lCommand = CreateSelectObjectToScaleCommand( lCommandData );
						break;
					case "AddSkybox":
						if ( IXTELIXSingleton<DoNotDestroyData>.Instance.ActiveSubApp == SubApps._GalraTix )
							continue;
						lCommand = CreateAddSkyboxCommand( lCommandData );
						break;
					case "EditIncrement":
						if ( IXTELIXSingleton<DoNotDestroyData>.Instance.ActiveSubApp == SubApps._GalraTix )
							continue;
						lCommand = CreateEditIncrementCommand( lCommandData );
						break;
					case "RequestWindowCapture":
						if ( IXTELIXSingleton<DoNotDestroyData>.Instance.ActiveSubApp == SubApps._GalraTix )
							continue;
						lCommand = CreateWindowCaptureCommand( lCommandData );
						break;
					case "SetCabViewpoint":
						if ( IXTELIXSingleton<DoNotDestroyData>.Instance.ActiveSubApp == SubApps._GalraTix )
							continue;
						lCommand = SetCabViewpoint( lCommandData );
						break;
					case "CollisionDetection":
						if ( IXTELIXSingleton<DoNotDestroyData>.Instance.ActiveSubApp == SubApps._GalraTix )
							continue;
						lCommand = CollisionDetection( lCommandData );
						break;
					case "SetCraneDescription":
						if ( IXTELIXSingleton<DoNotDestroyData>.Instance.ActiveSubApp == SubApps._GalraTix )
							continue;
						lCommand = CreateCraneDescriptionCommand( lCommandData );
						break;
					case "SettingsMenuCommand":
						lCommand = CreateSettingsMenuCommand( lCommandData );
						break;
					case "LiftSimulationMenuCommand":
						lCommand = CreateLiftSimulationMenuCommand( lCommandData );
						break;
					case "TiltUpLiftMenuCommand":
						lCommand = CreateTiltUpLiftMenuCommand( lCommandData );
						break;
					case "DimensionsMenuCommand":
						lCommand = CreateDimensionMenuCommand( lCommandData );
						break;
					case "CraneDimensionCommand":
						lCommand = CreateCraneDimensionCommand( lCommandData );
						break;
					case "LoadDimensionCommand":
						lCommand = CreateLoadDimensionCommand( lCommandData );
						break;
					case "ObstructionDimensionCommand":
						lCommand = CreateObstructionDimensionCommand( lCommandData );
						break;
					case "OtherDimensionsCommand":
						lCommand = CreateOtherDimensionCommand( lCommandData );
						break;
					case "SearchSetupPg1":
						lCommand = CreateSearchSetupPg1MenuCommand( lCommandData );
						break;
					case "SearchSetupPg2":
						lCommand = CreateSearchSetupPg2MenuCommand( lCommandData );
						break;
					case "SearchSetupPg3":
						lCommand = CreateSearchSetupPg3MenuCommand( lCommandData );
						break;
					case "SearchResultsCommand":
						lCommand = CreateSearchResultMenuCommand( lCommandData );
						break;
					case "CraneConfigurationMenuCommand":
						lCommand = CreateCraneConfigurationMenuCommand( lCommandData );
						break;
					case "QuickCraneSetupCommand":
						lCommand = CreateQuickCraneSetupMenuCommand( lCommandData );
						break;
					case "AddDimensionCommand":
						lCommand = AddDimensionCommand( lCommandData );
						break;
					case "DeleteDimensionCommand":
						lCommand = DeleteDimensionCommand( lCommandData );
						break;
					case "SetLoadCommand":
						lCommand = SetLoadCommand( lCommandData );
						break;
					case "SetRiggingTypeCommand":
						lCommand = SetRiggingTypeCommand( lCommandData );
						break;
					case "QuickLiftSetupPg1Command":
						lCommand = QuickLiftSetupPg1Command( lCommandData );
						break;
					case "QuickLiftSetupPg2Command":
						lCommand = QuickLiftSetupPg2Command( lCommandData );
						break;
					case "QuickLiftSetupPg3Command":
						lCommand = QuickLiftSetupPg3Command( lCommandData );
						break;
					case "QuickLiftSetupPg4Command":
						lCommand = QuickLiftSetupPg4Command( lCommandData );
						break;
					case "QuickLiftSetupPg5":
						lCommand = QuickLiftSetupPg5Command( lCommandData );
						break;
					case "SearchStatusCommand":
						lCommand = SearchStatusCommand( lCommandData );
						break;
					case "ImportLiftPlanCommand":
						lCommand = ImportLiftPlanCommand( lCommandData );
						break;
					case "LoadMenuCommand":
						lCommand = CreateLoadMenuCommand( lCommandData );
						break;
					case "TopAndBottomBarCommand":
						lCommand = CreateTopAndBottomBarCommand( lCommandData );
						break;
					case "LiftPlanInfoCommand":
						lCommand = LiftPlanInfoCommand( lCommandData );
						break;
					case "AdvancedLiftSetupPg3Command":
						lCommand = AdvancedLiftSetupPg3Command( lCommandData );
						break;
					case "AdvancedLiftSetupPg4Command":
						lCommand = AdvancedLiftSetupPg4Command( lCommandData );
						break;
					case "CustomRiggingCommand":
						lCommand = CustomRiggingCommand( lCommandData );
						break;
					case "CraneLoadCommand":
						lCommand = CraneLoadCommand( lCommandData );
						break;
					case "CreateMatsMenuCommand":
						lCommand = CreateMatsMenuCommand( lCommandData );
						break;
					case "LoadChartCommand":
						lCommand = LoadChartCommand( lCommandData );
						break;
					case "MultiCraneLiftCommand":
						lCommand = MultiCraneLiftCommand( lCommandData );
						break;
					case "LiftSummaryCommand":
						lCommand = LiftSummaryCommand( lCommandData );
						break;
					case "RiggingHardwareCommand":
						lCommand = RiggingHardwareCommand( lCommandData );
						break;
					case "PrintSetupCommand":
						lCommand = PrintSetupCommand( lCommandData );
						break;
					case "PrintCaptureCommand":
						lCommand = PrintCaptureCommand( lCommandData );
						break;
					case "ImportRiggingCommand":
						lCommand = ImportRiggingCommand( lCommandData );
						break;
					case "ImportSketchCommand":
						lCommand = ImportSketchCommand( lCommandData );
						break;
					case "ExportPlanCommand":
						lCommand = ExportPlanCommand( lCommandData );
						break;
					case "SnapShotCommand":
						lCommand = SnapShotCommand( lCommandData );
						break;
					case "VideoSnapShotCommand":
						lCommand = VideoSnapShotCommand( lCommandData );
						break;
					case "ShareLiftPlanCommand":
						lCommand = ShareLiftPlanCommand( lCommandData );
						break;
					case "SupportEmailCommand":
						lCommand = SupportEmailCommand( lCommandData );
						break;
					case "WorksheetDataCommand":
						lCommand = WorksheetDataCommand( lCommandData );
						break;
					case "CurrentWorksheetCommand":
						lCommand = CurrentWorksheetCommand( lCommandData );
						break;
					case "ResetWorksheetCommand":
						lCommand = ResetWorksheetCommand( lCommandData );
						break;
					case "TiltUpOpeningsCommand":
						lCommand = TiltUpOpeningsCommand( lCommandData );
						break;
					case "ObjectImageCommand":
						lCommand = ObjectImageCommand( lCommandData );
						break;
					case "BuildingSettingsCommand":
						lCommand = BuildingSettingsCommand( lCommandData );
						break;
					case "SearchChooseCraneCommand":
						lCommand = SearchChooseCraneCommand( lCommandData );
						break;
					case "AccountPreferencesCommand":
						lCommand = AccountPreferencesCommand( lCommandData );
						break;
					case "LatestVersionCommand":
						lCommand = LatestVersionCommand( lCommandData );
						break;
					case "PurchasedObjects":
						lCommand = PurchasedObjects( lCommandData );
						break;
					case "JobsiteInfoCommand":
						lCommand = JobsiteInfoCommand( lCommandData );
						break;
					case "CraneDisplaySettingsEdited":
						lCommand = CraneDisplaySettingsCommand( lCommandData );
						break;
					case "UpdateCraneLiftRadius":
						lCommand = UpdateCraneLiftRadiusCommand( lCommandData );
						// Unlike every other case, this one acts during parsing. In Sketchpad,
						// URILibrary.GetSearchSettings is called as soon as the line is read,
						// before any command in the list has executed, and once for each
						// UpdateCraneLiftRadius line.
						if ( IXTELIXSingleton<DoNotDestroyData>.Instance.ActiveSubApp == SubApps.Sketchpad )
							URILibrary.GetSearchSettings();
						break;
					case "UpdateCraneCapacity":
						lCommand = UpdateCraneCapacityCommand( lCommandData );
						break;
					case "LVCabName":
						lCommand = GetLVCabNameCommand( lCommandData );
						break;
					case "EditAccountPreferencesAppSettings":
						lCommand = EditAccountPreferencesAppSettingsCommand( lCommandData );
						break;
					case "AppSettings":
						lCommand = EditAppSettingsCommand( lCommandData );
						break;
					// These names are accepted without a warning and add a null entry, which
					// Execute skips.
					case "ResetScene":
					case "RequestNotification":
					case "ShowJobsite":
					case "EditAppSettings":
						break;
					default:
						// The warning is suppressed when the data contains "]" anywhere or the
						// name contains the errorMessages fragment. Example: an unknown name Foo
						// with data {"x":[1]} logs nothing, while data {"x":1} logs "You forgot to
						// add Foo command". Either way a null is added below.
						if ( !lCommandData.Contains("]") && !lCommandName.Contains("\",\"errorMessages\"") )
							Debug.LogError( "You forgot to add " + lCommandName + " command" );
						break;
					}

					// Reached by every case that ends in break, including ignored and unknown
					// names, so lCommand may be null here.
					lCommands.Add( lCommand );
				}
			}
		}
		// The returned list may contain nulls and may be shorter than the number of colon lines in
		// the text.
		return lCommands;
	}

	/// <summary>
	/// Like most factories below, deserializes the JSON part into the parameter type with LitJson's
	/// JsonMapper.ToObject and wraps the result in a new command. ToObject matches JSON keys to
	/// member names and throws JsonException on malformed text. Unlike most of them, this one is
	/// public.
	/// </summary>
	public CabViewCommand SetCabViewpoint( string aCommandData )
	{
		CabViewParameter lCommandParams = JsonMapper.ToObject<CabViewParameter>( aCommandData );
		return new CabViewCommand( lCommandParams );
	}

	/// <summary>
	/// Public like SetCabViewpoint; serves the CollisionDetection line name and builds a
	/// CollisionDetectionCommand.
	/// </summary>
	public CollisionDetectionCommand CollisionDetection( string aCommandData )
	{
		CollisionParameter lCommandParams = JsonMapper.ToObject<CollisionParameter>( aCommandData );
		return new CollisionDetectionCommand( lCommandParams );
	}

	/// <summary>
	/// Shares RequestImageParameter with CreateWindowCaptureCommand. The two line names differ only
	/// in which command class receives the deserialized parameter.
	/// </summary>
	RequestImageCommand CreatePrintCommand( string aCommandData )
	{
		RequestImageParameter lCommandParams = JsonMapper.ToObject<RequestImageParameter>( aCommandData );
		return new RequestImageCommand( lCommandParams );
	}

	RequestWindowCaptureCommand CreateWindowCaptureCommand( string aCommandData )
	{
		RequestImageParameter lCommandParams = JsonMapper.ToObject<RequestImageParameter>( aCommandData );
		return new RequestWindowCaptureCommand( lCommandParams );
	}

	/// <summary>
	/// Serves the SetViewMode line name but builds a ChangeUserModeCommand from UserModeParameter.
	/// </summary>
	ChangeUserModeCommand CreateSetViewModeCommand( string aCommandData )
	{
		UserModeParameter lCommandParams = JsonMapper.ToObject<UserModeParameter>( aCommandData );
		return new ChangeUserModeCommand( lCommandParams );
	}

	/// <summary>
	/// Reads the same SelectObjectParameter as CreateSelectObjectCommand, but leaves
	/// CalledFromBrowser as deserialized.
	/// </summary>
	SetCameraSelectionCommand CreateSetCameraTargetCommand( string aCommandData )
	{
		SelectObjectParameter lCommandParams = JsonMapper.ToObject<SelectObjectParameter>( aCommandData );
		return new SetCameraSelectionCommand( lCommandParams );
	}

	SelectObjectCommand CreateSelectObjectCommand( string aCommandData )
	{
		SelectObjectParameter lCommandParams = JsonMapper.ToObject<SelectObjectParameter>( aCommandData );
		// Forced to true after deserialization, so any CalledFromBrowser value in the JSON of a
		// SelectObject line is overwritten.
		lCommandParams.CalledFromBrowser = true;
		return new SelectObjectCommand( lCommandParams );
	}

	SetCurrentCraneCommand CreateSetCurrentCraneCommand( string aCommandData )
	{
		SelectCraneParameter lCommandParams = JsonMapper.ToObject<SelectCraneParameter>( aCommandData );
		return new SetCurrentCraneCommand( lCommandParams );
	}

	SetSunPositionCommand CreateSetSunPositionCommand( string aCommandData )
	{
		SunPositionParameter lCommandParam = JsonMapper.ToObject<SunPositionParameter>( aCommandData );
		return new SetSunPositionCommand( lCommandParam );
	}

	/// <summary>
	/// Both remove factories build a RemoveObjectCommand. They differ only in the type the JSON is
	/// read into: RemoveCraneParameter here and BaseObjectSettingsParameter for RemoveObject lines.
	/// </summary>
	RemoveObjectCommand CreateRemoveCraneCommand( string aCommandData )
	{
		RemoveCraneParameter lCommandParam = JsonMapper.ToObject<RemoveCraneParameter>( aCommandData );
		return new RemoveObjectCommand( lCommandParam );
	}

	RemoveObjectCommand CreateRemoveObjectCommand( string aCommandData )
	{
		BaseObjectSettingsParameter lCommandParam = JsonMapper.ToObject<BaseObjectSettingsParameter>( aCommandData );
		return new RemoveObjectCommand( lCommandParam );
	}

	/// <summary>
	/// ClearSubObjects reads the same BaseObjectSettingsParameter as RemoveObject but hands it to
	/// ClearObjectCommand.
	/// </summary>
	ClearObjectCommand CreateClearSubObjectsCommand( string aCommandData )
	{
		BaseObjectSettingsParameter lCommandParam = JsonMapper.ToObject<BaseObjectSettingsParameter>( aCommandData );
		return new ClearObjectCommand( lCommandParam );
	}

	RequestNotificationCommand CreateRequestNotificationCommand( string aCommandData )
	{
		RequestNotificationParameter lCommandParam =
			JsonMapper.ToObject<RequestNotificationParameter>( aCommandData );
		return new RequestNotificationCommand( lCommandParam );
	}

	CompleteComplexObjectCommand CreateCompleteComplexCommand( string aCommandData )
	{
		CompleteComplexObjectParameter lCommandParam =
			JsonMapper.ToObject<CompleteComplexObjectParameter>( aCommandData );
		return new CompleteComplexObjectCommand( lCommandParam );
	}

	AddCraneCommand CreateAddCraneCommand( string aCommandData )
	{
		CraneParameters lCommandParam = JsonMapper.ToObject<CraneParameters>( aCommandData );
		return new AddCraneCommand( lCommandParam );
	}

	SetCraneColors CreateSetCraneColorsCommand( string aCommandData )
	{
		CraneColorsParameters lCommandParam = JsonMapper.ToObject<CraneColorsParameters>( aCommandData );
		return new SetCraneColors( lCommandParam );
	}

	/// <summary>
	/// AddCraneLevel and EditCraneLevel read the same CraneLevelParameters; only the edit command
	/// also receives the raw text.
	/// </summary>
	AddCraneLevel CreateAddCraneLevelCommand( string aCommandData )
	{
		CraneLevelParameters lCommandParam = JsonMapper.ToObject<CraneLevelParameters>( aCommandData );
		return new AddCraneLevel( lCommandParam );
	}

	/// <summary>
	/// Passes the raw JSON text alongside the parsed parameter. The EditSettings, UISettings,
	/// InitRiggingUI, EditObject and SetCraneDescription factories do the same.
	/// </summary>
	EditCraneLevelCommand CreateEditCraneLevelCommand( string aCommandData )
	{
		CraneLevelParameters lCommandParam = JsonMapper.ToObject<CraneLevelParameters>( aCommandData );
		return new EditCraneLevelCommand( lCommandParam, aCommandData );
	}

	/// <summary>
	/// Deserializes straight into Settings rather than into a class named as a parameter.
	/// </summary>
	EditSettingsCommand CreateEditSettingsCommand( string aCommandData )
	{
		Settings lCommandParam = JsonMapper.ToObject<Settings>( aCommandData );
		return new EditSettingsCommand( lCommandParam, aCommandData );
	}

	UICommands CreateUICommand( string aCommandData )
	{
		UIParameters lCommandParam = JsonMapper.ToObject<UIParameters>( aCommandData );
		return new UICommands( lCommandParam, aCommandData );
	}

	RiggingUICommands CreateRiggingUI( string aCommandData )
	{
		RiggingUIParameters lCommandParam = JsonMapper.ToObject<RiggingUIParameters>( aCommandData );
		return new RiggingUICommands( lCommandParam, aCommandData );
	}

	/// <summary>
	/// Uses ParametersHelper.ParseObjectParams instead of JsonMapper, as does
	/// CreateEditObjectCommand; the result is typed as BaseObjectSettingsParameter.
	/// </summary>
	AddObjectCommand CreateAddObjectCommand( string aCommandData )
	{
		BaseObjectSettingsParameter lParser = ParametersHelper.ParseObjectParams( aCommandData );
		return new AddObjectCommand( lParser );
	}

	EditObjectCommand CreateEditObjectCommand( string aCommandData )
	{
		BaseObjectSettingsParameter lParser = ParametersHelper.ParseObjectParams( aCommandData );
		return new EditObjectCommand( lParser, aCommandData );
	}

	/// <summary>
	/// Serves the SelectObjectToScale line name and builds a SelectImageToScaleCommand from
	/// SelectImageParameter.
	/// </summary>
	SelectImageToScaleCommand CreateSelectObjectToScaleCommand( string aCommandData )
	{
		SelectImageParameter lCommandParam = JsonMapper.ToObject<SelectImageParameter>( aCommandData );
		return new SelectImageToScaleCommand( lCommandParam );
	}

	AddSkyboxCommand CreateAddSkyboxCommand( string aCommandData )
	{
		SkyboxParameter lCommandParam = JsonMapper.ToObject<SkyboxParameter>( aCommandData );
		return new AddSkyboxCommand( lCommandParam );
	}

	EditIncrementCommand CreateEditIncrementCommand( string aCommandData )
	{
		IncrementParameter lCommandParam = JsonMapper.ToObject<IncrementParameter>( aCommandData );
		return new EditIncrementCommand( lCommandParam );
	}

	/// <summary>
	/// Called only from ParseCommandListForSceneReset.
	/// </summary>
	ResetSceneCommand CreateResetSceneCommand( string aCommandData )
	{
		ResetSceneParameter lCommandParam = JsonMapper.ToObject<ResetSceneParameter>( aCommandData );
		return new ResetSceneCommand( lCommandParam );
	}

	CraneDescriptionCommand CreateCraneDescriptionCommand( string aCommandData )
	{
		CraneDescriptionParameter lCommandParam = JsonMapper.ToObject<CraneDescriptionParameter>( aCommandData );
		return new CraneDescriptionCommand( lCommandParam, aCommandData );
	}

	/// <summary>
	/// Factory method names often differ from the line names they serve; to find the handler for a
	/// line, search the switch by its string rather than by method name.
	/// </summary>
	SettingsMenuCommand CreateSettingsMenuCommand( string aCommandData )
	{
		SettingsMenuParameter lCommandParam = JsonMapper.ToObject<SettingsMenuParameter>( aCommandData );
		return new SettingsMenuCommand( lCommandParam );
	}

	LiftSimulationMenuCommand CreateLiftSimulationMenuCommand( string aCommandData )
	{
		LiftSimulationMenuParameter lCommandParam = JsonMapper.ToObject<LiftSimulationMenuParameter>( aCommandData );
		return new LiftSimulationMenuCommand( lCommandParam );
	}

	TiltUpLiftMenuCommand CreateTiltUpLiftMenuCommand( string aCommandData )
	{
		TiltUpLiftMenuParameter lCommandParam = JsonMapper.ToObject<TiltUpLiftMenuParameter>( aCommandData );
		return new TiltUpLiftMenuCommand( lCommandParam );
	}

	DimensionsMenuCommand CreateDimensionMenuCommand( string aCommandData )
	{
		DimensionsMenuParameter lCommandParam = JsonMapper.ToObject<DimensionsMenuParameter>( aCommandData );
		return new DimensionsMenuCommand( lCommandParam );
	}

	CraneDimensionCommand CreateCraneDimensionCommand( string aCommandData )
	{
		CraneDimensionParameter lCommandParam = JsonMapper.ToObject<CraneDimensionParameter>( aCommandData );
		return new CraneDimensionCommand( lCommandParam );
	}

	LoadDimensionCommand CreateLoadDimensionCommand( string aCommandData )
	{
		LoadDimensionParameter lCommandParam = JsonMapper.ToObject<LoadDimensionParameter>( aCommandData );
		return new LoadDimensionCommand( lCommandParam );
	}

	ObstructionDimensionCommand CreateObstructionDimensionCommand( string aCommandData )
	{
		ObstructionDimensionParameter lCommandParam =
			JsonMapper.ToObject<ObstructionDimensionParameter>( aCommandData );
		return new ObstructionDimensionCommand( lCommandParam );
	}

	OtherDimensionsCommand CreateOtherDimensionCommand( string aCommandData )
	{
		OtherDimensionsParameter lCommandParam = JsonMapper.ToObject<OtherDimensionsParameter>( aCommandData );
		return new OtherDimensionsCommand( lCommandParam );
	}

	/// <summary>
	/// The three search-setup pages each have their own parameter and command class, and the
	/// SearchSetupPg1, Pg2 and Pg3 line names map one to one onto these three factories.
	/// </summary>
	SearchSetupPg1PanelCommand CreateSearchSetupPg1MenuCommand( string aCommandData )
	{
		SearchSetupPg1PanelParameter lCommandParam = JsonMapper.ToObject<SearchSetupPg1PanelParameter>( aCommandData );
		return new SearchSetupPg1PanelCommand( lCommandParam );
	}

	SearchSetupPg2PanelCommand CreateSearchSetupPg2MenuCommand( string aCommandData )
	{
		SearchSetupPg2PanelParameter lCommandParam = JsonMapper.ToObject<SearchSetupPg2PanelParameter>( aCommandData );
		return new SearchSetupPg2PanelCommand( lCommandParam );
	}

	SearchSetupPg3PanelCommand CreateSearchSetupPg3MenuCommand( string aCommandData )
	{
		SearchSetupPg3PanelParameter lCommandParam = JsonMapper.ToObject<SearchSetupPg3PanelParameter>( aCommandData );
		return new SearchSetupPg3PanelCommand( lCommandParam );
	}

	SearchResultCommand CreateSearchResultMenuCommand( string aCommandData )
	{
		SearchResultParameter lCommandParam = JsonMapper.ToObject<SearchResultParameter>( aCommandData );
		return new SearchResultCommand( lCommandParam );
	}

	CraneConfigurationMenuCommand CreateCraneConfigurationMenuCommand( string aCommandData )
	{
		CraneConfigurationMenuParameter lCommandParam =
			JsonMapper.ToObject<CraneConfigurationMenuParameter>( aCommandData );
		return new CraneConfigurationMenuCommand( lCommandParam );
	}

	QuickCraneSetupCommand CreateQuickCraneSetupMenuCommand( string aCommandData )
	{
		QuickCraneSetupParameter lCommandParam = JsonMapper.ToObject<QuickCraneSetupParameter>( aCommandData );
		return new QuickCraneSetupCommand( lCommandParam );
	}

	/// <summary>
	/// The method shares its name with the type it returns. In the return type and after new, C#
	/// looks up only types, so new AddDimensionCommand builds the command rather than calling this
	/// method. Many factories below use the same naming.
	/// </summary>
	AddDimensionCommand AddDimensionCommand( string aCommandData )
	{
		AddDimensionParameter lCommandParam = JsonMapper.ToObject<AddDimensionParameter>( aCommandData );
		return new AddDimensionCommand( lCommandParam );
	}

	LoadMenuCommand CreateLoadMenuCommand( string aCommandData )
	{
		LoadMenuParameter lCommandParam = JsonMapper.ToObject<LoadMenuParameter>( aCommandData );
		return new LoadMenuCommand( lCommandParam );
	}

	TopAndBottomBarCommand CreateTopAndBottomBarCommand( string aCommandData )
	{
		TopAndBottomBarParameter lCommandParam = JsonMapper.ToObject<TopAndBottomBarParameter>( aCommandData );
		return new TopAndBottomBarCommand( lCommandParam );
	}

	LoadChartCommand LoadChartCommand( string aCommandData )
	{
		LoadChartParameter commandParameter = JsonMapper.ToObject<LoadChartParameter>( aCommandData );
		return new LoadChartCommand( commandParameter );
	}

	MultiCraneLiftCommand MultiCraneLiftCommand( string aCommandData )
	{
		MultiCraneLiftParameter commandParameter = JsonMapper.ToObject<MultiCraneLiftParameter>( aCommandData );
		return new MultiCraneLiftCommand( commandParameter );
	}

	LiftSummaryCommand LiftSummaryCommand( string aCommandData )
	{
		LiftSummaryParameter commandParameter = JsonMapper.ToObject<LiftSummaryParameter>( aCommandData );
		return new LiftSummaryCommand( commandParameter );
	}

	RiggingHardwareCommand RiggingHardwareCommand( string aCommandData )
	{
		RiggingHardwareParameter commandParameter = JsonMapper.ToObject<RiggingHardwareParameter>( aCommandData );
		return new RiggingHardwareCommand( commandParameter );
	}

	PrintSetupCommand PrintSetupCommand( string aCommandData )
	{
		PrintSetupParameter commandParameter = JsonMapper.ToObject<PrintSetupParameter>( aCommandData );
		return new PrintSetupCommand( commandParameter );
	}

	PrintCaptureCommand PrintCaptureCommand( string aCommandData )
	{
		PrintCaptureParameter commandParameter = JsonMapper.ToObject<PrintCaptureParameter>( aCommandData );
		return new PrintCaptureCommand( commandParameter );
	}

	CraneMatMenuCommand CreateMatsMenuCommand( string aCommandData )
	{
		CraneMatMenuParameter lCommandParam = JsonMapper.ToObject<CraneMatMenuParameter>( aCommandData );
		return new CraneMatMenuCommand( lCommandParam );
	}

	DeleteDimensionCommand DeleteDimensionCommand( string aCommandData )
	{
		DeleteDimensionParameter lCommandParam = JsonMapper.ToObject<DeleteDimensionParameter>( aCommandData );
		return new DeleteDimensionCommand( lCommandParam );
	}

	/// <summary>
	/// Serves the SetLoadCommand line name but builds a LoadTypeCommand from LoadTypeParameter.
	/// </summary>
	LoadTypeCommand SetLoadCommand( string aCommandData )
	{
		LoadTypeParameter lCommandParam = JsonMapper.ToObject<LoadTypeParameter>( aCommandData );
		return new LoadTypeCommand( lCommandParam );
	}

	SetRiggingTypeCommand SetRiggingTypeCommand( string aCommandData )
	{
		SetRiggingTypeParameter lCommandParam = JsonMapper.ToObject<SetRiggingTypeParameter>( aCommandData );
		return new SetRiggingTypeCommand( lCommandParam );
	}

	QuickLiftSetupPg1Command QuickLiftSetupPg1Command( string aCommandData )
	{
		QuickLiftSetupPg1Parameter lCommandParam = JsonMapper.ToObject<QuickLiftSetupPg1Parameter>( aCommandData );
		return new QuickLiftSetupPg1Command( lCommandParam );
	}

	QuickLiftSetupPg2Command QuickLiftSetupPg2Command( string aCommandData )
	{
		QuickLiftSetupPg2Parameter lCommandParam = JsonMapper.ToObject<QuickLiftSetupPg2Parameter>( aCommandData );
		return new QuickLiftSetupPg2Command( lCommandParam );
	}

	QuickLiftSetupPg3Command QuickLiftSetupPg3Command( string aCommandData )
	{
		QuickLiftSetupPg3Parameter lCommandParam = JsonMapper.ToObject<QuickLiftSetupPg3Parameter>( aCommandData );
		return new QuickLiftSetupPg3Command( lCommandParam );
	}

	QuickLiftSetupPg4Command QuickLiftSetupPg4Command( string aCommandData )
	{
		QuickLiftSetupPg4Parameter lCommandParam = JsonMapper.ToObject<QuickLiftSetupPg4Parameter>( aCommandData );
		return new QuickLiftSetupPg4Command( lCommandParam );
	}

	/// <summary>
	/// Serves the QuickLiftSetupPg5 line name, which, unlike pages 1 to 4, has no Command suffix in
	/// the file text.
	/// </summary>
	QuickLiftSetupPg5Command QuickLiftSetupPg5Command( string aCommandData )
	{
		QuickLiftSetupPg5Parameter lCommandParam = JsonMapper.ToObject<QuickLiftSetupPg5Parameter>( aCommandData );
		return new QuickLiftSetupPg5Command( lCommandParam );
	}

	/// <summary>
	/// Serves the SearchStatusCommand line name and builds a SearchResultsProgressCommand.
	/// </summary>
	SearchResultsProgressCommand SearchStatusCommand( string aCommandData )
	{
		SearchResultsProgressParameter lCommandParam =
			JsonMapper.ToObject<SearchResultsProgressParameter>( aCommandData );
		return new SearchResultsProgressCommand( lCommandParam );
	}

	ImportLiftPlanCommand ImportLiftPlanCommand( string aCommandData )
	{
		ImportLiftPlanParameter lCommandParam = JsonMapper.ToObject<ImportLiftPlanParameter>( aCommandData );
		return new ImportLiftPlanCommand( lCommandParam );
	}

	LiftPlanInfoCommand LiftPlanInfoCommand( string aCommandData )
	{
		LiftPlanInfoParameter lCommandParams = JsonMapper.ToObject<LiftPlanInfoParameter>( aCommandData );
		return new LiftPlanInfoCommand( lCommandParams );
	}

	AdvancedLiftSetupPg3Command AdvancedLiftSetupPg3Command( string aCommandData )
	{
		AdvancedLiftSetupPg3Parameter lCommandParams = JsonMapper.ToObject<AdvancedLiftSetupPg3Parameter>( aCommandData );
		return new AdvancedLiftSetupPg3Command( lCommandParams );
	}

	AdvancedLiftSetupPg4Command AdvancedLiftSetupPg4Command( string aCommandData )
	{
		AdvancedLiftSetupPg4Parameter lCommandParams = JsonMapper.ToObject<AdvancedLiftSetupPg4Parameter>( aCommandData );
		return new AdvancedLiftSetupPg4Command( lCommandParams );
	}

	CustomRiggingCommand CustomRiggingCommand( string aCommandData )
	{
		CustomRiggingParameter lCommandParams = JsonMapper.ToObject<CustomRiggingParameter>( aCommandData );
		return new CustomRiggingCommand( lCommandParams );
	}

	CraneLoadCommand CraneLoadCommand( string aCommandData )
	{
		CraneLoadParameter lCommandParams = JsonMapper.ToObject<CraneLoadParameter>( aCommandData );
		return new CraneLoadCommand( lCommandParams );
	}

	ImportRiggingCommand ImportRiggingCommand( string aCommandData )
	{
		ImportRiggingParameter lCommandParam = JsonMapper.ToObject<ImportRiggingParameter>( aCommandData );
		return new ImportRiggingCommand( lCommandParam );
	}

	ImportSketchCommand ImportSketchCommand( string aCommandData )
	{
		ImportSketchParameter lCommandParam = JsonMapper.ToObject<ImportSketchParameter>( aCommandData );
		return new ImportSketchCommand( lCommandParam );
	}

	ExportPlanCommand ExportPlanCommand( string aCommandData )
	{
		ExportPlanParameter lCommandParam = JsonMapper.ToObject<ExportPlanParameter>( aCommandData );
		return new ExportPlanCommand( lCommandParam );
	}

	SnapShotCommand SnapShotCommand( string aCommandData )
	{
		SnapShotParameter lCommandParam = JsonMapper.ToObject<SnapShotParameter>( aCommandData );
		return new SnapShotCommand( lCommandParam );
	}

	VideoSnapShotCommand VideoSnapShotCommand( string aCommandData )
	{
		VideoSnapShotParameter lCommandParam = JsonMapper.ToObject<VideoSnapShotParameter>( aCommandData );
		return new VideoSnapShotCommand( lCommandParam );
	}

	ShareLiftPlanCommand ShareLiftPlanCommand( string aCommandData )
	{
		ShareLiftPlanParameter lCommandParam = JsonMapper.ToObject<ShareLiftPlanParameter>( aCommandData );
		return new ShareLiftPlanCommand( lCommandParam );
	}

	SupportEmailCommand SupportEmailCommand( string aCommandData )
	{
		SupportEmailParameter lCommandParam = JsonMapper.ToObject<SupportEmailParameter>( aCommandData );
		return new SupportEmailCommand( lCommandParam );
	}

	WorksheetDataCommand WorksheetDataCommand( string aCommandData )
	{
		WorksheetDataParameter lParams = JsonMapper.ToObject<WorksheetDataParameter>( aCommandData );
		return new WorksheetDataCommand( lParams );
	}

	CurrentWorksheetCommand CurrentWorksheetCommand( string aCommandData )
	{
		CurrentWorksheetParameter lParams = JsonMapper.ToObject<CurrentWorksheetParameter>( aCommandData );
		return new CurrentWorksheetCommand( lParams );
	}

	ResetWorksheetCommand ResetWorksheetCommand( string aCommandData )
	{
		ResetWorksheetParameter lParams = JsonMapper.ToObject<ResetWorksheetParameter>( aCommandData );
		return new ResetWorksheetCommand( lParams );
	}

	TiltUpOpeningsCommand TiltUpOpeningsCommand( string aCommandData )
	{
		TiltUpOpeningsParameter lParams = JsonMapper.ToObject<TiltUpOpeningsParameter>( aCommandData );
		return new TiltUpOpeningsCommand( lParams );
	}

	ObjectImageCommand ObjectImageCommand( string aCommandData )
	{
		ObjectImageParameter lParams = JsonMapper.ToObject<ObjectImageParameter>( aCommandData );
		return new ObjectImageCommand( lParams );
	}

	BuildingSettingsCommand BuildingSettingsCommand( string aCommandData )
	{
		BuildingSettingParameter lParams = JsonMapper.ToObject<BuildingSettingParameter>( aCommandData );
		return new BuildingSettingsCommand( lParams );
	}

	SearchChooseCraneCommand SearchChooseCraneCommand( string aCommandData )
	{
		SearchChooseCraneParameter lParams = JsonMapper.ToObject<SearchChooseCraneParameter>( aCommandData );
		return new SearchChooseCraneCommand( lParams );
	}

	AccountPreferencesCommand AccountPreferencesCommand( string aCommandData )
	{
		AccountPreferencesParameter lParams = JsonMapper.ToObject<AccountPreferencesParameter>( aCommandData );
		return new AccountPreferencesCommand( lParams );
	}

	/// <summary>
	/// Serves the LatestVersionCommand line name and builds an AppVersionCommand.
	/// </summary>
	AppVersionCommand LatestVersionCommand( string aCommandData )
	{
		AppVersionParameter lParams = JsonMapper.ToObject<AppVersionParameter>( aCommandData );
		return new AppVersionCommand( lParams );
	}

	PurchasedObjectsCommand PurchasedObjects( string aCommandData )
	{
		PurchasedObjectsParameter lParams = JsonMapper.ToObject<PurchasedObjectsParameter>( aCommandData );
		return new PurchasedObjectsCommand( lParams );
	}

	JobsiteInfoCommand JobsiteInfoCommand( string aCommandData )
	{
		JobsiteInfoParameter lParams = JsonMapper.ToObject<JobsiteInfoParameter>( aCommandData );

		return new JobsiteInfoCommand( lParams );
	}

	/// <summary>
	/// Serves the CraneDisplaySettingsEdited line name.
	/// </summary>
	CraneDisplaySettingsCommand CraneDisplaySettingsCommand( string aCommandData )
	{
		CraneDisplaySettingsParameter lParams = JsonMapper.ToObject<CraneDisplaySettingsParameter>( aCommandData );
		return new CraneDisplaySettingsCommand( lParams );
	}

	/// <summary>
	/// Only the command is built here; the Sketchpad search-settings request for
	/// UpdateCraneLiftRadius lines is made in the switch, not in this factory.
	/// </summary>
	UpdateCraneLiftRadiusCommand UpdateCraneLiftRadiusCommand( string commandData )
	{
		UpdateCraneLiftRadiusParameter lParams = JsonMapper.ToObject<UpdateCraneLiftRadiusParameter>( commandData );
		return new UpdateCraneLiftRadiusCommand( lParams );
	}

	UpdateCraneCapacityCommand UpdateCraneCapacityCommand( string commandData )
	{
		UpdateCraneCapacityParameter lParams = JsonMapper.ToObject<UpdateCraneCapacityParameter>( commandData );
		return new UpdateCraneCapacityCommand( lParams );
	}

	/// <summary>
	/// Serves the LVCabName line name.
	/// </summary>
	LVCabNameCommand GetLVCabNameCommand( string aCommandData )
	{
		LVCabNameParameter lParams = JsonMapper.ToObject<LVCabNameParameter>( aCommandData );
		return new LVCabNameCommand( lParams );
	}

	void SearchSettingsCommand( string commandData )
	{
		SearchSettingsParameter lParams = JsonMapper.ToObject<SearchSettingsParameter>( commandData );
		new SearchSettingsCommand( lParams ).Execute();
	}

	/// <summary>
	/// Serves the AppSettings line name. Lines named EditAppSettings are ignored by the switch and
	/// never reach this factory.
	/// </summary>
	EditAppSettingsCommand EditAppSettingsCommand( string commandData )
	{
		AppSettingsParameter lParams = JsonMapper.ToObject<AppSettingsParameter>( commandData );
		return new EditAppSettingsCommand( lParams );
	}

	/// <summary>
	/// Serves EditAccountPreferencesAppSettings lines and builds an
	/// AccountPreferencesAppSettingsCommand from the matching parameter type.
	/// </summary>
	AccountPreferencesAppSettingsCommand EditAccountPreferencesAppSettingsCommand( string commandData )
	{
		AccountPreferencesAppSettingsParameter lParams = JsonMapper.ToObject<AccountPreferencesAppSettingsParameter>( commandData );
		return new AccountPreferencesAppSettingsCommand( lParams );
	}
}
