using System;
using System.Collections.Generic;

/// <summary>
/// The shape of the geocoding service's JSON reply that OnlineMapTest reads with JsonUtility:
/// field names equal the reply's keys, and only the parts read are declared.
/// </summary>
public static class GoogleGeocodeJSON
{
    [Serializable]
    public class GoogleGeocodeResponse
    {
        public List<Result> results = new List<Result>();
    }

    [Serializable]
    public class Result
    {
        public string formatted_address;
        public Geometry geometry;
    }

    [Serializable]
    public class Geometry
    {
        public Location location;
    }

    [Serializable]
    public class Location
    {
        public double lat;
        public double lng;
    }
}
