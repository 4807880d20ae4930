using UnityEngine;

/// <summary>
/// The load chart radius drawn around a crane: how far out its chart still lifts the load.
/// UpdateChartRadius asks the server for it; the reply comes back as the UpdateCraneLiftRadius
/// command, and the circle is drawn around that crane's base while the setting shows it.
/// </summary>
public static class ChartRadius
{
    private static readonly LineRendererUtil lineRendererUtil = new LineRendererUtil();
    private static GameObject circle;

    static ChartRadius()
    {
        UpdateCraneLiftRadiusCommand.CraneLiftRadiusUpdated += DrawChartRadius;
    }

    public static void UpdateChartRadius()
    {
        IXTELIXSingleton<CommLineOut>.Instance.ReceiveDataFromServer(URILibrary.LiftChartRadius(), "UpdateCraneLiftRadius", (System.Action)null);
    }

    private static void DrawChartRadius(UpdateCraneLiftRadiusParameter parameter)
    {
        GameObject craneBase = Utilities.GetLevelObjOnCrane(parameter.CraneID, CraneLevel.BASE);
        if (!SettingsManager.Instance.ShowLoadChartRadius || craneBase == null)
        {
            if (circle != null)
            {
                Object.Destroy(circle);
            }
            return;
        }
        // The radius comes in feet; the scene is in metres.
        circle = lineRendererUtil.CreateCircle(circle, craneBase.transform, craneBase.transform.position, parameter.LiftChartRadius.ToMeters());
    }
}
