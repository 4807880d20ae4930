// Stand-in for the Enviro asset's cloud settings: the wind direction the clouds drift in, as plain values.
using System;

[Serializable]
public class EnviroCloudSettings
{
    public float cloudsWindDirectionX = 1f;
    public float cloudsWindDirectionY = 1f;
}
