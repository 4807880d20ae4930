// Stand-in for EnviroSkyMgr (Enviro sky and weather asset): holds the chosen weather, effect switches and the clock (the sky's, when one is in the scene); nothing is rendered or played.
using UnityEngine;

public class EnviroSkyMgr : MonoBehaviour
{
    public static EnviroSkyMgr instance;

    public GameObject Player;
    public Camera Camera;
    public EnviroAudioSettings AudioSettings = new EnviroAudioSettings();
    public bool useParticleClouds;
    public bool useVolumeClouds;
    public bool useFlatClouds;
    public bool useVolumeLighting;
    public bool useSunShafts;
    public bool useMoonShafts;
    private readonly EnviroTime ownTime = new EnviroTime();
    private EnviroWeatherPreset currentWeather;

    private EnviroTime Clock
    {
        get { return EnviroSky.instance != null ? EnviroSky.instance.GameTime : ownTime; }
    }

    private void Awake()
    {
        instance = this;
    }

    public void ChangeWeather(EnviroWeatherPreset preset)
    {
        currentWeather = preset;
    }

    public void ChangeWeatherInstant(EnviroWeatherPreset preset)
    {
        currentWeather = preset;
    }

    public void SetTimeProgress(EnviroTime.TimeProgressMode mode)
    {
        Clock.ProgressTime = mode;
    }

    public float GetTimeOfDay()
    {
        return Clock.GetTimeOfDay();
    }

    public void SetTimeOfDay(float hours)
    {
        Clock.SetTimeOfDay(hours);
    }

    public string GetTimeString()
    {
        return Clock.GetTimeString();
    }
}
