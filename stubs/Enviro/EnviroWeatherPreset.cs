// Stand-in for EnviroWeatherPreset (Enviro sky and weather asset): a named weather set in the inspector; no effects are drawn.
using UnityEngine;

public class EnviroWeatherPreset : ScriptableObject
{
}
