/*
 * Maps a device code (one of the DeviceField constants) to facts about that model: a memory
 * figure, sensor count, measuring range per sensor, battery symbol and decoded battery value,
 * whether a second channel exists, and a display name. Each method is a standalone switch with no
 * shared state, so callers may use them in any order. Each method keeps its own list of cases, so
 * a code covered by one method may be missing from another. A code that is not listed, null
 * included, matches no case and gets the method's starting value: 0, the empty string or false.
 */
using SelsaRio.DataParser.Common;

namespace SelsaRio.DataParser.Common
{
    public static class ModelConfig
    {
        /// <summary>
        /// Returns the memory figure for a model; for example, ALPHATD80 gives 14400 and
        /// TEMPOD1000X gives 72000. The return type is nullable, but the local is a plain int that
        /// starts at 0. An unlisted or null code therefore returns 0, and the result is never null,
        /// so an unknown model shows up as 0 rather than as null.
        /// </summary>
        public static int? GetMemory(string deviceCode)
        {
            int memory = 0;
            switch (deviceCode)
            {
                case DeviceField.ALPHAT30: memory = 28800; break;   //正確
                case DeviceField.ALPHAT50X: memory = 28800; break;   //正確
                case DeviceField.ALPHATD80: memory = 14400; break;   //正確
                case DeviceField.ALPHATD80S: memory = 14400; break;   //正確
                case DeviceField.ALPHATH30: memory = 14400; break;   //正確
                case DeviceField.ALPHATUX: memory = 28800; break;   //正確
                case DeviceField.ITAG3: memory = 7200; break;   //正確
                case DeviceField.ITAG3PRO: memory = 7200; break;   //正確
                case DeviceField.ITAG4: memory = 14400; break;   //正確
                case DeviceField.ITAG4SP: memory = 10080; break;
                case DeviceField.ITAG4BIO: memory = 14400; break;   //正確
                case DeviceField.ITAG4TH: memory = 7200; break;   //正確
                case DeviceField.TEMPOD30: memory = 28800; break;   //正確
                case DeviceField.TEMPOD100X: memory = 28800; break;   //正確
                case DeviceField.TEMPOD100XB: memory = 28800; break;   //正確
                case DeviceField.TEMPOD200XB: memory = 28800; break;   //正確
                case DeviceField.TEMPODMPX: memory = 28800; break;   //正確
                case DeviceField.TEMPODSP: memory = 7200; break;   //正確
                case DeviceField.TEMPOD1000: memory = 72000; break;
                case DeviceField.TEMPOD1000X: memory = 72000; break;
            }
            return memory;
        }

        /// <summary>
        /// Returns "%" only for the eight TempOD codes 0205–0208 and 0215–0218 (TEMPOD20B, 50XB,
        /// 100XB, 200XB, 30, 50X, 100X and 200X); every other code gets the empty string.
        /// JsonModel.StandardBattery tests the same eight codes as string literals instead of
        /// calling this method, so changing one list leaves the other as it was.
        /// </summary>
        public static string GetBatterySymbole(string deviceCode)
        {
            string result = "";
            switch (deviceCode)
            {
                case DeviceField.TEMPOD200X: result = "%"; break;
                case DeviceField.TEMPOD100X: result = "%"; break;
                case DeviceField.TEMPOD50X: result = "%"; break;
                case DeviceField.TEMPOD30: result = "%"; break;
                case DeviceField.TEMPOD50XB: result = "%"; break;
                case DeviceField.TEMPOD20B: result = "%"; break;
                case DeviceField.TEMPOD200XB: result = "%"; break;
                case DeviceField.TEMPOD100XB: result = "%"; break;
            }
            return result;
        }

        /// <summary>
        /// Returns 2 for ALPHATH30 and ITAG4TH, the two codes GetIsCH2 flags, and 1 for the other
        /// listed codes. As in GetMemory, an unlisted code returns 0 rather than null, so a loop
        /// from sensor 1 up to this count runs no times for it.
        /// </summary>
        public static int? GetSensorQty(string deviceCode)
        {
            int quantity = 0;
            switch (deviceCode)
            {
                case DeviceField.ALPHAT30: quantity = 1; break;
                case DeviceField.ALPHAT50X: quantity = 1; break;
                case DeviceField.ALPHATD80: quantity = 1; break;
                case DeviceField.ALPHATD80S: quantity = 1; break;
                case DeviceField.ALPHATH30: quantity = 2; break;
                case DeviceField.ALPHATUX: quantity = 1; break;
                case DeviceField.ITAG3: quantity = 1; break;
                case DeviceField.ITAG3PRO: quantity = 1; break;
                case DeviceField.ITAG4: quantity = 1; break;
                case DeviceField.ITAG4SP: quantity = 1; break;
                case DeviceField.ITAG4BIO: quantity = 1; break;
                case DeviceField.ITAG4TH: quantity = 2; break;
                case DeviceField.TEMPOD30: quantity = 1; break;
                case DeviceField.TEMPOD200XB: quantity = 1; break;
                case DeviceField.TEMPOD100XB: quantity = 1; break;
                case DeviceField.TEMPOD50X: quantity = 1; break;
                case DeviceField.TEMPODMP: quantity = 1; break;
                case DeviceField.TEMPODMPX: quantity = 1; break;
                case DeviceField.TEMPODSP: quantity = 1; break;
            }
            return quantity;
        }

        /// <summary>
        ///  解析工具專用 =代表超過所以加1  ""代表>>不超過所以不加1
        /// </summary>
        public static string GetIsOperatorEqual(string deviceCode)
        {
            // Seven codes return "=": the six Alpha models and ITAG3PRO. Everything else, null
            // included, returns the empty string. JsonModel.IsOperatorEqual calls this only when
            // its DeviceCode is non-empty.
            string result = "";
            switch (deviceCode)
            {
                case DeviceField.ALPHAT30: result = "="; break;
                case DeviceField.ALPHAT50X: result = "="; break;
                case DeviceField.ALPHATD80: result = "="; break;
                case DeviceField.ALPHATD80S: result = "="; break;
                case DeviceField.ALPHATH30: result = "="; break;
                case DeviceField.ALPHATUX: result = "="; break;
                case DeviceField.ITAG3PRO: result = "="; break;
            }
            return result;
        }

        /// <summary>
        /// Lower bound of the measuring range. Sensor 1 gets a value that depends on the model:
        /// ALPHATUX −200, ALPHATD80 and TD80S −80, ALPHAT50X and TEMPOD50X −50, and the other
        /// listed codes −30. Any other sensor number, whether 2, 0 or negative, gets 0. Unlisted
        /// codes give 0 for every sensor, so together with GetMeasHi they produce a 0–0 range.
        /// </summary>
        public static double GetMeasLo(string deviceCode, int sensor)
        {
            double measLo = 0;
            switch (deviceCode)
            {
                case DeviceField.ALPHAT30: if (sensor == 1) { measLo = -30; } else { measLo = 0; } break;
                case DeviceField.ALPHAT50X: if (sensor == 1) { measLo = -50; } else { measLo = 0; } break;
                case DeviceField.ALPHATD80: if (sensor == 1) { measLo = -80; } else { measLo = 0; } break;
                case DeviceField.ALPHATD80S: if (sensor == 1) { measLo = -80; } else { measLo = 0; } break;
                case DeviceField.ALPHATH30: if (sensor == 1) { measLo = -30; } else { measLo = 0; } break;
                case DeviceField.ALPHATUX: if (sensor == 1) { measLo = -200; } else { measLo = 0; } break;
                case DeviceField.ITAG3: if (sensor == 1) { measLo = -30; } else { measLo = 0; } break;
                case DeviceField.ITAG3PRO: if (sensor == 1) { measLo = -30; } else { measLo = 0; } break;
                case DeviceField.ITAG4: if (sensor == 1) { measLo = -30; } else { measLo = 0; } break;
                case DeviceField.ITAG4BIO: if (sensor == 1) { measLo = -30; } else { measLo = 0; } break;
                case DeviceField.ITAG4TH: if (sensor == 1) { measLo = -30; } else { measLo = 0; } break;
                case DeviceField.TEMPOD30: if (sensor == 1) { measLo = -30; } else { measLo = 0; } break;
                case DeviceField.TEMPOD200XB: if (sensor == 1) { measLo = -30; } else { measLo = 0; } break;
                case DeviceField.TEMPOD100XB: if (sensor == 1) { measLo = -30; } else { measLo = 0; } break;
                case DeviceField.TEMPODMP: if (sensor == 1) { measLo = -30; } else { measLo = 0; } break;
                case DeviceField.TEMPODMPX: if (sensor == 1) { measLo = -30; } else { measLo = 0; } break;
                case DeviceField.TEMPODSP: if (sensor == 1) { measLo = -30; } else { measLo = 0; } break;
                case DeviceField.TEMPOD50X: if (sensor == 1) { measLo = -50; } else { measLo = 0; } break;
            }
            return measLo;
        }

        /// <summary>
        /// Upper bound, paired with GetMeasLo over the same eighteen codes. Sensor 1 gets 70,
        /// except ALPHATUX at 250; any other sensor number gets 100. For example, ALPHATH30 sensor
        /// 1 spans −30 to 70 and its sensor 2 spans 0 to 100.
        /// </summary>
        public static double GetMeasHi(string deviceCode, int sensor)
        {
            double measHi = 0;
            switch (deviceCode)
            {
                case DeviceField.ALPHAT30: if (sensor == 1) { measHi = 70; } else { measHi = 100; } break;
                case DeviceField.ALPHAT50X: if (sensor == 1) { measHi = 70; } else { measHi = 100; } break;
                case DeviceField.ALPHATD80: if (sensor == 1) { measHi = 70; } else { measHi = 100; } break;
                case DeviceField.ALPHATD80S: if (sensor == 1) { measHi = 70; } else { measHi = 100; } break;
                case DeviceField.ALPHATH30: if (sensor == 1) { measHi = 70; } else { measHi = 100; } break;
                case DeviceField.ALPHATUX: if (sensor == 1) { measHi = 250; } else { measHi = 100; } break;
                case DeviceField.ITAG3: if (sensor == 1) { measHi = 70; } else { measHi = 100; } break;
                case DeviceField.ITAG3PRO: if (sensor == 1) { measHi = 70; } else { measHi = 100; } break;
                case DeviceField.ITAG4: if (sensor == 1) { measHi = 70; } else { measHi = 100; } break;
                case DeviceField.ITAG4BIO: if (sensor == 1) { measHi = 70; } else { measHi = 100; } break;
                case DeviceField.ITAG4TH: if (sensor == 1) { measHi = 70; } else { measHi = 100; } break;
                case DeviceField.TEMPOD30: if (sensor == 1) { measHi = 70; } else { measHi = 100; } break;
                case DeviceField.TEMPOD200XB: if (sensor == 1) { measHi = 70; } else { measHi = 100; } break;
                case DeviceField.TEMPOD100XB: if (sensor == 1) { measHi = 70; } else { measHi = 100; } break;
                case DeviceField.TEMPODMP: if (sensor == 1) { measHi = 70; } else { measHi = 100; } break;
                case DeviceField.TEMPODMPX: if (sensor == 1) { measHi = 70; } else { measHi = 100; } break;
                case DeviceField.TEMPODSP: if (sensor == 1) { measHi = 70; } else { measHi = 100; } break;
                case DeviceField.TEMPOD50X: if (sensor == 1) { measHi = 70; } else { measHi = 100; } break;
            }
            return measHi;
        }

        /// <summary>
        /// Handles eight codes: the six Alpha models, TEMPOD100XB and TEMPOD200XB. For these, the
        /// battery text goes to Extend.IntPause with NumberStyles.HexNumber, and the method returns
        /// the ToString of that result. For any other code the input is ignored and the empty
        /// string comes back, so an empty result does not mean the input was empty.
        /// </summary>
        public static string GetBat(string deviceCode, string bat)
        {
            string result = "";
            switch (deviceCode)
            {
                case DeviceField.TEMPOD200XB: result = Extend.IntPause(bat, System.Globalization.NumberStyles.HexNumber).ToString(); break;
                case DeviceField.ALPHATD80S: result = Extend.IntPause(bat, System.Globalization.NumberStyles.HexNumber).ToString(); break;
                case DeviceField.ALPHAT30: result = Extend.IntPause(bat, System.Globalization.NumberStyles.HexNumber).ToString(); break;
                case DeviceField.ALPHATH30: result = Extend.IntPause(bat, System.Globalization.NumberStyles.HexNumber).ToString(); break;
                case DeviceField.ALPHAT50X: result = Extend.IntPause(bat, System.Globalization.NumberStyles.HexNumber).ToString(); break;
                case DeviceField.ALPHATUX: result = Extend.IntPause(bat, System.Globalization.NumberStyles.HexNumber).ToString(); break;
                case DeviceField.TEMPOD100XB: result = Extend.IntPause(bat, System.Globalization.NumberStyles.HexNumber).ToString(); break;
                case DeviceField.ALPHATD80: result = Extend.IntPause(bat, System.Globalization.NumberStyles.HexNumber).ToString(); break;
            }
            return result;
        }

        /// <summary>
        /// True only for ITAG4TH and ALPHATH30, the same codes for which GetSensorQty returns 2.
        /// </summary>
        public static bool GetIsCH2(string deviceCode)
        {
            bool result = false;
            switch (deviceCode)
            {
                case DeviceField.ITAG4TH: result = true; break;
                case DeviceField.ALPHATH30: result = true; break;
            }
            return result;
        }

        /// <summary>
        /// Returns a display name for a code. Unlisted codes return the empty string; these include
        /// TEMPOD50X, TEMPOD200X, TEMPOD20B, TEMPOD50XB, ITAG4SP, TEMPOD1000 and TEMPOD1000X. The
        /// two ITAG3 names include the trailing " + " as part of the string.
        /// </summary>
        public static string GetDevice(string deviceCode)
        {
            string result = "";
            switch (deviceCode)
            {
                case DeviceField.ALPHAT30: result = "Alpha T30"; break;
                case DeviceField.ALPHAT50X: result = "Alpha T50X"; break;
                case DeviceField.ALPHATD80: result = "Alpha TD80"; break;
                case DeviceField.ALPHATD80S: result = "Alpha TD80S"; break;
                case DeviceField.ALPHATH30: result = "Alpha TH30"; break;
                case DeviceField.ALPHATUX: result = "Alpha TUX"; break;
                case DeviceField.ITAG3: result = "ITAG3 + "; break;
                case DeviceField.ITAG3PRO: result = "ITAG3 Pro + "; break;
                case DeviceField.ITAG4: result = "ITAG4"; break;
                case DeviceField.ITAG4BIO: result = "ITAG4 BIO"; break;
                case DeviceField.ITAG4TH: result = "ITAG4TH"; break;
                case DeviceField.TEMPOD30: result = "Tempod 30"; break;
                    case DeviceField.TEMPOD100X: result = "Tempod 100X"; break;
                    case DeviceField.TEMPOD100XB: result = "Tempod 100XB"; break;
                case DeviceField.TEMPOD200XB: result = "Tempod 200XB"; break;
                case DeviceField.TEMPODMP: result = "Tempod MP"; break;
                case DeviceField.TEMPODMPX: result = "Tempod MP-X"; break;
                case DeviceField.TEMPODSP: result = "Tempod SP"; break;
            }
            return result;
        }
    }
}
