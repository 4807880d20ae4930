/*
 * Adds a weather-and-wind settings panel to the runtime editor. It exposes properties that are
 * saved through PlayerPrefsUtil and bound to inspector editors, and each editor's end-edit
 * listener pushes the new value to the Enviro sky manager or to the scene's WindTarget components.
 * Showing weather loads a separate weather scene additively, waits for its WeatherManager, and
 * applies the saved selection. Hiding weather unloads that scene and turns the editor's own sun
 * light back on. Init must run first, because it builds the editor bindings, the listeners and the
 * wind state.
 */
using Battlehub.RTCommon;
using Battlehub.Utils;
using GalraTix;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Rendering;
using System;
using System.Linq;
using TMPro;

namespace Battlehub.RTEditor
{
    /// <summary>
    /// Panel whose bound properties read and write PlayerPrefs, so the choices survive between
    /// sessions. The handlers below apply those values to the running weather and wind systems.
    /// </summary>
    public class WeatherPanel : PanelManager
    {
        /// <summary>
        /// First child of the SettingsManager instance, captured in Init. It is hidden while the
        /// weather scene is loaded and shown again after that scene unloads.
        /// </summary>
        GameObject Sun_LightObject;

        private WeatherManager weatherManager;
        /// <summary>
        /// Assigning a non-null manager initialises it and its realWeather (with this panel as
        /// argument). It then reapplies the saved particle-cloud, flat-cloud and both SFX settings.
        /// Those handlers do nothing while ShowWeather is false.
        /// </summary>
        private WeatherManager WeatherManager
        {
            get => weatherManager;
            set
            {
                weatherManager = value;
                if (weatherManager != null)
                {
                    weatherManager.Init();
                    weatherManager.realWeather.Init(this);

                    OnParticleCloudsChanged();
                    OnFlatCloudsChanged();
                    OnAmbientSFXVolumeChanged();
                    OnWeatherSFXVolumeChanged();
                }
            }
        }

        public GameObject currentWeatherContainer;

        public TextMeshProUGUI locationText;
        public TextMeshProUGUI tempText;
        public TextMeshProUGUI descriptionText;
        public Slider sliderTime;
        public TextMeshProUGUI timeText;

        private bool showWeather = true;
        /// <summary>
        /// Not persisted. Init sets it from whether a WeatherManager exists, and every Enviro
        /// handler checks it before touching the sky.
        /// </summary>
        public bool ShowWeather
        {
            get => showWeather;
            set
            {
                showWeather = value;
            }
        }

        private WeatherSelections weatherSelection = WeatherSelections.CLOUDY;
        /// <summary>
        /// The getter reads the stored int, with CLOUDY as the fallback, so the backing field is
        /// not what callers see. The value is saved as the enum's integer, so reordering
        /// WeatherSelections changes how existing saved choices are read.
        /// </summary>
        public WeatherSelections WeatherSelection
        {
            get => (WeatherSelections)PlayerPrefsUtil.GetInt("WeatherSelection", (int)WeatherSelections.CLOUDY);
            set
            {
                weatherSelection = value;
                PlayerPrefsUtil.SetInt("WeatherSelection", (int)value);
            }
        }

        /// <summary>
        /// Read from PlayerPrefs with MEDIUM as the fallback. The same integer is also passed to
        /// Enviro as the volume-cloud preset index.
        /// </summary>
        private WeatherQualityEnums weatherQuality = WeatherQualityEnums.MEDIUM;
        public WeatherQualityEnums WeatherQuality
        {
            get => (WeatherQualityEnums)PlayerPrefsUtil.GetInt("WeatherQuality", (int)WeatherQualityEnums.MEDIUM);
            set
            {
                weatherQuality = value;
                PlayerPrefsUtil.SetInt("WeatherQuality", (int)value);
            }
        }

        /// <summary>
        /// Order matters: OnWeatherQualityChanged casts these to int, so LOWEST is preset 0 and
        /// ULTRA is preset 4, and the saved preference holds the same number.
        /// </summary>
        public enum WeatherQualityEnums
        {
            LOWEST,
            LOW,
            MEDIUM,
            HIGH,
            ULTRA
        }

        /// <summary>
        /// Declaration order fixes the integers stored under the "WeatherSelection" key.
        /// CURRENT_WEATHER is the only value that switches time to system time and hides the time
        /// slider.
        /// </summary>
        public enum WeatherSelections
        {
            CLEAR_SKY,
            CURRENT_WEATHER,
            CLOUDY,
            LIGHT_RAIN,
            HEAVY_RAIN,
            STORMY,
            LIGHT_SNOW,
            HEAVY_SNOW
        }

        private bool particleClouds = true;
        /// <summary>
        /// Like the bool settings that follow, the getter uses the field only as the default when
        /// no key is saved. The setter writes both the field and the preference.
        /// </summary>
        public bool ParticleClouds
        {
            get => PlayerPrefsUtil.GetBool("ParticleClouds", particleClouds);
            set
            {
                particleClouds = value;
                PlayerPrefsUtil.SetBool("ParticleClouds", value);
            }
        }

        private bool volumeClouds = false;
        public bool VolumeClouds
        {
            get => PlayerPrefsUtil.GetBool("VolumeClouds", volumeClouds);
            set
            {
                volumeClouds = value;
                PlayerPrefsUtil.SetBool("VolumeClouds", value);
            }
        }

        private bool flatClouds = true;
        public bool FlatClouds
        {
            get => PlayerPrefsUtil.GetBool("FlatClouds", flatClouds);
            set
            {
                flatClouds = value;
                PlayerPrefsUtil.SetBool("FlatClouds", value);
            }
        }

        private bool volumeLighting = false;
        public bool VolumeLighting
        {
            get => PlayerPrefsUtil.GetBool("VolumeLighting", volumeLighting);
            set
            {
                volumeLighting = value;
                PlayerPrefsUtil.SetBool("VolumeLighting", value);
            }
        }

        private bool sunShafts = false;
        public bool SunShafts
        {
            get => PlayerPrefsUtil.GetBool("SunShafts", sunShafts);
            set
            {
                sunShafts = value;
                PlayerPrefsUtil.SetBool("SunShafts", value);
            }
        }

        private bool moonShafts = false;
        public bool MoonShafts
        {
            get => PlayerPrefsUtil.GetBool("MoonShafts", moonShafts);
            set
            {
                moonShafts = value;
                PlayerPrefsUtil.SetBool("MoonShafts", value);
            }
        }

        private bool ambientSFXVolume = true;
        /// <summary>
        /// The saved flag is turned into a volume by OnAmbientSFXVolumeChanged: 0.1 when on, 0 when
        /// off.
        /// </summary>
        public bool AmbientSFXVolume
        {
            get => PlayerPrefsUtil.GetBool("AmbientSFXVolume", ambientSFXVolume);
            set
            {
                ambientSFXVolume = value;
                PlayerPrefsUtil.SetBool("AmbientSFXVolume", value);
            }
        }

        private bool weatherSFXVolume = true;
        public bool WeatherSFXVolume
        {
            get => PlayerPrefsUtil.GetBool("WeatherSFXVolume", weatherSFXVolume);
            set
            {
                weatherSFXVolume = value;
                PlayerPrefsUtil.SetBool("WeatherSFXVolume", value);
            }
        }

        [SerializeField]
        private BoolEditor m_ShowWeather;
        [SerializeField]
        private EnumEditor m_WeatherSelection;
        [SerializeField]
        private EnumEditor m_WeatherQuality;
        [SerializeField]
        private BoolEditor m_ParticleClouds;
        [SerializeField]
        private BoolEditor m_VolumeClouds;
        [SerializeField]
        private BoolEditor m_FlatClouds;
        [SerializeField]
        private BoolEditor m_VolumeLighting;
        [SerializeField]
        private BoolEditor m_SunShafts;
        [SerializeField]
        private BoolEditor m_MoonShafts;
        [SerializeField]
        private BoolEditor m_AmbientSFXVolume;
        [SerializeField]
        private BoolEditor m_WeatherSFXVolume;

        #region WIND

        /// <summary>
        /// These three wind editors are not looked up in InitInspectors. They must already be
        /// assigned through their serialized fields before CreateProperties and
        /// SetupInputFieldListeners use them.
        /// </summary>
        [Header("Wind Settings")]
        [SerializeField]
        private BoolEditor m_EnableWind;
        [SerializeField]
        private MphKphFloatEditor m_WindSpeed;
        [SerializeField]
        private FloatEditor m_WindDirection;

        bool enableWind;
        /// <summary>
        /// Not persisted. Init derives it from whether an enabled WindTarget exists in the loaded
        /// scenes.
        /// </summary>
        public bool EnableWind { get => enableWind; set => enableWind = value; }
        float windSpeed;
        /// <summary>
        /// Saved under "WindSpeed" with a fallback of 5. OnWeatherSelectionChanged overwrites it
        /// with a preset per weather type.
        /// </summary>
        public float WindSpeed
        {
            get => PlayerPrefsUtil.GetFloat("WindSpeed", 5f);
            set
            {
                windSpeed = value;
                PlayerPrefsUtil.SetFloat("WindSpeed", value);
            }
        }
        float windDirection;
        /// <summary>
        /// Saved under "WindDirection" with a fallback of 0. Only the CURRENT_WEATHER selection
        /// sets it automatically, from the reported wind degrees.
        /// </summary>
        public float WindDirection
        {
            get => PlayerPrefsUtil.GetFloat("WindDirection", 0f);
            set
            {
                windDirection = value;
                PlayerPrefsUtil.SetFloat("WindDirection", value);
            }
        }

        #endregion

        /// <summary>
        /// Finds each editor by the name of the property it edits, so renaming a property without
        /// renaming its editor entry leaves the field null.
        /// </summary>
        public override void InitInspectors()
        {
            base.InitInspectors();
            m_ShowWeather = FindPropertyEditor(nameof(ShowWeather)) as BoolEditor;
            m_WeatherSelection = FindPropertyEditor(nameof(WeatherSelection)) as EnumEditor;
            m_WeatherQuality = FindPropertyEditor(nameof(WeatherQuality)) as EnumEditor;
            m_ParticleClouds = FindPropertyEditor(nameof(ParticleClouds)) as BoolEditor;
            m_VolumeClouds = FindPropertyEditor(nameof(VolumeClouds)) as BoolEditor;
            m_FlatClouds = FindPropertyEditor(nameof(FlatClouds)) as BoolEditor;
            m_VolumeLighting = FindPropertyEditor(nameof(VolumeLighting)) as BoolEditor;
            m_SunShafts = FindPropertyEditor(nameof(SunShafts)) as BoolEditor;
            m_MoonShafts = FindPropertyEditor(nameof(MoonShafts)) as BoolEditor;
            m_AmbientSFXVolume = FindPropertyEditor(nameof(AmbientSFXVolume)) as BoolEditor;
            m_WeatherSFXVolume = FindPropertyEditor(nameof(WeatherSFXVolume)) as BoolEditor;
        }

        /// <summary>
        /// Binds each editor to its property on this panel. Each binding gets a localization key
        /// and a fallback label text.
        /// </summary>
        public override void CreateProperties()
        {
            base.CreateProperties();
            BHPropertyUtil.CreateProperty(m_ShowWeather, this, Strong.PropertyInfo<WeatherPanel, bool>(x => x.ShowWeather), m_localization, "ID_RTEditor_GalraTixWeatherManager_ShowWeather", "Show Weather: ");
            BHPropertyUtil.CreateProperty(m_WeatherSelection, this, Strong.PropertyInfo<WeatherPanel, WeatherSelections>(x => x.WeatherSelection), m_localization, "ID_RTEditor_GalraTixWeatherManager_WeatherSelection", "Weather Selection: ");
            BHPropertyUtil.CreateProperty(m_WeatherQuality, this, Strong.PropertyInfo<WeatherPanel, WeatherQualityEnums>(x => x.WeatherQuality), m_localization, "ID_RTEditor_GalraTixWeatherManager_WeatherQuality", "Weather Quality: ");
            BHPropertyUtil.CreateProperty(m_ParticleClouds, this, Strong.PropertyInfo<WeatherPanel, bool>(x => x.ParticleClouds), m_localization, "ID_RTEditor_GalraTixWeatherManager_ParticleClouds", "Particle Clouds: ");
            BHPropertyUtil.CreateProperty(m_VolumeClouds, this, Strong.PropertyInfo<WeatherPanel, bool>(x => x.VolumeClouds), m_localization, "ID_RTEditor_GalraTixWeatherManager_VolumeClouds", "Volume Clouds: ");
            BHPropertyUtil.CreateProperty(m_FlatClouds, this, Strong.PropertyInfo<WeatherPanel, bool>(x => x.FlatClouds), m_localization, "ID_RTEditor_GalraTixWeatherManager_FlatClouds", "Flat Clouds: ");
            BHPropertyUtil.CreateProperty(m_VolumeLighting, this, Strong.PropertyInfo<WeatherPanel, bool>(x => x.VolumeLighting), m_localization, "ID_RTEditor_GalraTixWeatherManager_VolumeLighting", "Volume Lighting: ");
            BHPropertyUtil.CreateProperty(m_SunShafts, this, Strong.PropertyInfo<WeatherPanel, bool>(x => x.SunShafts), m_localization, "ID_RTEditor_GalraTixWeatherManager_SunShafts", "Sun Shafts: ");
            BHPropertyUtil.CreateProperty(m_MoonShafts, this, Strong.PropertyInfo<WeatherPanel, bool>(x => x.MoonShafts), m_localization, "ID_RTEditor_GalraTixWeatherManager_MoonShafts", "Moon Shafts: ");
            BHPropertyUtil.CreateProperty(m_AmbientSFXVolume, this, Strong.PropertyInfo<WeatherPanel, bool>(x => x.AmbientSFXVolume), m_localization, "ID_RTEditor_GalraTixWeatherManager_AmbientSFXVolume", "Ambient SFX Volume: ");
            BHPropertyUtil.CreateProperty(m_WeatherSFXVolume, this, Strong.PropertyInfo<WeatherPanel, bool>(x => x.WeatherSFXVolume), m_localization, "ID_RTEditor_GalraTixWeatherManager_WeatherSFXVolume", "Weather SFX Volume: ");

            #region WIND
            BHPropertyUtil.CreateProperty(m_EnableWind, this, Strong.PropertyInfo<WeatherPanel, bool>(x => x.EnableWind), m_localization, "ID_RTEditor_GalraTixWeatherManager_EnableWind", "Enable Wind: ");
            BHPropertyUtil.CreateProperty(m_WindSpeed, this, Strong.PropertyInfo<WeatherPanel, float>(x => x.WindSpeed), m_localization, "ID_RTEditor_GalraTixWeatherManager_WindSpeed", "Wind Speed: ");
            BHPropertyUtil.CreateProperty(m_WindDirection, this, Strong.PropertyInfo<WeatherPanel, float>(x => x.WindDirection), m_localization, "ID_RTEditor_GalraTixWeatherManager_WindDirection", "Wind Direction: ");
            #endregion
        }

        /// <summary>
        /// Order matters: the sun object and the bindings come before the listeners, and the
        /// listeners come before the manager lookup. Assigning the manager fires the cloud and SFX
        /// handlers, which read properties that must already be bound.
        /// </summary>
        public override void Init()
        {
            base.Init();
            // Child index 0 of the SettingsManager instance is taken to be the sun light, which is
            // toggled against the weather scene.
            Sun_LightObject = SettingsManager.Instance.transform.GetChild(0).gameObject;
            CreateProperties();
            SetupInputFieldListeners();
            ClearPanel();

            // The property setter runs here, not just a field store. Because showWeather starts as
            // true, the saved cloud and SFX settings are pushed to Enviro at once when a manager
            // is found.
            WeatherManager = FindObjectOfType<WeatherManager>();

            // If no weather scene is loaded, ShowWeather becomes false, so the Enviro handlers do
            // nothing until the user turns weather on.
            ShowWeather = WeatherManager != null; 

            #region WIND
            // Wind counts as enabled only if a WindTarget exists and is itself enabled.
            // OnEnableWindChanged then fills the target list and shows or hides the speed and
            // direction editors.
            WindTarget windTarget = FindObjectOfType<WindTarget>();
            EnableWind = windTarget != null && windTarget.enabled;
            OnEnableWindChanged();
            #endregion
        }

        public static event Action CurrentWeatherUpdated;

        public void OnDestroy()
        {
        }

        public override void ClearPanel()
        {
            base.ClearPanel();
        }

        public override void UpdatePanel(ObjectDataDisplay _objectDataDisplay)
        {
            base.UpdatePanel(_objectDataDisplay);
        }

        public override void UpdateActiveEditors()
        {
            base.UpdateActiveEditors();
        }

        public override void UpdateEditorValues(bool bTransformOnly = false)
        {
            base.UpdateEditorValues(bTransformOnly);
        }

        /// <summary>
        /// Each handler is attached to the end-edit event of its editor's control, so a value is
        /// applied once editing finishes rather than on every change.
        /// </summary>
        public override void SetupInputFieldListeners()
        {
            base.SetupInputFieldListeners();
            BHPropertyUtil.OnEndEditListenerToToggle(m_ShowWeather.transform, OnShowWeatherChanged);
            BHPropertyUtil.OnEndEditListenerToEnumField(m_WeatherSelection.transform, OnWeatherSelectionChanged);
            BHPropertyUtil.OnEndEditListenerToEnumField(m_WeatherQuality.transform, OnWeatherQualityChanged);
            BHPropertyUtil.OnEndEditListenerToToggle(m_ParticleClouds.transform, OnParticleCloudsChanged);
            BHPropertyUtil.OnEndEditListenerToToggle(m_VolumeClouds.transform, OnVolumeCloudsChanged);
            BHPropertyUtil.OnEndEditListenerToToggle(m_FlatClouds.transform, OnFlatCloudsChanged);
            BHPropertyUtil.OnEndEditListenerToToggle(m_VolumeLighting.transform, OnVolumeLightingChanged);
            BHPropertyUtil.OnEndEditListenerToToggle(m_SunShafts.transform, OnSunShaftsChanged);
            BHPropertyUtil.OnEndEditListenerToToggle(m_MoonShafts.transform, OnMoonShaftsChanged);
            BHPropertyUtil.OnEndEditListenerToToggle(m_AmbientSFXVolume.transform, OnAmbientSFXVolumeChanged);
            BHPropertyUtil.OnEndEditListenerToToggle(m_WeatherSFXVolume.transform, OnWeatherSFXVolumeChanged);

            #region WIND
            BHPropertyUtil.OnEndEditListenerToToggle(m_EnableWind.transform, OnEnableWindChanged);
            BHPropertyUtil.OnEndEditListenerToIF(m_WindSpeed.transform, OnWindSpeedChanged);
            BHPropertyUtil.OnEndEditListenerToIF(m_WindDirection.transform, OnWindDirectionChanged);
            #endregion
        }

        /// <summary>
        /// Re-applies the volume-cloud quality preset from the stored enum. For example, HIGH sends
        /// preset 3.
        /// </summary>
        private void OnWeatherQualityChanged()
        {
            if (ShowWeather)
            {
                // Skipped while weather is hidden. The saved value stays in PlayerPrefs but is not
                // pushed to Enviro when the weather scene loads later.
                EnviroSky.instance.ApplyVolumeCloudsQualityPreset((int)WeatherQuality);
            }
        }

        /// <summary>
        /// Copies the saved flag to Enviro's particle-cloud switch. This handler also runs from the
        /// WeatherManager setter, so a freshly loaded weather scene picks up the saved choice.
        /// </summary>
        private void OnParticleCloudsChanged()
        {
            if (ShowWeather)
            {
                EnviroSkyMgr.instance.useParticleClouds = ParticleClouds;
            }
        }

        private void OnVolumeCloudsChanged()
        {
            if (ShowWeather)
            {
                EnviroSkyMgr.instance.useVolumeClouds = VolumeClouds;
            }
        }

        private void OnFlatCloudsChanged()
        {
            if (ShowWeather)
            {
                EnviroSkyMgr.instance.useFlatClouds = FlatClouds;
            }
        }

        private void OnVolumeLightingChanged()
        {
            if (ShowWeather)
            {
                EnviroSkyMgr.instance.useVolumeLighting = VolumeLighting;
            }
        }

        private void OnSunShaftsChanged()
        {
            if (ShowWeather)
            {
                EnviroSkyMgr.instance.useSunShafts = SunShafts;
            }
        }

        private void OnMoonShaftsChanged()
        {
            if (ShowWeather)
            {
                EnviroSkyMgr.instance.useMoonShafts = MoonShafts;
            }
        }

        /// <summary>
        /// The on/off setting maps to a fixed volume instead of a level. This handler is also
        /// reapplied whenever a WeatherManager is assigned.
        /// </summary>
        private void OnAmbientSFXVolumeChanged()
        {
            if (ShowWeather)
            {
                EnviroSkyMgr.instance.AudioSettings.ambientSFXVolume = AmbientSFXVolume ? 0.1f : 0;
            }
        }

        /// <summary>
        /// On gives a weather-effects volume of 0.3, off gives 0. The value is reapplied on every
        /// WeatherManager assignment.
        /// </summary>
        private void OnWeatherSFXVolumeChanged()
        {
            if (ShowWeather)
            {
                EnviroSkyMgr.instance.AudioSettings.weatherSFXVolume = WeatherSFXVolume ? 0.3f : 0;
            }
        }

        #region WIND
        private void OnGustFrequencyChanged()
        {
            windTargets.ForEach(x => x.SetWind(WindSpeed, WindDirection));
        }

        private void OnGustSpeedChanged()
        {
            windTargets.ForEach(x => x.SetWind(WindSpeed, WindDirection));
        }

        /// <summary>
        /// Sends the current saved speed and direction to every cached wind target. The direction
        /// and speed handlers do the same work, so either edit updates both values on each target.
        /// </summary>
        private void OnWindDirectionChanged()
        {
            windTargets.ForEach(x => x.SetWind(WindSpeed, WindDirection));
        }

        private void OnWindSpeedChanged()
        {
            windTargets.ForEach(x => x.SetWind(WindSpeed, WindDirection));
        }

        /// <summary>
        /// Wind targets found in the scene, cached so that toggling wind does not search every
        /// time. It is filled only when empty after destroyed entries are removed.
        /// </summary>
        private List<WindTarget> windTargets = new List<WindTarget>();

        /// <summary>
        /// With wind on, this enables each target and pushes the saved speed and direction. With
        /// wind off, it disables each target. Either way, the speed and direction editors are shown
        /// only while wind is enabled.
        /// </summary>
        private void OnEnableWindChanged()
        {
            // Unity's overloaded null check drops targets destroyed with an unloaded scene, so the
            // list never holds dead components.
            windTargets?.RemoveAll(x => x == null);
            if (EnableWind)
            {
                // Destroyed targets are dropped first, and the lookup runs only when the list is
                // then empty.
                if (windTargets == null || windTargets.Count == 0)
                    GetWindTargets();
                windTargets.ForEach(x => x.enabled = true);
                windTargets.ForEach(x => x.SetWind(WindSpeed, WindDirection));
            }
            else
            {
                windTargets.ForEach(x => x.enabled = false);
            }

            m_WindSpeed.gameObject.SetActive(EnableWind);
            m_WindDirection.gameObject.SetActive(EnableWind);
        }

        /// <summary>
        /// Returns the PlayerPrefs-backed values, not the last values pushed to the targets.
        /// </summary>
        public (float windSpeed, float dir) GetWindSpeedAndDirection()
        {
            return (WindSpeed, WindDirection);
        }

        void GetWindTargets()
        {
            windTargets = FindObjectsOfType<WindTarget>().ToList();
        }

        List<GameObject> GetLoads()
        {
            var allDescriptions = FindObjectsOfType<Description>();
            var loadDescriptions = new List<GameObject>();

            for (int i = 0; i < allDescriptions.Length; i++)
            {
                if (allDescriptions[i].description != "Load")
                    continue;

                if (allDescriptions[i].transform.parent.GetComponent<Description>() != null)
                    continue;

                loadDescriptions.Add(allDescriptions[i].gameObject);
                continue;
            }

            return loadDescriptions;
        }

        #endregion WIND END

        /// <summary>
        /// Turning weather on loads the weather scene only when no live WeatherManager exists.
        /// Turning it off always starts the unload.
        /// </summary>
        private void OnShowWeatherChanged()
        {
            if (ShowWeather)
            {
                if (WeatherManager == null)
                {
                    // The editor's sun light is hidden before the weather scene starts loading.
                    Sun_LightObject.SetActive(false);
                    StartCoroutine(LoadWeatherScene());
                }
            }
            else
            {
                // WeatherManager is not cleared here. After the unload, Unity's null comparison on
                // the destroyed object reports null, so the next switch-on reloads the scene.
                StartCoroutine(UnLoadWeatherScene());
            }
        }

        /// <summary>
        /// Loads the weather scene alongside the current one, then applies the clear-sky and
        /// saved-selection steps in a fixed order.
        /// </summary>
        IEnumerator LoadWeatherScene()
        {
            AsyncOperation asyncLoad = SceneManager.LoadSceneAsync(Scenes._GalraTixWeather.ToString(), LoadSceneMode.Additive);
            while (!asyncLoad.isDone)
            {
                yield return null;
            }
            // Completion of the load alone is not waited on as proof the manager exists. The loop
            // polls each frame until a WeatherManager can be found.
            while (FindObjectOfType<WeatherManager>() == null)
            {
                yield return null;
            }
            // Goes through the property setter, so both Init calls and the saved cloud and SFX
            // settings run before any weather is set.
            WeatherManager = FindObjectOfType<WeatherManager>();

            // One frame passes after initialisation before the first weather call.
            yield return null;

            WeatherManager.ClearSky();

            // Clear sky is set first, then after one second the saved selection is applied through
            // the same handler the enum editor uses.
            yield return new WaitForSeconds(1);
            OnWeatherSelectionChanged();
        }

        /// <summary>
        /// Waits for the weather scene to finish unloading before restoring the editor's sun light
        /// and trilight ambient mode.
        /// </summary>
        IEnumerator UnLoadWeatherScene()
        {
            AsyncOperation asyncLoad = SceneManager.UnloadSceneAsync(Scenes._GalraTixWeather.ToString());
            while (!asyncLoad.isDone)
            {
                yield return null;
            }
            // Restores the lighting the editor uses without the weather scene. These two steps run
            // only after the unload completes.
            Sun_LightObject.SetActive(true);
            RenderSettings.ambientMode = AmbientMode.Trilight;
        }

        /// <summary>
        /// Returns early with no manager, so changing the selection while weather is hidden only
        /// saves the choice. The time setup runs first, then the switch applies the weather and its
        /// wind preset.
        /// </summary>
        private void OnWeatherSelectionChanged()
        {
            if (WeatherManager == null)
            {
                return;
            }

            // Current weather follows system time and shows the live-weather readout. Every other
            // choice freezes time and shows the manual time slider.
            if (WeatherSelection == WeatherSelections.CURRENT_WEATHER)
            {
                currentWeatherContainer.SetActive(true);
                EnviroSkyMgr.instance.SetTimeProgress(EnviroTime.TimeProgressMode.SystemTime);
                sliderTime.gameObject.SetActive(false);

                // The time text is updated through the delayer with a zero delay, not set right
                // away.
                IXTELIXSingleton<FunctionDelayer>.Instance.DelayFunction(() =>
                   timeText.text = EnviroSkyMgr.instance.GetTimeString(), 0);

                // Sets the time of day to the value Enviro already reports.
                EnviroSkyMgr.instance.SetTimeOfDay(EnviroSkyMgr.instance.GetTimeOfDay());
            }
            else
            {
                currentWeatherContainer.SetActive(false);
                sliderTime.gameObject.SetActive(true);
                EnviroSkyMgr.instance.SetTimeProgress(EnviroTime.TimeProgressMode.None);

                // After the delayer's 1 delay, time is set to 0.5 of the slider. ChangeTime
                // multiplies that by 24, giving 12 hours.
                IXTELIXSingleton<FunctionDelayer>.Instance.DelayFunction(() => ChangeTime(0.5f), 1);
            }

            // Each branch applies a preset and stores a wind speed. For example, HEAVY_RAIN stores
            // 10 under "WindSpeed". The stored values reach wind targets only the next time a wind
            // handler calls SetWind.
            switch (WeatherSelection)
            {
                case WeatherSelections.CLEAR_SKY:
                    WeatherManager.ClearSky();
                    WindSpeed = 1;
                    break;
                case WeatherSelections.CURRENT_WEATHER:
                    WeatherManager.realWeather.SetCurrentWeather();
                    // Takes the reported wind degrees and speed from realWeather's current data,
                    // which SetCurrentWeather is called just before to prepare.
                    WindDirection = WeatherManager.realWeather.currentWeather.wind.deg;
                    WindSpeed = (float)WeatherManager.realWeather.currentWeather.wind.speed;
                    break;
                case WeatherSelections.CLOUDY:
                    WeatherManager.Cloudy();
                    WindSpeed = 5;
                    break;
                case WeatherSelections.LIGHT_RAIN:
                    WeatherManager.LightRain();
                    WindSpeed = 5;
                    break;
                case WeatherSelections.HEAVY_RAIN:
                    WeatherManager.HeavyRain();
                    WindSpeed = 10;
                    break;
                case WeatherSelections.STORMY:
                    WeatherManager.Stormy();
                    WindSpeed = 15;
                    break;
                case WeatherSelections.LIGHT_SNOW:
                    WeatherManager.LightSnow();
                    WindSpeed = 5;
                    break;
                case WeatherSelections.HEAVY_SNOW:
                    WeatherManager.HeavySnow();
                    WindSpeed = 10;
                    break;
            }
        }

        /// <summary>
        /// Negative slider values are clamped to 0 before the fraction is turned into hours. For
        /// example, a value of 0.25 sets 6 hours (0.25 × 24).
        /// </summary>
        public void ChangeTimeSlider()
        {
            if (ShowWeather)
            {
                if (sliderTime.value < 0)
                    sliderTime.value = 0;
                // The slider holds a fraction of a day, so it is multiplied by 24 to get the hour
                // value Enviro expects.
                EnviroSkyMgr.instance.SetTimeOfDay(sliderTime.value * 24);
                timeText.text = EnviroSkyMgr.instance.GetTimeString();
            }
        }

        /// <summary>
        /// Moves the slider to the given day fraction and applies it as hours.
        /// OnWeatherSelectionChanged calls this with 0.5, which gives 12 hours.
        /// </summary>
        public void ChangeTime(float newTime)
        {
            if (ShowWeather)
            {
                sliderTime.value = newTime;
                EnviroSkyMgr.instance.SetTimeOfDay(sliderTime.value * 24);
                timeText.text = EnviroSkyMgr.instance.GetTimeString();
            }
        }

        private void SetCurrentWeather()
        {
            if (WeatherManager == null)
            {
                return;
            }
            WeatherManager.realWeather.SetCurrentWeather();
        }

        private void ClearSky()
        {
            if (WeatherManager == null)
            {
                return;
            }
            WeatherManager.ClearSky();
        }

        private void Cloudy()
        {
            if (WeatherManager == null)
            {
                return;
            }
            WeatherManager.Cloudy();
        }

        private void LightRain()
        {
            if (WeatherManager == null)
            {
                return;
            }
            WeatherManager.LightRain();
        }

        private void HeavyRain()
        {
            if (WeatherManager == null)
            {
                return;
            }
            WeatherManager.HeavyRain();
        }

        private void Stormy()
        {
            if (WeatherManager == null)
            {
                return;
            }
            WeatherManager.Stormy();
        }

        private void LightSnow()
        {
            if (WeatherManager == null)
            {
                return;
            }
            WeatherManager.LightSnow();
        }

        private void HeavySnow()
        {
            if (WeatherManager == null)
            {
                return;
            }
            WeatherManager.HeavySnow();
        }
    }
}
