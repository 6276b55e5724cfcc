/*
 * Converts strings to nullable dates, numbers and booleans, returning null instead of throwing
 * when the text is null or does not parse.
 */
using System;
using System.Globalization;

namespace ProjectBase.Utils
{
    /// <summary>
    /// Parses invariant-culture text into nullable values: null when the text does not parse.
    /// </summary>
    public static class TryPaser
    {
        public static DateTime? ParseDateTime(string value)
        {
            DateTime result;
            // Invariant culture fixes the accepted date order and separators whatever the
            // machine's culture is.
            return DateTime.TryParse(value, CultureInfo.InvariantCulture, DateTimeStyles.None, out result) ? result : (DateTime?)null;
        }

        public static long? ParseLong(string value)
        {
            long result;
            // NumberStyles.Integer allows surrounding white space and a leading sign but no
            // thousands separators; a value out of range returns null.
            return long.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out result) ? result : (long?)null;
        }

        public static double? ParseDouble(string value)
        {
            double result;
            return double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out result) ? result : (double?)null;
        }

        public static bool? ParseBool(string value)
        {
            bool result;
            // Only "true" or "false" parse, in any letter case and with surrounding white space;
            // "1" gives null.
            return bool.TryParse(value, out result) ? result : (bool?)null;
        }

        public static int? ParseInt(string value)
        {
            int result;
            return int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out result) ? result : (int?)null;
        }
    }
}
