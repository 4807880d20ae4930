/*
 * Small helpers: a length-capped left substring, a tolerance comparison, and degree and radian
 * conversions for double and float.
 */
using System;
using System.Linq;

public static class Utils
{
    public static string Left(this string str, int length)
    {
        // Takes at most length characters, e.g. "abc".Left(5) gives "abc".
        return str.Substring(0, Math.Min(length, str.Length));
    }

    public static bool AreEqual(double expected, double actual, double delta = .01f)
    {
        // The difference must be strictly below delta, so a difference exactly equal to it returns
        // false.
        return Math.Abs(expected - actual) < delta;
    }

    public static double ToRadians(this double val)
    {
        return val * Math.PI / 180;
    }

    public static float ToRadians(this float val)
    {
        return (float)(val * Math.PI / 180);
    }

    public static double ToDegrees(this double val)
    {
        return val * 180 / Math.PI;
    }

    public static float ToDegrees(this float val)
    {
        return (float)(val * 180f / Math.PI);
    }
}
