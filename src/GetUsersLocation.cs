using System.Collections;
using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Looks the user's location up from the IP location service that RealWeather keys with
/// LOC_API_KEY, and keeps the last latitude and longitude for the weather request.
/// </summary>
public class GetUsersLocation
{
    const string API_BASE_URL = "api.ipstack.com/check?access_key=";

    public float lat;
    public float lon;

    private string apiKey = "";

    public void setAPIKey(string key)
    {
        apiKey = key;
    }

    /// <summary>
    /// Requests the location; on success hands the reply to successCallback, on an error only logs
    /// it, as RealWeather does for the weather.
    /// </summary>
    public IEnumerator getUserLatLon(System.Action<UserLocationData> successCallback)
    {
        using (UnityWebRequest req = UnityWebRequest.Get(API_BASE_URL + apiKey))
        {
            yield return req.SendWebRequest();

            if (req.isNetworkError || req.isHttpError)
            {
                Debug.Log("An error occured while retrieving the location. ERROR: " + req.error);
            }
            else
            {
                successCallback(JsonUtility.FromJson<UserLocationData>(req.downloadHandler.text));
            }
        }
    }
}
