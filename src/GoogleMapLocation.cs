using System;

/// <summary>
/// A place found by OnlineMapTest's geocoding: its formatted address and its coordinates in
/// degrees.
/// </summary>
[Serializable]
public class GoogleMapLocation
{
    public string address;
    public float latitude;
    public float longitude;
}
