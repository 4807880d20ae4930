// Stand-in for EnviroTime (Enviro sky and weather asset): the sky's clock, as plain values.
using System;

[Serializable]
public class EnviroTime
{
    public enum TimeProgressMode
    {
        None,
        SystemTime
    }

    public TimeProgressMode ProgressTime = TimeProgressMode.None;
    public int Days;
    internal float Hours = 12f;

    internal float GetTimeOfDay()
    {
        return ProgressTime == TimeProgressMode.SystemTime ? (float)DateTime.Now.TimeOfDay.TotalHours : Hours;
    }

    internal void SetTimeOfDay(float hours)
    {
        Hours = Math.Clamp(hours, 0f, 24f);
    }

    // 12.5 -> "12:30"
    internal string GetTimeString()
    {
        int minutes = (int)Math.Round(GetTimeOfDay() * 60f) % (24 * 60);
        return (minutes / 60).ToString("00") + ":" + (minutes % 60).ToString("00");
    }
}
