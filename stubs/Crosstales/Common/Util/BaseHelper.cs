// Stand-in for Crosstales.Common.Util.BaseHelper (Crosstales common library): formats a byte count for people to read.
using System.Globalization;

namespace Crosstales.Common.Util
{
    public abstract class BaseHelper
    {
        private static readonly string[] binaryUnits = { "B", "KiB", "MiB", "GiB", "TiB", "PiB", "EiB" };
        private static readonly string[] siUnits = { "B", "kB", "MB", "GB", "TB", "PB", "EB" };

        // 1536 -> "1.50 KiB"; with useSI, 1500 -> "1.50 kB".
        public static string FormatBytesToHRF(long bytes, bool useSI = false)
        {
            double step = useSI ? 1000.0 : 1024.0;
            string[] units = useSI ? siUnits : binaryUnits;
            double value = bytes < 0 ? -(double)bytes : bytes;
            int unit = 0;
            while (value >= step && unit < units.Length - 1)
            {
                value /= step;
                unit++;
            }
            if (bytes < 0)
            {
                value = -value;
            }
            return unit == 0
                ? bytes.ToString(CultureInfo.InvariantCulture) + " " + units[0]
                : value.ToString("0.00", CultureInfo.InvariantCulture) + " " + units[unit];
        }
    }
}
