/*
 * Turns loosely typed report values into ints, longs, doubles, dates, seconds and hex strings.
 * Each Convert* and ObjectTo* method first renders the object as invariant-culture text, then
 * TryParses it. Unparsable input therefore gives null, and the *Value variants map that null to 0
 * or DateTime.MinValue. Durations are decoded by DordaRelHelper, and hex-to-byte decoding is
 * shared with the Config library's Utils.
 */
using System;
using System.Globalization;
using System.Text;
using SelsaRio.Config.Common;

namespace SelsaRio.DataParser.Common
{
    /// <summary>
    /// Conversions of the values a logger writes into its report JSON
    /// </summary>
    public static class Utils
    {
        public static string CurrentSysDecSpt
        {
            // Reads the current culture's separator, unlike the TryParse-based converters below,
            // which parse with invariant culture.
            get { return CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator; }
        }

        public static int? ConvertInt(object value)
        {
            // Null renders as an empty string, which fails TryParse, so null gives null. "12.5"
            // also gives null, because NumberStyles.Integer allows only an optional sign and
            // surrounding whitespace, and "3000000000" gives null by overflow.
            return int.TryParse(Convert.ToString(value, CultureInfo.InvariantCulture), NumberStyles.Integer, CultureInfo.InvariantCulture, out int result) ? result : (int?)null;
        }

        public static int ConvertIntValue(object value)
        {
            // Null and unparsable input both collapse to 0, so a real 0 cannot be told apart from
            // a failure here.
            return ConvertInt(value) ?? 0;
        }

        public static int? ObjToInt(this object value)
        {
            return ConvertInt(value);
        }

        public static long? ConvertLong(object value)
        {
            // Same rules as ConvertInt with the long range, so "3000000000" parses here.
            return long.TryParse(Convert.ToString(value, CultureInfo.InvariantCulture), NumberStyles.Integer, CultureInfo.InvariantCulture, out long result) ? result : (long?)null;
        }

        public static double? ConvertDouble(object value)
        {
            // NumberStyles.Float accepts a sign, a decimal point and an exponent but no thousands
            // separator. So "1.5e3" gives 1500 while "1,500" gives null, whatever the current
            // culture is.
            return double.TryParse(Convert.ToString(value, CultureInfo.InvariantCulture), NumberStyles.Float, CultureInfo.InvariantCulture, out double result) ? result : (double?)null;
        }

        public static DateTime? ObjectToDateTime(object value)
        {
            // Parsed by invariant-culture rules, so slash-separated dates are read month first;
            // unparsable text gives null.
            return DateTime.TryParse(Convert.ToString(value, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime result) ? result : (DateTime?)null;
        }

        public static DateTime ObjectToDateTimeValue(object value)
        {
            // DateTime.MinValue stands for a missing or unparsable date.
            return ObjectToDateTime(value) ?? DateTime.MinValue;
        }

        public static byte[] HexToByte(string hex)
        {
            return SelsaRio.Config.Common.Utils.HexToByte(hex);
        }

        /// <summary>
        /// Single 0, Cumulative 1
        /// </summary>
        public static int? AlarmTypeConvertInt(string alarmType)
        {
            // The match ignores case and sees only the text before any underscore. A null
            // alarmType reaches TryParse unchanged and gives null, and a numeric string such as
            // "5" parses to 5.
            return Enum.TryParse(alarmType.ParseStr(), true, out AlarmType result) ? (int)result : (int?)null;
        }

        /// <summary>
        /// "S1" gives 1
        /// </summary>
        public static int GetSensorNo(string sensorNo)
        {
            // Strips every leading S or s, then parses the rest, so "s12" gives 12. Text that is
            // still not a number gives 0, and a null sensorNo throws on TrimStart.
            return ConvertIntValue(sensorNo.TrimStart('S', 's'));
        }

        /// <summary>
        /// The part before "_" of a value such as "S1_Temp" or "4_Stopped"
        /// </summary>
        public static string ParseStr(this string value)
        {
            // Keeps everything before the first underscore. A value without one comes back whole,
            // and null or empty passes through unchanged.
            return string.IsNullOrEmpty(value) ? value : value.Split('_')[0];
        }

        /// <summary>
        /// A duration written as 1d2h3m4s, in seconds
        /// </summary>
        public static int ConvertToSeconds(this string duration)
        {
            // int.Parse throws when the helper's string is not a plain integer, unlike the
            // TryParse converters above.
            return int.Parse(DordaRelHelper.GetSecondsFromFormatString(duration));
        }

        public static int ConvertToMinutes(this string duration)
        {
            // Integer division drops leftover seconds, so a 90-second duration yields 1.
            return ConvertToSeconds(duration) / 60;
        }

        /// <summary>
        /// The log interval, written as 1d2h3m4s, in the seconds the parser steps its data points by
        /// </summary>
        public static int LogIntervalConvertToMinutes(this string logInterval)
        {
            return ConvertToSeconds(logInterval);
        }

        public static string ToHexString(this byte[] bytes)
        {
            // Uppercase hex with no separators, two digits per byte.
            return Convert.ToHexString(bytes);
        }

        public static string ValueStringToHex(this string value)
        {
            // UTF-8 bytes as uppercase hex; HexToValueString reverses it, so non-ASCII text
            // round-trips.
            return Convert.ToHexString(Encoding.UTF8.GetBytes(value));
        }

        public static string HexToValueString(this string hex)
        {
            // Odd-length or non-hex input throws from the shared decoder, which uses
            // Convert.FromHexString.
            return Encoding.UTF8.GetString(HexToByte(hex));
        }
    }
}
