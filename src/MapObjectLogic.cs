using TalraRix.Utilities;
using UnityEngine;

/// <summary>
/// A street map laid on the ground, centred on a latitude and longitude. While map clicking is
/// on, a click on the map moves its centre there. A map can be turned into a plain ground area of
/// its size or of the grid's size.
/// </summary>
public class MapObjectLogic : GroundObjectLogic
{
    public enum MapProviders
    {
        OpenStreetMap,
        Bing,
        Google
    }

    public enum MapTypes
    {
        Map,
        Satellite,
        Hybrid
    }

    private const float METERS_PER_DEGREE = 111320f;

    /// <summary>
    /// Set by the location buttons: the next map that gets its settings asks for the user's
    /// location.
    /// </summary>
    public static bool findLocationOnLoad;

    private bool mMapClicking;

    protected override void ApplySettings()
    {
        base.ApplySettings();
        if (findLocationOnLoad)
        {
            findLocationOnLoad = false;
            FindMyLocation();
        }
    }

    /// <summary>
    /// Asks the page for the user's location; the page answers by editing the map's latitude and
    /// longitude.
    /// </summary>
    public void FindMyLocation()
    {
        WebCallsUtil.ExternalCall("FindMyLocation", "{" + WebCallsUtil.CreateParamNoBrackets("ID", Settings.ID) + "}");
    }

    public void FindMyLocation(bool aAsk)
    {
        if (aAsk)
        {
            FindMyLocation();
        }
    }

    public void CancelFindMyLocation()
    {
        findLocationOnLoad = false;
        WebCallsUtil.ExternalCall("CancelFindMyLocation", "{" + WebCallsUtil.CreateParamNoBrackets("ID", Settings.ID) + "}");
    }

    public void SendSelectObject()
    {
        WebCallsUtil.SelectObject(Settings.ID.ToString());
    }

    public void ToggleMapClicking()
    {
        mMapClicking = !mMapClicking;
    }

    private void Update()
    {
        if (!mMapClicking || !InputUtils.GetMouseButtonDown(0))
        {
            return;
        }
        Camera t_Camera = IXTELIXSingleton<IXTELIXSceneManager>.Instance.SceneCamera;
        RaycastHit t_Hit;
        if (t_Camera != null && Physics.Raycast(t_Camera.ScreenPointToRay(InputUtils.mousePosition), out t_Hit, 5000f)
            && t_Hit.transform.IsChildOf(transform))
        {
            RecenterOn(t_Hit.point);
        }
    }

    /// <summary>
    /// Moves the map's centre to the scene point aPoint: its offset from the map's centre in
    /// metres (x east, z north) turned into degrees.
    /// </summary>
    public void RecenterOn(Vector3 aPoint)
    {
        Vector3 t_Offset = aPoint - transform.position;
        float t_Latitude = Latitude() + t_Offset.z / METERS_PER_DEGREE;
        float t_Longitude = Longitude() + t_Offset.x / (METERS_PER_DEGREE * Mathf.Cos(Latitude() * Mathf.Deg2Rad));
        SendLatitudeLongitude(t_Latitude, t_Longitude);
    }

    /// <summary>
    /// Replaces the map with a ground area of the map's place and size; aImageSize is the size in
    /// pixels of the map image the ground shows.
    /// </summary>
    public void ConvertMapToGroundObject(int aImageSize)
    {
        Vector3 t_Size = transform.lossyScale.ToFeet();
        ConvertToGround(t_Size.x, t_Size.z, aImageSize);
    }

    /// <summary>
    /// Replaces the map with a ground area as large as the grid.
    /// </summary>
    public void ConvertMapToGridSizedGroundObject()
    {
        Vector2 t_Grid = IXTELIXSingleton<IXTELIXGrid>.Instance.GridSize();
        ConvertToGround(t_Grid.x.ToFeet(), t_Grid.y.ToFeet(), 1024);
    }

    private void ConvertToGround(float aLength, float aWidth, int aImageSize)
    {
        WebCallsUtil.ExternalCall("CreateJobsiteObject",
            "{" + WebCallsUtil.CreateParamNoBrackets("Shape", (int)PossibleShapes.Ground) +
            "," + WebCallsUtil.CreateParamNoBrackets("Length", aLength) +
            "," + WebCallsUtil.CreateParamNoBrackets("Width", aWidth) +
            "," + WebCallsUtil.CreateParamNoBrackets("X", CenterX()) +
            "," + WebCallsUtil.CreateParamNoBrackets("Bottom", Bottom()) +
            "," + WebCallsUtil.CreateParamNoBrackets("Z", CenterZ()) +
            "," + WebCallsUtil.CreateParamNoBrackets("Latitude", Latitude()) +
            "," + WebCallsUtil.CreateParamNoBrackets("Longitude", Longitude()) +
            "," + WebCallsUtil.CreateParamNoBrackets("ImageSize", aImageSize) + "}");
        WebCallsUtil.DeleteObject(Settings.ID);
    }
}
