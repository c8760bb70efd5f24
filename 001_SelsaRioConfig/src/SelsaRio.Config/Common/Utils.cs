using System;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.RegularExpressions;

namespace SelsaRio.Config.Common
{
    /// <summary>
    /// Helpers that turn the settings into the bytes of the .cfg pages
    /// </summary>
    public static class Utils
    {
        private static readonly string[] AlarmZones = { "H3", "H2", "H1", "L1", "L2" };

        private static readonly string[] NewAlarmZones = { "H4", "H3", "H2", "H1", "L1", "L2", "L3", "L4" };

        /// <summary>
        /// gb2312 (PDFLanguage CN) comes from the code-page encodings
        /// </summary>
        [ModuleInitializer]
        internal static void RegisterCodePages()
        {
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
        }

        /// <summary>
        /// Writes bytes from offset row * 16 + column; nothing is written for null
        /// </summary>
        public static void Insert(this byte[] datas, int row, int column, byte[] bytes)
        {
            if (bytes != null)
            {
                bytes.CopyTo(datas, row * 16 + column);
            }
        }

        public static void Insert(this byte[] datas, int row, int column, byte value)
        {
            datas[row * 16 + column] = value;
        }

        public static byte[] HexToByte(this string hex)
        {
            return Convert.FromHexString(hex);
        }

        public static string DecimalToHex(this string value)
        {
            return Convert.ToInt32(value).ToString("x2");
        }

        /// <summary>
        /// A time zone such as "+08:00", "UTC-05:30" or "(UTC+09:00) Tokyo" as its offset in minutes, 2 bytes big-endian
        /// </summary>
        public static byte[] ParseTimezone(this string timezone)
        {
            int minutes = 0;
            Match match = Regex.Match(timezone ?? string.Empty, @"([+-]?)(\d{1,2})(?::?(\d{2}))?");
            if (match.Success)
            {
                minutes = int.Parse(match.Groups[2].Value) * 60 + (match.Groups[3].Success ? int.Parse(match.Groups[3].Value) : 0);
                if (match.Groups[1].Value == "-")
                {
                    minutes = -minutes;
                }
            }
            return new byte[] { (byte)(minutes >> 8), (byte)minutes };
        }

        /// <summary>
        /// Password block of page 1: the SettingPWDType byte, the verify password and the new access key (8 ASCII bytes each, zero padded)
        /// </summary>
        public static string SettingConfingPwd(string verifyPwd, string accessKey, bool enableAccessKeySetup, bool? enableAccessKey)
        {
            bool hasPwd = !string.IsNullOrEmpty(verifyPwd);
            DordaRelStauts.SettingPWDType type;
            if (!enableAccessKeySetup)
            {
                type = hasPwd ? DordaRelStauts.SettingPWDType.ValidPWD : DordaRelStauts.SettingPWDType.NoPWD;
            }
            else if (enableAccessKey == true)
            {
                type = hasPwd ? DordaRelStauts.SettingPWDType.AllPWD : DordaRelStauts.SettingPWDType.InitialPWD;
            }
            else
            {
                type = DordaRelStauts.SettingPWDType.RevokePWD;
            }
            bool newKey = type == DordaRelStauts.SettingPWDType.AllPWD || type == DordaRelStauts.SettingPWDType.InitialPWD;
            return ((int)type).ToString("x2") + PwdToHex(verifyPwd) + PwdToHex(newKey ? accessKey : null);
        }

        private static string PwdToHex(string pwd)
        {
            return Convert.ToHexString(Encoding.ASCII.GetBytes((pwd ?? string.Empty).PadRight(8, '\0').Substring(0, 8)));
        }

        /// <summary>
        /// yy MM dd HH mm ss, one byte each
        /// </summary>
        public static string DateTimeToHex(this DateTime time)
        {
            return Convert.ToHexString(new byte[] { (byte)(time.Year - 2000), (byte)time.Month, (byte)time.Day, (byte)time.Hour, (byte)time.Minute, (byte)time.Second });
        }

        /// <summary>
        /// Temperature + 200: whole degrees in 3 hex digits, tenths in the last one
        /// </summary>
        public static string TempValueToHex(this string tempValue)
        {
            return TempToHex(tempValue, 200);
        }

        /// <summary>
        /// Temperature + 400: whole degrees in 3 hex digits, tenths in the last one
        /// </summary>
        public static string TUXTempValueToHex(this string tempValue)
        {
            return TempToHex(tempValue, 400);
        }

        private static string TempToHex(string tempValue, int offset)
        {
            decimal value = Math.Round(decimal.Parse(tempValue) + offset, 1);
            int whole = (int)Math.Truncate(value);
            return whole.ToString("X3") + ((int)((value - whole) * 10)).ToString("X");
        }

        /// <summary>
        /// Alarm-type bit: Single 0, Cumulative 1
        /// </summary>
        public static int ConvertAlarmType(this string alarmType)
        {
            return (int)Enum.Parse<AlarmType>(alarmType, true);
        }

        /// <summary>
        /// H3 H2 H1 L1 L2 to 0..4
        /// </summary>
        public static int GetIndexByAlarmZone(this string alarmZone)
        {
            return Array.IndexOf(AlarmZones, ZoneName(alarmZone));
        }

        /// <summary>
        /// H4 H3 H2 H1 L1 L2 L3 L4 to 0..7
        /// </summary>
        public static int GetIndexByNewAlarmZone(this string alarmZone)
        {
            return Array.IndexOf(NewAlarmZones, ZoneName(alarmZone));
        }

        private static string ZoneName(string alarmZone)
        {
            switch (alarmZone)
            {
                case "HI":
                case "H1(HI)":
                    return "H1";
                case "LO":
                case "L1(LO)":
                    return "L1";
                default:
                    return alarmZone;
            }
        }

        /// <summary>
        /// MD5 of device model + firmware + page data
        /// </summary>
        public static byte[] MD5(byte[] deviceModel, byte[] firmWare, byte[] datas)
        {
            return System.Security.Cryptography.MD5.HashData(deviceModel.Concat(firmWare).Concat(datas).ToArray());
        }
    }
}
