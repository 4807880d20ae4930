/*
 * Turns numeric weather condition codes and a few named commands into preset changes on the Enviro
 * sky manager. Init points the sky manager's player and camera at the VR camera rig.
 * SetWeatherConditionByCode maps single-digit short codes to five general presets and each listed
 * three-digit code to its own preset, all assigned in the Inspector. Any code without a case
 * leaves the weather as it is. The named methods, such as Stormy or SandStorm, reuse the same
 * preset fields; two of them switch through ChangeWeatherInstant and the rest through
 * ChangeWeather.
 */
using AlmostEngine.Screenshot;
using GalraTix;
using UnityEngine;

public class WeatherManager : MonoBehaviour
{
    public RealWeather realWeather;
    public Light nonVRSun;

    /// <summary>
    /// The short codes 0, 3, 6, 7 and 8 in SetWeatherConditionByCode pick these presets, and
    /// ClearSky also uses clearSkyShortCode.
    /// </summary>
    [Header("Short Weather Conditions")]
    public EnviroWeatherPreset clearSkyShortCode;
    public EnviroWeatherPreset rainShortCode;
    public EnviroWeatherPreset snowShortCode;
    public EnviroWeatherPreset hazeShortCode;
    public EnviroWeatherPreset cloudyShortCode;


    /// <summary>
    /// Each field below is picked by the one three-digit code noted beside it. A field left
    /// unassigned in the Inspector is handed on as null when its code arrives.
    /// </summary>
    [Header("Detailed Conditions")]
    //200-232: thunderstorms.
    public EnviroWeatherPreset thunderstormLightRain;//200: thunderstorm with light rain.
    public EnviroWeatherPreset thunderstormRain;//201: thunderstorm with rain.
    public EnviroWeatherPreset thunderstormHeavyRain;//202: thunderstorm with heavy rain.
    public EnviroWeatherPreset lightThunderstorm;//210: light thunderstorm.
    public EnviroWeatherPreset thunderstorm;//211: thunderstorm.
    public EnviroWeatherPreset heavyThunderstorm;//212: heavy thunderstorm.
    public EnviroWeatherPreset raggedThunderstorm;//221: ragged thunderstorm.
    public EnviroWeatherPreset thunderstormLightDrizzle;//230: thunderstorm with light drizzle.
    public EnviroWeatherPreset thunderstormDrizzle;//231: thunderstorm with drizzle.
    public EnviroWeatherPreset thunderstormHeavyDrizzle;//232: thunderstorm with heavy drizzle.


    // 300-321: drizzle.
    public EnviroWeatherPreset lightIntensityDrizzle;//300: light intensity drizzle.
    public EnviroWeatherPreset drizzle;//301: drizzle.
    public EnviroWeatherPreset heavyIntensityDrizzle;//302: heavy intensity drizzle.
    public EnviroWeatherPreset lightIntensityDrizzleRain;//310: light intensity drizzle rain.
    public EnviroWeatherPreset drizzleRain;//311: drizzle rain.
    public EnviroWeatherPreset heavyIntensityDrizzleRain;//312: heavy intensity drizzle rain.
    public EnviroWeatherPreset showerRainDrizzle;//313: shower rain and drizzle.
    public EnviroWeatherPreset heavyShowerRainDrizzle;//314: heavy shower rain and drizzle.
    public EnviroWeatherPreset showerDrizzle;//321: shower drizzle.


    // 500-531: rain.
    public EnviroWeatherPreset lightRain;//500: light rain.
    public EnviroWeatherPreset moderateRain;//501: moderate rain.
    public EnviroWeatherPreset heavyIntensityRain;//502: heavy intensity rain.
    public EnviroWeatherPreset veryHeavyRain;//503: very heavy rain.
    public EnviroWeatherPreset extremeRain;//504: extreme rain.
    public EnviroWeatherPreset freezingRain;//511: freezing rain.
    public EnviroWeatherPreset lightIntensityShowerRain;//520: light intensity shower rain.
    public EnviroWeatherPreset showerRain;//521: shower rain.
    public EnviroWeatherPreset heavyIntensityShowerRain;//522: heavy intensity shower rain.
    public EnviroWeatherPreset raggedShowerRain;//531: ragged shower rain.


    // 600-622: snow.
    public EnviroWeatherPreset lightSnow;//600: light snow.
    public EnviroWeatherPreset snow;//601: Snow.
    public EnviroWeatherPreset heavySnow;//602: Heavy snow.
    public EnviroWeatherPreset sleet;//611: Sleet.
    public EnviroWeatherPreset showerSleet;//612: shower sleet.
    public EnviroWeatherPreset lightRainSnow;//615: light rain and snow.
    public EnviroWeatherPreset rainSnow;//616: Rain and snow
    public EnviroWeatherPreset lightShowerSnow;//620: light shower snow.
    public EnviroWeatherPreset showerSnow;//621: shower snow.
    public EnviroWeatherPreset heavyShowerSnow;//622: heavy shower snow.


    // 700-781: atmosphere.
    public EnviroWeatherPreset mist;//701: mist.
    public EnviroWeatherPreset smoke;//711: smoke.
    public EnviroWeatherPreset haze;//721: haze.
    public EnviroWeatherPreset sandDustWhirls;//731: sand/dust whirls.
    public EnviroWeatherPreset fog;//741: fog.
    public EnviroWeatherPreset sand;//751: sand.
    public EnviroWeatherPreset dust;//761: dust.
    public EnviroWeatherPreset volcanicAsh;//762: volcanic ash.
    public EnviroWeatherPreset squalls;//771: squalls.
    public EnviroWeatherPreset tornado;//781: tornado.


    // 800: Clear sky.
    public EnviroWeatherPreset clearSky;//800: Clear sky.
    // 801-804: Clouds.
    public EnviroWeatherPreset scatteredClouds;//801: Few clouds.
    public EnviroWeatherPreset fewClouds;//802: Scattered clouds.
    public EnviroWeatherPreset brokenClouds;//803: Broken clouds
    public EnviroWeatherPreset overcastClouds;//804: Overcast clouds.

    /// <summary>
    /// Needs LVManager.Instance with a VrCameraController: the controller's GameObject becomes the
    /// sky manager's player, and the Camera on its myHMD becomes the sky camera.
    /// </summary>
    public void Init()
    {
        EnviroSkyMgr.instance.Player = LVManager.Instance.VrCameraController.gameObject;
        // If myHMD carries no Camera, GetComponent returns null and that null is assigned as it
        // is.
        EnviroSkyMgr.instance.Camera = LVManager.Instance.VrCameraController.myHMD.GetComponent<Camera>();
    }

    /// <summary>
    /// Codes are matched exactly, not by range, so 205 or 250 hit no case and the call does
    /// nothing. Every matched case uses ChangeWeather, never the instant variant.
    /// </summary>
    public void SetWeatherConditionByCode(int code)
    {
        // Literals such as 00, 03 and 06 are plain decimal ints in C#, so those cases match 0, 3
        // and 6. Codes 1, 2, 4 and 5 have no case.
        switch (code)
        {
            //Personal Weather Condition Codes
            // 0 Clear
            case 00:
                EnviroSkyMgr.instance.ChangeWeather(clearSkyShortCode);
                break;
            //3 Rain
            case 03:
                // Short code 3 uses the general rain preset, independent of the 500-series rain
                // fields.
                EnviroSkyMgr.instance.ChangeWeather(rainShortCode);
                break;
            //6 Snow
            case 06:
                // Short code 6 uses the general snow preset, separate from the 600-series snow
                // fields.
                EnviroSkyMgr.instance.ChangeWeather(snowShortCode);
                break;
            // 7 haze
            case 07:
                // Short code 7 uses hazeShortCode, not the haze field that code 721 picks.
                EnviroSkyMgr.instance.ChangeWeather(hazeShortCode);
                break;
            // 8 cloudy
            case 8:
                // Short code 8 is written without a leading zero but matches just like the others;
                // it uses cloudyShortCode, which is separate from the 801–804 cloud fields.
                EnviroSkyMgr.instance.ChangeWeather(cloudyShortCode);
                break;

            //Wheather Codes
            //200-232 thunderstorm
            case 200:
                // Ten thunderstorm codes are handled. Values in the gaps, such as 203–209 or
                // 213–220, change nothing.
                EnviroSkyMgr.instance.ChangeWeather(thunderstormLightRain);
                break;
            case 201:
                EnviroSkyMgr.instance.ChangeWeather(thunderstormRain);
                break;
            case 202:
                EnviroSkyMgr.instance.ChangeWeather(thunderstormHeavyRain);
                break;
            case 210:
                EnviroSkyMgr.instance.ChangeWeather(lightThunderstorm);
                break;
            case 211:
                EnviroSkyMgr.instance.ChangeWeather(thunderstorm);
                break;
            case 212:
                EnviroSkyMgr.instance.ChangeWeather(heavyThunderstorm);
                break;
            case 221:
                EnviroSkyMgr.instance.ChangeWeather(raggedThunderstorm);
                break;
            case 230:
                EnviroSkyMgr.instance.ChangeWeather(thunderstormLightDrizzle);
                break;
            case 231:
                EnviroSkyMgr.instance.ChangeWeather(thunderstormDrizzle);
                break;
            case 232:
                EnviroSkyMgr.instance.ChangeWeather(thunderstormHeavyDrizzle);
                break;
            //300–321: drizzle.
            case 300:
                // Nine drizzle codes are handled: 300–302, 310–314 and 321.
                EnviroSkyMgr.instance.ChangeWeather(lightIntensityDrizzle);
                break;
            case 301:
                EnviroSkyMgr.instance.ChangeWeather(drizzle);
                break;
            case 302:
                EnviroSkyMgr.instance.ChangeWeather(heavyIntensityDrizzle);
                break;
            case 310:
                EnviroSkyMgr.instance.ChangeWeather(lightIntensityDrizzleRain);
                break;
            case 311:
                EnviroSkyMgr.instance.ChangeWeather(drizzleRain );
                break;
            case 312:
                EnviroSkyMgr.instance.ChangeWeather(heavyIntensityDrizzleRain);
                break;
            case 313:
                EnviroSkyMgr.instance.ChangeWeather(showerRainDrizzle);
                break;
            case 314:
                EnviroSkyMgr.instance.ChangeWeather(heavyShowerRainDrizzle);
                break;
            case 321:
                EnviroSkyMgr.instance.ChangeWeather(showerDrizzle);
                break;
            //500-531 rain
            case 500:
                // Rain codes 500–504 map one-to-one, followed by 511, 520–522 and 531; a code such
                // as 510 matches nothing.
                EnviroSkyMgr.instance.ChangeWeather(lightRain);
                break;
            case 501:
                EnviroSkyMgr.instance.ChangeWeather(moderateRain);
                break;
            case 502:
                EnviroSkyMgr.instance.ChangeWeather(heavyIntensityRain);
                break;
            case 503:
                EnviroSkyMgr.instance.ChangeWeather(veryHeavyRain);
                break;
            case 504:
                EnviroSkyMgr.instance.ChangeWeather(extremeRain);
                break;
            case 511:
                EnviroSkyMgr.instance.ChangeWeather(freezingRain);
                break;
            case 520:
                EnviroSkyMgr.instance.ChangeWeather(lightIntensityShowerRain);
                break;            
            case 521:
                EnviroSkyMgr.instance.ChangeWeather(showerRain);
                break;            
            case 522:
                EnviroSkyMgr.instance.ChangeWeather(heavyIntensityShowerRain);
                break;
            case 531:
                EnviroSkyMgr.instance.ChangeWeather(raggedShowerRain);
                break;
            //600-622 snow
            case 600:
                // Besides plain snow, this group also takes the mixed codes 611–616 for sleet and
                // for rain with snow.
                EnviroSkyMgr.instance.ChangeWeather(lightSnow);
                break;
            case 601:
                EnviroSkyMgr.instance.ChangeWeather(snow);
                break;
            case 602:
                EnviroSkyMgr.instance.ChangeWeather(heavySnow);
                break;
            case 611:
                EnviroSkyMgr.instance.ChangeWeather (sleet);
                break;
            case 612:
                EnviroSkyMgr.instance.ChangeWeather(showerSleet);
                break;
            case 615:
                EnviroSkyMgr.instance.ChangeWeather(lightRainSnow);
                    break;
            case 616:
                EnviroSkyMgr.instance.ChangeWeather(rainSnow);
                break;
            case 620:
                EnviroSkyMgr.instance.ChangeWeather(lightShowerSnow);
                break;
            case 621:
                EnviroSkyMgr.instance.ChangeWeather(showerSnow);
                break;
            case 622:
                EnviroSkyMgr.instance.ChangeWeather(heavyShowerSnow);
                break;
            //700-781 atmosphere
            case 701:
                // Atmosphere codes step by ten from 701 to 781, except 762, which sits beside 761.
                EnviroSkyMgr.instance.ChangeWeather(mist);
                break;            
            case 711:
                EnviroSkyMgr.instance.ChangeWeather(smoke);
                break;            
            case 721:
                EnviroSkyMgr.instance.ChangeWeather(haze);
                break;
            case 731:
                EnviroSkyMgr.instance.ChangeWeather(sandDustWhirls);
                break;
            case 741:
                EnviroSkyMgr.instance.ChangeWeather(fog);
                break;
            case 751:
                EnviroSkyMgr.instance.ChangeWeather(sand);
                break;
            case 761:
                EnviroSkyMgr.instance.ChangeWeather(dust);
                break;
            case 762:
                EnviroSkyMgr.instance.ChangeWeather(volcanicAsh);
                break;
            case 771:
                EnviroSkyMgr.instance.ChangeWeather(squalls);
                break;
            case 781:
                EnviroSkyMgr.instance.ChangeWeather(tornado);
                break;
            // 800-804 clouds
            case 800:
                // Code 800 uses the clearSky field, not the clearSkyShortCode preset that short
                // code 0 and ClearSky use.
                EnviroSkyMgr.instance.ChangeWeather(clearSky );
                break;
            case 801:
                EnviroSkyMgr.instance.ChangeWeather(scatteredClouds);
                break;
            case 802:
                EnviroSkyMgr.instance.ChangeWeather(fewClouds);
                break;
            case 803:
                EnviroSkyMgr.instance.ChangeWeather(brokenClouds);
                break;
            case 804:
                EnviroSkyMgr.instance.ChangeWeather(overcastClouds);
                break;
        }
    }

    /// <summary>
    /// This and Cloudy call ChangeWeatherInstant, while every other named method and every code
    /// path calls ChangeWeather.
    /// </summary>
    public void ClearSky()
    {
        EnviroSkyMgr.instance.ChangeWeatherInstant(clearSkyShortCode);
    }

    /// <summary>
    /// Applies the code 804 overcast preset, not the cloudyShortCode preset that short code 8
    /// selects.
    /// </summary>
    public void Cloudy()
    {
        EnviroSkyMgr.instance.ChangeWeatherInstant(overcastClouds);
    }

    /// <summary>
    /// Same preset as code 500.
    /// </summary>
    public void LightRain()
    {
        EnviroSkyMgr.instance.ChangeWeather(lightRain);
    }

    /// <summary>
    /// Applies the code 503 preset, not the presets for 502 or 504.
    /// </summary>
    public void HeavyRain()
    {
        EnviroSkyMgr.instance.ChangeWeather(veryHeavyRain);
    }

    /// <summary>
    /// Applies the code 202 preset.
    /// </summary>
    public void Stormy()
    {
        EnviroSkyMgr.instance.ChangeWeather(thunderstormHeavyRain);
    }

    /// <summary>
    /// Same preset as code 600.
    /// </summary>
    public void LightSnow()
    {
        EnviroSkyMgr.instance.ChangeWeather(lightSnow);
    }

    /// <summary>
    /// Same preset as code 602.
    /// </summary>
    public void HeavySnow()
    {
        EnviroSkyMgr.instance.ChangeWeather(heavySnow);
    }

    /// <summary>
    /// Applies the code 751 preset. The presets for 731 and 761 are reachable only through
    /// SetWeatherConditionByCode.
    /// </summary>
    public void SandStorm()
    {
        EnviroSkyMgr.instance.ChangeWeather(sand);
    }
}
