using System;
using LitJson;
using UnityEngine;

/// <summary>
/// Holds the user's settings (units, ground, sky, grid, shadows, clearances ...) and the app
/// settings (dimension, clearance and rigging line and text looks). ChangeSettings applies the
/// settings to the scene: the sky and the ground, the shadows flag, and it tells the grid and the
/// measurements when the units or the grid changed.
/// </summary>
public class SettingsManager : IXTELIXSingleton<SettingsManager>
{
    public enum UnitType
    {
        IMPERIAL,
        METRIC
    }

    /// <summary>
    /// Raised after the units changed, with the new units.
    /// </summary>
    public static event Action<Units> OnUnitsChanged;

    /// <summary>
    /// Raised after the grid's display, spacing or size changed.
    /// </summary>
    public static event Action OnGridSettingsChanged;

    /// <summary>
    /// Null until the first settings arrive.
    /// </summary>
    public Settings CurrentSettings;
    public AppSettingsParameter CurrentAppSettings = new AppSettingsParameter();

    /// <summary>
    /// The settings before the last edit, kept by the edit commands.
    /// </summary>
    public Settings mOldSettings;
    public AppSettingsParameter mOldAppSettings;

    /// <summary>
    /// Set once a crane search gave results in this session.
    /// </summary>
    public bool hasSearchResults;

    private string mAppliedGrid;
    private int mAppliedUnits = -1;

    public Units CurrentUnits
    {
        get { return CurrentSettings != null ? (Units)CurrentSettings.Units : Units.IMPERIAL_DECIMAL; }
    }

    public bool ShowLoadChartRadius
    {
        get { return CurrentSettings != null && CurrentSettings.ShowLoadChartRadius; }
    }

    /// <summary>
    /// Makes aSettings the current settings and applies them; the events are raised only for
    /// what differs from the settings applied before.
    /// </summary>
    public void ChangeSettings(Settings aSettings)
    {
        if (aSettings == null)
        {
            return;
        }
        CurrentSettings = aSettings;

        GlobalSettings.showShadows = aSettings.Shadows;

        SkyboxHandler t_Sky = FindObjectOfType<SkyboxHandler>();
        if (t_Sky != null)
        {
            t_Sky.SetSkyBox(aSettings.Sky, false);
        }
        TerrainHandler t_Terrain = FindObjectOfType<TerrainHandler>();
        if (t_Terrain != null)
        {
            t_Terrain.SelectTexture(aSettings.Ground);
        }

        if (aSettings.Units != mAppliedUnits)
        {
            mAppliedUnits = aSettings.Units;
            OnUnitsChanged?.Invoke((Units)aSettings.Units);
        }

        string t_Grid = aSettings.ShowGrid + "|" + aSettings.ShowGridLabels + "|" + aSettings.GridSpacing + "|"
            + aSettings.ShowJobsiteOrigin + "|" + aSettings.ShowJobsiteOriginY + "|"
            + (aSettings.GridSize != null ? aSettings.GridSize.x + "," + aSettings.GridSize.y : "");
        if (t_Grid != mAppliedGrid)
        {
            mAppliedGrid = t_Grid;
            OnGridSettingsChanged?.Invoke();
        }
    }

    public void SetAppSettings(AppSettingsParameter aAppSettings)
    {
        if (aAppSettings != null)
        {
            CurrentAppSettings = aAppSettings;
        }
    }

    /// <summary>
    /// The crane display settings (such as ShowLoadChartRadius) are part of the settings: the
    /// fields the crane display parameter carries are written into the current settings.
    /// </summary>
    public void SetCraneDisplaySettings(AbstractParameter aDisplaySettings)
    {
        if (aDisplaySettings == null)
        {
            return;
        }
        object t_Settings = CurrentSettings ?? new Settings();
        JsonUtil.PopulateObject(ref t_Settings, JsonMapper.ToJson(aDisplaySettings));
        CurrentSettings = t_Settings as Settings;
    }
}
