/*
 * Geocodes a street address through the Google Geocoding web service and centres an OnlineMaps map
 * on the first match. It also logs the map's visible width in kilometres whenever the zoom
 * changes. Awake finds the map and tile-set components among the children before OnEnable uses
 * them. OnEnable subscribes to zoom changes, starts a lookup and logs the starting width. The
 * lookup coroutine builds the request URL, waits for the response and parses it with JsonUtility.
 * When there is at least one result, it stores that result in Location and then moves the map.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Networking;
using UnityEngine.Events;
using System;
using System.Collections.Generic;

public partial class OnlineMapTest : MonoBehaviour
{
    public string GoogleApiKey = "YOUR_GOOGLE_API_KEY";
    public GoogleMapLocation Location;
    public OnlineMaps onlineMap;
    public OnlineMapsTileSetControl tileSet;

    private void Awake()
    {
        onlineMap = GetComponentInChildren<OnlineMaps>();
        tileSet = GetComponentInChildren<OnlineMapsTileSetControl>();
    }

    private void OnEnable()
    {
        onlineMap.OnChangeZoom += ZoomChanged;
        SearchAddress("100 Example Street Springfield");
        ZoomChanged();
    }

    /// <summary>
    /// Logs the width the map now shows, in kilometres.
    /// </summary>
    public void ZoomChanged()
    {
        Debug.Log("Map width: " + GetSize().ToString("0.###") + " km");
    }

    public void SearchAddress(string Address = "100 Example Street Springfield")
    {
        StartCoroutine(GeocodeAddress(Address));
    }

    float GetSize()
    {
        double tlx, tly, brx, bry;
        onlineMap.GetCorners(out tlx, out tly, out brx, out bry);
        // Averages the great-circle lengths of the top and bottom edges, because at different
        // latitudes the same longitude span covers different distances.
        return ((float)HaversineDistance(tly, tlx, tly, brx) + (float)HaversineDistance(bry, tlx, bry, brx)) / 2;
    }

    /// <summary>
    /// Returns the great-circle distance in kilometres between two points given in degrees, using
    /// an Earth radius of 6371 km. For example, two equator points one degree of longitude apart
    /// give about 111.2 km.
    /// </summary>
    public double HaversineDistance(double lat1, double lon1, double lat2, double lon2)
    {
        //  R is earths radius
        double R = 6371;
        double changeInLatitude = (lat2 - lat1) * (Math.PI / 180.0f);
        double changeInLongitude = (lon2 - lon1) * (Math.PI / 180.0f);
        lat1 = lat1 * (System.Math.PI / 180.0f);
        lat2 = lat2 * (System.Math.PI / 180.0f);

        double a = System.Math.Sin(changeInLatitude / 2) * System.Math.Sin(changeInLatitude / 2) +
                    System.Math.Sin(changeInLongitude / 2) * System.Math.Sin(changeInLongitude / 2) * System.Math.Cos(lat1) * System.Math.Cos(lat2);
        double c = 2 * System.Math.Atan2(System.Math.Sqrt(a), System.Math.Sqrt(1 - a));
        return R * c;
    }

    public IEnumerator GeocodeAddress(string Address)
    {
        if (!String.IsNullOrEmpty(Address))
        {
            // Only spaces are swapped for plus signs in the query string; other characters go into
            // the URL unchanged.
            string address = Address.Replace(" ", "+");
            string uri = string.Format("https://maps.googleapis.com/maps/api/geocode/json?address={0}&key={1}", address, GoogleApiKey);
            yield return null;
            using (UnityWebRequest webRequest = UnityWebRequest.Get(uri))
            {
                yield return webRequest.SendWebRequest();
                GoogleGeocodeJSON.GoogleGeocodeResponse Converted_JSON = JsonUtility.FromJson<GoogleGeocodeJSON.GoogleGeocodeResponse>(webRequest.downloadHandler.text);
                // An empty result list ends the coroutine without touching Location or the map.
                if (Converted_JSON.results.Count == 0)
                    yield break;

                Location = new GoogleMapLocation();
                Location.address = Converted_JSON.results[0].formatted_address;
                Location.latitude = (float)Converted_JSON.results[0].geometry.location.lat;
                Location.longitude = (float)Converted_JSON.results[0].geometry.location.lng;
                // The arguments go longitude first, then latitude, with a fixed zoom of 17.5.
                onlineMap.SetPositionAndZoom(Location.longitude, Location.latitude, 17.5f);
            }
        }
    }
}
