using UnityEngine;

/// <summary>
/// Rounding, scaling and angle helpers for lengths of the scene and of the panels.
/// </summary>
public static class MathUtil
{
    public enum ROUNDING
    {
        NEAREST,
        FLOOR,
        CEILING
    }

    /// <summary>
    /// Feet in one metre: a metric grid spacing is divided by it to get scene units.
    /// </summary>
    public const float unitySpacing = 3.280834f;

    /// <summary>
    /// Feet to metres; the feet value is first trimmed to 2 decimals unless aTrim is false (plan
    /// files keep the full value).
    /// </summary>
    public static float ConvertToMeters(float aFeet, bool aTrim = true)
    {
        return aFeet.ToMeters(aTrim);
    }

    public static float GetTrueAngle(float aAngle)
    {
        return aAngle.GetTrueAngle();
    }

    /// <summary>
    /// The angle in degrees, above the horizontal, of a line of length aDistance that rises by
    /// aHeight.
    /// </summary>
    public static float MyAngle(float aHeight, float aDistance)
    {
        if (aDistance == 0)
        {
            return 0;
        }
        return Mathf.Asin(Mathf.Clamp(aHeight / aDistance, -1f, 1f)) * Mathf.Rad2Deg;
    }

    /// <summary>
    /// aValue rounded to the nearest multiple of aStep: 7.6 with step 1 gives 8.
    /// </summary>
    public static float NearestRound(float aValue, float aStep)
    {
        return ToNearestMultiple(aValue, aStep, ROUNDING.NEAREST);
    }

    public static bool NearlyEqual(float aA, float aB, float aEpsilon = 0.0001f)
    {
        return Mathf.Abs(aA - aB) <= aEpsilon;
    }

    /// <summary>
    /// A length in metres rounded to the step of the user's units: a whole foot, or a tenth of a
    /// metre when metric.
    /// </summary>
    public static float RoundWithUoM(float aMeters)
    {
        if (ExtensionMethods.IsMetric)
        {
            return NearestRound(aMeters, 0.1f);
        }
        return NearestRound(aMeters / ExtensionMethods.METERS_PER_FOOT, 1f) * ExtensionMethods.METERS_PER_FOOT;
    }

    public static float RoundedNumber(float aValue, float aStep = 1f)
    {
        return NearestRound(aValue, aStep);
    }

    public static float RoundedPosition(float aValue, float aStep = 1f)
    {
        return NearestRound(aValue, aStep);
    }

    /// <summary>
    /// Each axis rounded to the nearest multiple of aStep.
    /// </summary>
    public static Vector3 RoundedPosition(Vector3 aPosition, float aStep = 1f)
    {
        return new Vector3(NearestRound(aPosition.x, aStep), NearestRound(aPosition.y, aStep), NearestRound(aPosition.z, aStep));
    }

    public static Vector3 RoundedSize(Vector3 aSize, float aStep = 1f)
    {
        return RoundedPosition(aSize, aStep);
    }

    /// <summary>
    /// Maps aValue from the range aInMin..aInMax onto aOutMin..aOutMax, clamped to the ends.
    /// </summary>
    public static float ScaledValue(float aValue, float aInMin, float aInMax, float aOutMin, float aOutMax)
    {
        if (aInMax == aInMin)
        {
            return aOutMin;
        }
        float t_T = Mathf.Clamp01((aValue - aInMin) / (aInMax - aInMin));
        return aOutMin + (aOutMax - aOutMin) * t_T;
    }

    /// <summary>
    /// aValue moved to a multiple of aMultiple: 7.5 with multiple 1 and CEILING gives 8.
    /// </summary>
    public static float ToNearestMultiple(float aValue, float aMultiple, ROUNDING aRounding)
    {
        if (aMultiple == 0)
        {
            return aValue;
        }
        float t_Count = aValue / aMultiple;
        switch (aRounding)
        {
            case ROUNDING.CEILING:
                t_Count = Mathf.Ceil(t_Count);
                break;
            case ROUNDING.FLOOR:
                t_Count = Mathf.Floor(t_Count);
                break;
            default:
                t_Count = Mathf.Round(t_Count);
                break;
        }
        return t_Count * aMultiple;
    }
}
