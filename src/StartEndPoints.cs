using UnityEngine;

/// <summary>
/// The two end points of a line, such as a sling's ends or their mirrored places.
/// </summary>
public class StartEndPoints
{
    public Vector3 start;
    public Vector3 end;

    public StartEndPoints(Vector3 _start, Vector3 _end)
    {
        start = _start;
        end = _end;
    }
}
