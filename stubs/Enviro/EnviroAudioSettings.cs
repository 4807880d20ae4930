// Stand-in for the Enviro asset's audio settings: the ambient and weather sound volumes, as plain values (no sound is played).
using System;

[Serializable]
public class EnviroAudioSettings
{
    public float ambientSFXVolume = 0.5f;
    public float weatherSFXVolume = 1f;
}
