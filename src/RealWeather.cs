using System.Collections;
using System.Text;
using TMPro;
using UnityEngine;
using UnityEngine.Networking;
using Battlehub.RTEditor;
using static Battlehub.RTEditor.WeatherPanel;

public class RealWeather : MonoBehaviour {
    [SerializeField]
    public string WEATHER_API_KEY = "";
    public string LOC_API_KEY = "";
    public bool getLocationOnStart = true; //sets if we should get the users location from the API's location service

    /// <summary>
    /// units=metric makes main.temp arrive in Celsius, which currentTempC and celsToFer rely on.
    /// The trailing "&amp;" lets each builder append its first parameter directly.
    /// </summary>
    const string API_BASE_URL = "api.openweathermap.org/data/2.5/weather?units=metric&";
    GetUsersLocation userLocInstance = new GetUsersLocation();

    public int tempF;
    public int tempC;
    public string tempFString;
    public string tempCString;
    public int weatherCode;
    public int simpleWeatherCode;
    public string fullDescription;
    public string shortDescription;

    public TextMeshProUGUI locationText;
    public TextMeshProUGUI tempText;
    public TextMeshProUGUI descriptionText;
    private WeatherPanel GalraTixWeatherManager { get; set; }

    [HideInInspector]
    public WeatherData currentWeather;     //public read-only access to current weather data

    void Start() {
        if(getLocationOnStart)
        {
            StartCoroutine(userLocInstance.getUserLatLon((UserLocationData data) => storeUsersLatLon(data)));     //Get the users location
        }

        // The weather request runs whatever getLocationOnStart says, because
        // getUsersWeatherGenerator waits for its own location lookup first.
        getUsersWeather((WeatherData _data) => updateWeather(_data));     //Update weather data for current location
    }

    public void Init(WeatherPanel _GalraTixWeatherManager){
        GalraTixWeatherManager = _GalraTixWeatherManager;
    }

    //How you can update the weather to display the users weather info
    public void updateWeather(WeatherData wxData)
    {
        // The panel text changes only after Init has supplied a panel and it is showing
        // CURRENT_WEATHER. currentWeather is stored in every case, so it always holds the latest
        // result.
        if (GalraTixWeatherManager != null && GalraTixWeatherManager.WeatherSelection == WeatherSelections.CURRENT_WEATHER)
        {
            GalraTixWeatherManager.locationText.text = "Location: Current Location";
            GalraTixWeatherManager.tempText.text = wxData.currentTempF.ToString() + "°F / " + wxData.currentTempC.ToString() + "°C";
            GalraTixWeatherManager.descriptionText.text = "Description:" + wxData.currentWeather;
            GalraTixWeatherManager.WindSpeed = (float)wxData.wind.speed;
            GalraTixWeatherManager.WindDirection = wxData.wind.deg;
        }

        currentWeather = wxData;
    }
    
    public void SetCurrentWeather()
    {
        getUsersWeather((WeatherData _data) => updateWeather(_data));
    }

    #region Get Weather Coroutines
    /// <summary>
    /// Gets the users weather based on the location returned by the location service.
    /// </summary>
    /// <param name="successCallback">Place your weatherupdate function</param>
    public void getUsersWeather(System.Action<WeatherData> successCallback)
    {
        // The key has to be set before the coroutine starts, because the location lookup inside it
        // runs straight away.
        userLocInstance.setAPIKey(LOC_API_KEY);
        StartCoroutine(getUsersWeatherGenerator((WeatherData _data) => successCallback(_data)));
    }

    //Calling a sepearte Generator because we need this to be done first if we want to update the Users LatLon
    IEnumerator getUsersWeatherGenerator(System.Action<WeatherData> successCallback)
    {
        // Waiting here makes sure lat and lon are filled in before they are read on the next line.
        yield return StartCoroutine(userLocInstance.getUserLatLon((UserLocationData data) => storeUsersLatLon(data)));
        getWeatherFromLatLon(userLocInstance.lat, userLocInstance.lon, (WeatherData _data) => successCallback(_data));
    }

    /// <summary>
    /// Stores the returned Latitude and Longitude data from the location service.
    /// </summary>
    /// <param name="data">The UserLocationData values returned from the location service</param>
    void storeUsersLatLon(UserLocationData data)
    {
        userLocInstance.lat = data.latitude;
        userLocInstance.lon = data.longitude;
    }

    /// <summary>
    /// Gets weather information based on a zip code, optionally with a country code.
    /// </summary>
    /// <param name="zip">The zip code</param>
    /// <param name="country">ISO Country code - United States = "US"</param>
    public void getWeatherFromZip(string zip, string country, System.Action<WeatherData> successCallback)
    {
        string url = API_BASE_URL + "zip=" + zip;

        // With an empty country only the zip is sent. Otherwise the query becomes "zip,country",
        // for example "10001,US".
        if (country != "")
        {
            url = url + "," + country;
        }
        StartCoroutine(getWeather(url, (WeatherData _data) => successCallback(_data)));
    }

    /// <summary>
    /// Gets weather information based on the City Name. Pass it along with a 2 letter ISO Country Code.
    /// </summary>
    /// <param name="cityName">The city you want to get the weather for</param>
    /// <param name="country">The string version of the 2 letter ISO Country code. Example: New York would be "US"</param>
    public void getWeatherFromCityName(string cityName, string country, System.Action<WeatherData> successCallback)
    {
        string url = API_BASE_URL + "q=" + cityName;

        if (country != "")
        {
            url = url + "," + country;
        }
        StartCoroutine(getWeather(url, (WeatherData _data) => successCallback(_data)));
    }

    /// <summary>
    /// Gets weather information based on a cities id. You can download a JSON City List from OpenWeather that will provide ID's
    /// </summary>
    /// <param name="cityID">The ID of the city you want to get the weather for.</param>
    public void getWeatherFromCityID(string cityID, System.Action<WeatherData> successCallback)
    {
        string url = API_BASE_URL + "id=" + cityID;
        StartCoroutine(getWeather(url, (WeatherData _data) => successCallback(_data)));
    }

    /// <summary>
    /// Gets weather information based on latitude and londitude cordinates
    /// </summary>
    /// <param name="lat">Latitude</param>
    /// <param name="lon">Longitude</param>
    public void getWeatherFromLatLon(float lat, float lon, System.Action<WeatherData> successCallback)
    {
        // Coordinates out of range are logged and the callback is never called, so the caller gets
        // no reply.
        if (lat < -90 || lat > 90 || lon < -180 || lon > 180)
        {
            Debug.Log("Lat must be in the range of -90 to 90 and Lon must be in the range of -180 to 180.");
            return;
        }

        // The invariant culture keeps a dot as the decimal separator. A comma culture would send
        // "51,5" and split the value inside the query.
        string url = API_BASE_URL + "lat=" + lat.ToString(System.Globalization.CultureInfo.InvariantCulture) + "&lon=" + lon.ToString(System.Globalization.CultureInfo.InvariantCulture);
        StartCoroutine(getWeather(url, (WeatherData _data) => successCallback(_data)));
    }

    IEnumerator getWeather(string url, System.Action<WeatherData> successCallback)
    {
        print(url);
        // The key is appended here and not in the URL builders, so every query ends with
        // "&appid=".
        using (UnityWebRequest req = UnityWebRequest.Get(url + "&appid=" + WEATHER_API_KEY))
        {
            yield return req.SendWebRequest();

            while (!req.isDone)
                yield return null;

            // On a network error or an HTTP error only a log line is written and successCallback
            // is not invoked.
            if (req.isNetworkError)
            {
                Debug.Log("An error occured while retrieving the weather. ERROR: " + req.error);
            }
            else
            {
                byte[] result = req.downloadHandler.data;
                string resultsString = Encoding.Default.GetString(result);

                if (req.isHttpError)
                {
                    Debug.Log("An error was returned from the weather service\n: " + resultsString);
                }
                else
                {
                    WeatherData wxData = JsonUtility.FromJson<WeatherData>(resultsString);
                    // Convert.ToInt16 rounds to the nearest whole number, with halves going to the
                    // even one: 21.5 becomes 22 and 22.5 becomes 22.
                    wxData.currentTempC = System.Convert.ToInt16(wxData.main.temp);
                    wxData.currentTempF = System.Convert.ToInt16(celsToFer(wxData.main.temp));
                    // Only the first condition in the list is used for the description and the
                    // codes.
                    wxData.currentWeather = wxData.weather[0].description;
                    tempF = System.Convert.ToInt16(wxData.currentTempF);
                    tempC = System.Convert.ToInt16(wxData.currentTempC);
                    tempFString = tempF.ToString() + "°";
                    tempCString = tempC.ToString() + "°";
                    fullDescription = wxData.currentWeather;
                    shortDescription = getShortDescription(wxData.weather[0].id);
                    weatherCode = wxData.weather[0].id;
                    simpleWeatherCode = getSimpleWeatherCode(weatherCode);
                    // A WeatherManager component must sit on the same GameObject, or this call
                    // throws before the callback runs.
                    GetComponent<WeatherManager>().SetWeatherConditionByCode(weatherCode);

                    // Called last, so the public fields and the WeatherManager already hold the
                    // new values when the callback runs.
                    successCallback(wxData);
                }
            }
        }
    }

    double celsToFer(double val)
    {
        // For example, 25 °C gives 25 * 9 / 5 + 32 = 77 °F.
        return ((val * 9 / 5) + 32);
    }

    //IDs are controlled by openweathermap.org and can vary beteen datasets and over time.
    //This will give you a quick rough simple description that should mostly match the full description.
    string getShortDescription(int wxID)
    {
        // An id outside every range returns an empty string. For example, 502 gives "Rain" and 800
        // gives "Clear".
        string shortDescription = "";
        if (wxID >= 200 && wxID <= 232)
        {
            shortDescription = "Thunderstorm";
        }
        else if (wxID >= 300 && wxID <= 531)
        {
            shortDescription = "Rain";
        }
        else if (wxID >= 600 && wxID <= 622)
        {
            shortDescription = "Snow";
        }
        else if (wxID >= 701 && wxID <= 781)
        {
            shortDescription = "Haze";
        }
        else if (wxID == 800)
        {
            shortDescription = "Clear";
        }
        else if (wxID >= 801 && wxID <= 804)
        {
            shortDescription = "Cloudy";
        }

        return shortDescription;
    }

    //IDs are controlled by openweathermap.org and can vary beteen datasets and over time.
    //This will give you the level of weather so you can apply what ever weather you want based on the categorical weather code
    int getSimpleWeatherCode(int wxID)
    {
        // Clear (800) and any unmatched id both give 0, so 0 does not tell them apart. For
        // example, 502 gives 3 and 803 gives 8.
        int simpleCode = 0;
        if (wxID >= 200 && wxID <= 232)
        {
            simpleCode = 2;
        }
        else if (wxID >= 300 && wxID <= 531)
        {
            simpleCode = 3;
        }
        else if (wxID >= 600 && wxID <= 622)
        {
            simpleCode = 6;
        }
        else if (wxID >= 701 && wxID <= 781)
        {
            simpleCode = 7;
        }
        else if (wxID == 800)
        {
            simpleCode = 0;
        }
        else if (wxID >= 801 && wxID <= 804)
        {
            simpleCode = 8;
        }

        return simpleCode;
    }
    #endregion
}

public class UserLocationData
{
    public string ip;
    public string continent_code;
    public string continent_name;
    public string country_code;
    public string country_name;
    public string region_code;
    public string region_name;
    public string city;
    public string zip;
    public float latitude;
    public float longitude;
    public string country_flag;
    public bool is_eu;
}

/// <summary>
/// JsonUtility matches fields by name, so these names must equal the response keys. The currentTemp
/// and currentWeather fields are filled in after parsing.
/// </summary>
public class WeatherData
{
    public Coords coord;
    public System.Collections.Generic.List<WeatherOverview> weather;
    public WeatherDetails main;
    public int visibility;
    public WindDetails wind;
    public CloudDetails clouds;
    public long dt;
    public LocationInfo sys;
    public int id;
    public string name;
    public int cod;

    public double currentTempF;
    public double currentTempC;
    public string currentWeather;

    /// <summary>
    /// Nested types need Serializable or JsonUtility leaves them unfilled.
    /// </summary>
    [System.Serializable]
    public class Coords
    {
        public double lon;      //Longitude
        public double lat;      //Latitude
    }

    [System.Serializable]
    public class WeatherDetails
    {
        public double temp;         //Temperature in Celsius
        public int pressure;        //Amoount of atmospheric pressure
        public int humidity;        //humidity as a percentage 
        public double temp_min;     //Minimum temperature varieance in Celsius
        public double temp_max;     //Maximum temperature varieance in Celsius
    }

    [System.Serializable]
    public class WeatherOverview
    {
        public int id;     //Weather condition ID
        public string main;         //Simple description of the weather conditions ie cliudy, rain, snow, etc
        public string description;  //More detailed description
        public string icon;         //Not used but located here the icon id to use

    }

    [System.Serializable]
    public class WindDetails
    {
        public double speed;    //Wind speed in m/s
        public int deg;         //Wind diretion in degrees
    }

    [System.Serializable]
    public class LocationInfo
    {
        public int type;        //This is an internal OpenWeather parameter type
        public int id;          //This is an internal OpenWeather parameter ID
        public double message;  //This is an internal OpenWeather parameter message. Shall be a double though the type in their documentation is unknown
        public string country;  //Two letter 'Alpha 2' code of country the data corresponds to, if a value is returned matching a contry that doesn't match the ciy we requested then we got the wrong city id
        public long sunrise;    //UNIX timestamp for Sunrise
        public long sunset;     //UNIX timestamp for Sunset
    }

    [System.Serializable]
    public class CloudDetails
    {
        public double speed;
        public int deg;
    }
}
