/*
 * Each frame, in the editor too, writes EnviroSky cloud offsets from its time of day and wind
 * direction.
 */
using UnityEngine;

[ExecuteInEditMode]
public class EnviroCloudsAnimateWithTime : MonoBehaviour
{
    private void Update()
    {
        // Nothing to drive until an EnviroSky instance exists.
        if (EnviroSky.instance == null)
            return;

        float timeOfDayMin = EnviroSky.instance.Remap(EnviroSky.instance.GetTimeOfDay(), 0f, 24f, -1, 1f);
        // Total hours, e.g. day 2 at 06:00 gives 6 + 48 = 54, so the unscaled offset keeps growing
        // across days.
        float timeOfDayTotal = EnviroSky.instance.GetTimeOfDay() + (EnviroSky.instance.GameTime.Days * 24);
        EnviroSky.instance.cloudAnim = new Vector3(timeOfDayMin * EnviroSky.instance.cloudsSettings.cloudsWindDirectionX, (timeOfDayMin) * -1f,
            timeOfDayMin * EnviroSky.instance.cloudsSettings.cloudsWindDirectionY);
        EnviroSky.instance.cloudAnimNonScaled = new Vector2(timeOfDayTotal * EnviroSky.instance.cloudsSettings.cloudsWindDirectionX,
            timeOfDayTotal * EnviroSky.instance.cloudsSettings.cloudsWindDirectionY);
    }
}
