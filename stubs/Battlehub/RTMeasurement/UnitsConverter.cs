// Stand-in for Battlehub.RTMeasurement.UnitsConverter (runtime-editor asset's measurement tools): shows a length in metres as feet and inches.
using System;
using System.Globalization;

namespace Battlehub.RTMeasurement
{
    public static class UnitsConverter
    {
        private const float MetersPerInch = 0.0254f;

        // Rounded to the nearest inch, e.g. 1 m gives 3' 3"; a negative length keeps its sign.
        public static string MetersToFeetInches(float meters)
        {
            int totalInches = (int)Math.Round(Math.Abs(meters) / MetersPerInch, MidpointRounding.AwayFromZero);
            string sign = meters < 0 && totalInches > 0 ? "-" : "";
            return string.Format(CultureInfo.InvariantCulture, "{0}{1}' {2}\"", sign, totalInches / 12, totalInches % 12);
        }
    }
}
