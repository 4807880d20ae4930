// Stand-in for OnlineMaps (Online Maps asset): the map's centre and zoom with their change events, and the corners they give in Web Mercator tiles; no tiles are loaded or drawn.
using System;
using UnityEngine;

public class OnlineMaps : MonoBehaviour
{
    private const double TileSize = 256;

    public static OnlineMaps instance;

    public Action OnChangePosition;
    public Action OnChangeZoom;

    private double longitude;
    private double latitude;
    private float zoom = 3;
    // The map's size on screen in pixels.
    private int width = 1024;
    private int height = 1024;

    private void Awake()
    {
        instance = this;
    }

    public void SetPositionAndZoom(double lng, double lat, float zoom)
    {
        longitude = lng;
        latitude = Math.Clamp(lat, -85.0511, 85.0511);
        bool zoomChanged = this.zoom != zoom;
        this.zoom = Math.Clamp(zoom, 1f, 20f);
        OnChangePosition?.Invoke();
        if (zoomChanged)
        {
            OnChangeZoom?.Invoke();
        }
    }

    // Longitude and latitude of the top-left and bottom-right corners of the shown map.
    public void GetCorners(out double tlx, out double tly, out double brx, out double bry)
    {
        double worldSize = TileSize * Math.Pow(2, zoom);
        double x = (longitude + 180) / 360 * worldSize;
        double latRad = latitude * Math.PI / 180;
        double y = (1 - Math.Log(Math.Tan(latRad) + 1 / Math.Cos(latRad)) / Math.PI) / 2 * worldSize;
        PixelToLngLat(x - width / 2.0, y - height / 2.0, worldSize, out tlx, out tly);
        PixelToLngLat(x + width / 2.0, y + height / 2.0, worldSize, out brx, out bry);
    }

    private static void PixelToLngLat(double px, double py, double worldSize, out double lng, out double lat)
    {
        lng = px / worldSize * 360 - 180;
        lat = Math.Atan(Math.Sinh(Math.PI * (1 - 2 * py / worldSize))) * 180 / Math.PI;
    }
}
