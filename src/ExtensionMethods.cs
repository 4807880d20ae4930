using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using TMPro;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Unit conversions and small helpers on numbers, vectors, bounds, rect transforms, controls
/// and strings.
/// Lengths live in three units: the scene works in metres; commands, the server and the plan
/// files carry feet; the panels show the user's units (feet, or metres when IsMetric). Weights
/// are kept in tons on the rigging objects, come as pounds from the server, and are shown in
/// pounds, or tons when IsMetric. A feet value that is shown or sent is trimmed to 2 decimals
/// unless the call asks for the full value (trim false).
/// </summary>
public static class ExtensionMethods
{
    public const float METERS_PER_FOOT = 0.3048f;
    public const float LBS_PER_TON = 2204.627f;
    public const float CM_PER_INCH = 2.54f;

    /// <summary>
    /// True when the user's settings show metric units.
    /// </summary>
    public static bool IsMetric
    {
        get
        {
            return SettingsManager.Instance.CurrentSettings != null
                && SettingsManager.Instance.CurrentSettings.Units == (int)Units.METRIC;
        }
    }

    #region Lengths

    /// <summary>
    /// Feet to metres; the feet are first trimmed to 2 decimals unless aTrim is false.
    /// </summary>
    public static float ToMeters(this float aFeet, bool aTrim = true)
    {
        return (aTrim ? aFeet.Trim() : aFeet) * METERS_PER_FOOT;
    }

    public static float ToMeters(this int aFeet)
    {
        return aFeet * METERS_PER_FOOT;
    }

    /// <summary>
    /// Feet to metres on each axis, untrimmed (vectors carry offsets already divided by a scale).
    /// </summary>
    public static Vector3 ToMeters(this Vector3 aFeet)
    {
        return aFeet * METERS_PER_FOOT;
    }

    /// <summary>
    /// Feet to metres as MathUtil.ConvertToMeters: the feet are trimmed to 2 decimals first
    /// unless aTrim is false.
    /// </summary>
    public static float ConvertToMeters(this float aFeet, bool aTrim = true)
    {
        return MathUtil.ConvertToMeters(aFeet, aTrim);
    }

    /// <summary>
    /// Metres to feet, trimmed to 2 decimals unless aTrim is false.
    /// </summary>
    public static float ToFeet(this float aMeters, bool aTrim = true)
    {
        float t_Feet = aMeters / METERS_PER_FOOT;
        return aTrim ? t_Feet.Trim() : t_Feet;
    }

    public static float ToFeet(this int aMeters, bool aTrim = true)
    {
        return ((float)aMeters).ToFeet(aTrim);
    }

    public static Vector3 ToFeet(this Vector3 aMeters, bool aTrim = true)
    {
        return new Vector3(aMeters.x.ToFeet(aTrim), aMeters.y.ToFeet(aTrim), aMeters.z.ToFeet(aTrim));
    }

    /// <summary>
    /// A length in metres (fromMetric) or in feet into the user's units. Feet is the default: twin
    /// callers pass the same plan values (cut-outs, measured distances) with false and without it.
    /// </summary>
    public static float ConvertMetrics(this float aValue, bool fromMetric = false)
    {
        if (fromMetric)
        {
            return IsMetric ? aValue : aValue / METERS_PER_FOOT;
        }
        return IsMetric ? aValue * METERS_PER_FOOT : aValue;
    }

    public static float ConvertMetrics(this int aValue, bool fromMetric = false)
    {
        return ((float)aValue).ConvertMetrics(fromMetric);
    }

    public static Vector3 ConvertMetrics(this Vector3 aValue, bool fromMetric = false)
    {
        return new Vector3(aValue.x.ConvertMetrics(fromMetric), aValue.y.ConvertMetrics(fromMetric), aValue.z.ConvertMetrics(fromMetric));
    }

    /// <summary>
    /// A length in the user's units into metres (converted when they are feet). The shown value
    /// is first trimmed to 2 decimals unless aTrim is false.
    /// </summary>
    public static float ConvertIfFeet(this float aValue, bool aTrim = true)
    {
        float t_Value = aTrim ? aValue.Trim() : aValue;
        return IsMetric ? t_Value : t_Value * METERS_PER_FOOT;
    }

    public static Vector3 ConvertIfFeet(this Vector3 aValue, bool aTrim = true)
    {
        return new Vector3(aValue.x.ConvertIfFeet(aTrim), aValue.y.ConvertIfFeet(aTrim), aValue.z.ConvertIfFeet(aTrim));
    }

    /// <summary>
    /// A length in the user's units into metres for the scene (aToMeters), or into feet for the
    /// server.
    /// </summary>
    public static float ConvertIfMetric(this float aValue, bool aToMeters = true)
    {
        if (aToMeters)
        {
            return IsMetric ? aValue : aValue * METERS_PER_FOOT;
        }
        return IsMetric ? aValue / METERS_PER_FOOT : aValue;
    }

    public static Vector3 ConvertIfMetric(this Vector3 aValue, bool aToMeters = true)
    {
        return new Vector3(aValue.x.ConvertIfMetric(aToMeters), aValue.y.ConvertIfMetric(aToMeters), aValue.z.ConvertIfMetric(aToMeters));
    }

    /// <summary>
    /// A small length in the user's units (inches, or centimetres when metric) into centimetres.
    /// </summary>
    public static float ConvertIfInches(this float aValue)
    {
        return IsMetric ? aValue : InchesToCentimeters(aValue);
    }

    public static float CentimetersToInches(this float aCentimeters)
    {
        return aCentimeters / CM_PER_INCH;
    }

    public static float InchesToCentimeters(this float aInches)
    {
        return aInches * CM_PER_INCH;
    }

    public static float CentimetersToMeters(this float aCentimeters)
    {
        return aCentimeters / 100f;
    }

    public static float MetersToCentimeters(this float aMeters)
    {
        return aMeters * 100f;
    }

    public static float FeetToInches(this float aFeet)
    {
        return aFeet * 12f;
    }

    /// <summary>
    /// Feet as text: 5.25 gives 5' 3" (aShowFeet) or 63" (inches only).
    /// </summary>
    public static string ConvertToFeetAndInches(this float aFeet, bool aShowFeet)
    {
        int t_TotalInches = Mathf.RoundToInt(aFeet * 12f);
        if (!aShowFeet)
        {
            return t_TotalInches + "\"";
        }
        int t_Sign = t_TotalInches < 0 ? -1 : 1;
        int t_Inches = Math.Abs(t_TotalInches);
        return (t_Sign < 0 ? "-" : "") + (t_Inches / 12) + "' " + (t_Inches % 12) + "\"";
    }

    /// <summary>
    /// A length in metres as text in the user's units, such as "3.05 ft" or "0.93 m".
    /// </summary>
    public static string ShowMetricText(this float aMeters)
    {
        return aMeters.ConvertMetrics(true).Trim() + Utilities.GetMetricLabel();
    }

    #endregion

    #region Weights

    public static float ToTons(this float aLbs)
    {
        return aLbs / LBS_PER_TON;
    }

    public static float ToLbs(this float aTons)
    {
        return aTons * LBS_PER_TON;
    }

    /// <summary>
    /// A weight in tons (aIsInTons) or in pounds (the default, as the server's catalogue gives it) into the user's units.
    /// </summary>
    public static float ConvertWeight(this float aWeight, bool aIsInTons = false)
    {
        if (aIsInTons)
        {
            return IsMetric ? aWeight : aWeight.ToLbs();
        }
        return IsMetric ? aWeight.ToTons() : aWeight;
    }

    public static string ConvertWeightStr(this float aWeight, bool aIsInTons = true)
    {
        return aWeight.ConvertWeight(aIsInTons).Trim().ToString();
    }

    /// <summary>
    /// A weight in the user's units into tons (converted when they are pounds).
    /// </summary>
    public static float ConvertIfLbs(this float aWeight)
    {
        return IsMetric ? aWeight : aWeight.ToTons();
    }

    /// <summary>
    /// A weight in the user's units into pounds (converted when they are tons).
    /// </summary>
    public static float ConvertIfTons(this float aWeight)
    {
        return IsMetric ? aWeight.ToLbs() : aWeight;
    }

    #endregion

    #region Numbers

    /// <summary>
    /// Rounds to aDecimals decimals (2 by default): 1.2345 gives 1.23.
    /// </summary>
    public static float Trim(this float aValue, int aDecimals = 2)
    {
        return (float)Math.Round(aValue, aDecimals, MidpointRounding.AwayFromZero);
    }

    /// <summary>
    /// Rounds to a whole number.
    /// </summary>
    public static float TrimAll(this float aValue)
    {
        return aValue.Trim(0);
    }

    public static float Round(this float aValue, int aDecimals)
    {
        return aValue.Trim(aDecimals);
    }

    /// <summary>
    /// Rounded to the nearest multiple of aStep, as MathUtil.NearestRound.
    /// </summary>
    public static float NearestRound(this float aValue, float aStep)
    {
        return MathUtil.NearestRound(aValue, aStep);
    }

    public static bool NearlyEqual(this float aA, float aB, float aEpsilon = 0.0001f)
    {
        return MathUtil.NearlyEqual(aA, aB, aEpsilon);
    }

    /// <summary>
    /// An angle in degrees brought into 0 (included) to 360 (excluded): -90 gives 270.
    /// </summary>
    public static float GetTrueAngle(this float aAngle)
    {
        float t_Angle = aAngle % 360f;
        return t_Angle < 0 ? t_Angle + 360f : t_Angle;
    }

    #endregion

    #region Vectors and bounds

    // The vector with one axis set (to 0 when no value is given: Y() puts a point on the ground).
    public static Vector3 X(this Vector3 aVector, float aX = 0f)
    {
        return new Vector3(aX, aVector.y, aVector.z);
    }

    public static Vector3 Y(this Vector3 aVector, float aY = 0f)
    {
        return new Vector3(aVector.x, aY, aVector.z);
    }

    public static Vector3 Z(this Vector3 aVector, float aZ = 0f)
    {
        return new Vector3(aVector.x, aVector.y, aZ);
    }

    public static Vector3 XAdd(this Vector3 aVector, float aX)
    {
        return new Vector3(aVector.x + aX, aVector.y, aVector.z);
    }

    public static Vector3 YAdd(this Vector3 aVector, float aY)
    {
        return new Vector3(aVector.x, aVector.y + aY, aVector.z);
    }

    public static Vector3 ZAdd(this Vector3 aVector, float aZ)
    {
        return new Vector3(aVector.x, aVector.y, aVector.z + aZ);
    }

    /// <summary>
    /// Divides each component by the matching component of aDivisor.
    /// </summary>
    public static Vector3 DivideValuesBy(this Vector3 aVector, Vector3 aDivisor)
    {
        return new Vector3(aVector.x / aDivisor.x, aVector.y / aDivisor.y, aVector.z / aDivisor.z);
    }

    // Corners of a bounds: back is the smallest x and front the largest, left the smallest z and
    // right the largest, bottom the smallest y and top the largest.
    public static Vector3 TopBackLeft(this Bounds aBounds) { return new Vector3(aBounds.min.x, aBounds.max.y, aBounds.min.z); }
    public static Vector3 TopBackRight(this Bounds aBounds) { return new Vector3(aBounds.min.x, aBounds.max.y, aBounds.max.z); }
    public static Vector3 TopFrontLeft(this Bounds aBounds) { return new Vector3(aBounds.max.x, aBounds.max.y, aBounds.min.z); }
    public static Vector3 TopFrontRight(this Bounds aBounds) { return new Vector3(aBounds.max.x, aBounds.max.y, aBounds.max.z); }
    public static Vector3 BottomBackLeft(this Bounds aBounds) { return new Vector3(aBounds.min.x, aBounds.min.y, aBounds.min.z); }
    public static Vector3 BottomBackRight(this Bounds aBounds) { return new Vector3(aBounds.min.x, aBounds.min.y, aBounds.max.z); }
    public static Vector3 BottomFrontLeft(this Bounds aBounds) { return new Vector3(aBounds.max.x, aBounds.min.y, aBounds.min.z); }
    public static Vector3 BottomFrontRight(this Bounds aBounds) { return new Vector3(aBounds.max.x, aBounds.min.y, aBounds.max.z); }

    #endregion

    #region Rect transforms

    // Insets of a stretched rect transform from its parent's edges.
    public static void Left(this RectTransform aRect, float aInset)
    {
        aRect.offsetMin = new Vector2(aInset, aRect.offsetMin.y);
    }

    public static void Right(this RectTransform aRect, float aInset)
    {
        aRect.offsetMax = new Vector2(-aInset, aRect.offsetMax.y);
    }

    public static void Top(this RectTransform aRect, float aInset)
    {
        aRect.offsetMax = new Vector2(aRect.offsetMax.x, -aInset);
    }

    public static void Bottom(this RectTransform aRect, float aInset)
    {
        aRect.offsetMin = new Vector2(aRect.offsetMin.x, aInset);
    }

    public static float GetLeft(this RectTransform aRect) { return aRect.offsetMin.x; }
    public static float GetRight(this RectTransform aRect) { return -aRect.offsetMax.x; }
    public static float GetTop(this RectTransform aRect) { return -aRect.offsetMax.y; }
    public static float GetBottom(this RectTransform aRect) { return aRect.offsetMin.y; }

    // Height of a rect transform whose top and bottom anchors meet.
    public static void Height(this RectTransform aRect, float aHeight)
    {
        aRect.sizeDelta = new Vector2(aRect.sizeDelta.x, aHeight);
    }

    #endregion

    #region Controls

    // Adds or removes a handler on the dropdown's event that aEvent picks (e.g. onValueChanged).
    public static void AddListener(this TMP_Dropdown aDropdown, Func<TMP_Dropdown, UnityEvent<int>> aEvent, UnityAction<int> aAction)
    {
        aEvent(aDropdown).AddListener(aAction);
    }

    public static void RemoveListener(this TMP_Dropdown aDropdown, Func<TMP_Dropdown, UnityEvent<int>> aEvent, UnityAction<int> aAction)
    {
        aEvent(aDropdown).RemoveListener(aAction);
    }

    #endregion

    #region Strings and lists

    public static bool IsNullOrWhitespace(this string aText)
    {
        return string.IsNullOrWhiteSpace(aText);
    }

    /// <summary>
    /// "#RRGGBB" to a colour, as ColorUtil.ColorFromHex.
    /// </summary>
    public static Color ColorFromHex(this string aHex)
    {
        return ColorUtil.ColorFromHex(aHex);
    }

    /// <summary>
    /// "SearchSetupPg1" gives "Search Setup Pg1".
    /// </summary>
    public static string SplitPascalCase(this string aText)
    {
        return Regex.Replace(aText, "(?<=[a-z0-9])(?=[A-Z])|(?<=[A-Z])(?=[A-Z][a-z])", " ");
    }

    public static void ForEach<T>(this IEnumerable<T> aItems, Action<T> aAction)
    {
        foreach (T t_Item in aItems)
        {
            aAction(t_Item);
        }
    }

    #endregion
}
