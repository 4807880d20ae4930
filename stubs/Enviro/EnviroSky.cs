// Stand-in for EnviroSky (Enviro sky and weather asset): the sky's clock and cloud values; nothing is rendered.
using UnityEngine;

public class EnviroSky : MonoBehaviour
{
    public static EnviroSky instance;

    public EnviroTime GameTime = new EnviroTime();
    public EnviroCloudSettings cloudsSettings = new EnviroCloudSettings();
    public Vector3 cloudAnim;
    public Vector2 cloudAnimNonScaled;
    private int volumeCloudsQuality;

    private void Awake()
    {
        instance = this;
    }

    public float GetTimeOfDay()
    {
        return GameTime.GetTimeOfDay();
    }

    public void ApplyVolumeCloudsQualityPreset(int preset)
    {
        volumeCloudsQuality = preset;
    }

    // Maps value from the range [from1, to1] onto [from2, to2], e.g. Remap(12, 0, 24, -1, 1) = 0.
    public float Remap(float value, float from1, float to1, float from2, float to2)
    {
        return (value - from1) / (to1 - from1) * (to2 - from2) + from2;
    }
}
