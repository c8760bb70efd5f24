/*
 * Converts a data logger's hex-encoded readings to and from typed values: 4-hex-digit temperature
 * words, humidity byte pairs and 6-byte timestamps. The list builders split a hex block into
 * 4-character slots and decode each slot with HexToTempValue or HexToRHValue. When the loop count
 * is positive they unroll the ring buffer so points come out oldest first, spaced logint seconds
 * apart and labelled by ConvertSencondToFormmatedTime. PointKeyValueToHex packs values back into
 * the same 2-byte word that HexToTempValue reads with an offset of 400. The rest are separate
 * helpers for mean kinetic temperature, °C/°F conversion and turning "1d2h3m4s" text back into
 * seconds.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Linq;
using System.Diagnostics;
using System.Globalization;
using DevExpress.Xpo;

namespace SelsaRio.DataParser.Common
{
    /// <summary>
    /// Holds no state; every member except HexRHToPointKeyValue is static, so that one needs an
    /// instance to call.
    /// </summary>
    public class DordaRelHelper
    {
        /// <summary>
        /// Decodes one 4-character hex word as tenths of a degree, shifted down by offset. For
        /// example, "0FA3" gives 0x0FA = 250 plus 0.3, and 250.3 - 200 = "50.3".
        /// </summary>
        public static string HexToTempValue(string str2ByteHex, int offset = 200)
        {
            try
            {
                // The first three hex digits are the whole part (0–4095) and the fourth digit is
                // tenths. A fourth digit from A to F adds 1.0–1.5, which carries into the whole
                // part.
                double temp = Extend.IntPause(str2ByteHex.Substring(0, 3), NumberStyles.HexNumber) + 0.1 * Extend.IntPause(str2ByteHex.Substring(3, 1), NumberStyles.HexNumber);
                string returntemp = (temp - offset).ToString("0.0");
                return returntemp;
            }
            catch
            {
                // Any failure, such as a string shorter than four characters, returns the decoding
                // of "FFFF" at the default offset of 200, which is "3896.5", whatever offset the
                // caller passed.
                return HexToTempValue("FFFF");
            }
        }

        /// <summary>
        /// PointkeyValue list to bytes
        /// </summary>
        /// <param name="list"></param>
        /// <returns></returns>
        public static byte[] PointKeyValueToHex(List<PointKeyValue> list)
        {
            // An empty list returns null, not an empty array.
            if (list.Count > 0)
            {
                byte[] result = new byte[list.Count * 2];
                int i = 0;

                double min = list.Min(a => a.PointValue);

                foreach (PointKeyValue value in list)
                {
                    int temp = 400;
                    // Each value is raised by 400 and split at the separator character from
                    // Utils.CurrentSysDecSpt. For example, 25.3 becomes 425.3, which gives the
                    // parts "425" and "3".
                    var strtemps = (decimal.Parse(value.PointValue.ToString()) + temp).ToString().Split(System.Convert.ToChar(Utils.CurrentSysDecSpt));
                    var inttemp = int.Parse(strtemps[0]);
                    var decimaltemp = 0;
                    if (strtemps.Length > 1)
                    {
                        decimaltemp = int.Parse(strtemps[1]);
                    }
                    // The fractional digits are read as one integer and written as at least 4
                    // bits. One digit from 0 to 9 fills the low nibble exactly.
                    string decimalstr = Convert.ToString(decimaltemp, 2);
                    decimalstr = decimalstr.PadLeft(4, '0');

                    // The whole part fills the top 12 bits, so value + 400 must stay between 0 and
                    // 4095. For example, 425 becomes 000110101001, and joining the fraction 0011
                    // gives 16 bits.
                    string inttempstr = Convert.ToString(inttemp, 2);
                    inttempstr = inttempstr.PadLeft(12, '0');
                    string valueStr = inttempstr + decimalstr;
                    // The high byte goes first. For 25.3 the bytes are 0x1A, 0x93, and
                    // HexToTempValue("1A93", 400) reads them back as 425.3 - 400 = 25.3.
                    result[i++] = Convert.ToByte(valueStr.Substring(0, 8), 2);
                    result[i] = Convert.ToByte(valueStr.Substring(8, 8), 2);
                    i++;
                }

                return result;
            }
            else
                return null;

        }

        /// <summary>
        /// Convert HEX to PointKeyValue
        /// </summary>
        /// <param name="bloc"></param>
        /// <param name="loop"></param>
        /// <param name="memory"></param>
        /// <param name="strtm"></param>
        /// <param name="ch1datapoints"></param>
        /// <param name="logint"></param>
        /// <returns></returns>
        public static IList<PointKeyValue> HexTHToPointKeyValue(string bloc,string loop, int memory,string strtm, int ch1datapoints, string logint,int offset = 400)
        {
            if (bloc == null) return null;

            List<PointKeyValue> list = new List<PointKeyValue>();

            try
            {
                DateTime firstRunTime;
                // A positive loop means the buffer has wrapped, so the oldest surviving record is
                // not at strtm. It is total written (memory*loop + ch1datapoints) minus memory
                // records later. For example, memory 100, loop 2, ch1datapoints 30 and logint 60
                // give 130*60 = 7800 seconds after strtm.
                if (Utils.ConvertInt(loop) > 0)
                {
                    firstRunTime = Utils.ObjectToDateTime(strtm).Value.AddSeconds((memory * System.Convert.ToInt32(Utils.ConvertInt(loop)) + ch1datapoints - memory) * Convert.ToInt32(logint));
                }
                else
                {
                    firstRunTime = Utils.ObjectToDateTime(strtm).Value;
                }

                DateTime firstPointTime = firstRunTime;

                if (Utils.ConvertInt(loop) > 0)
                {
                    // Slots from ch1datapoints up to memory-1 still hold the older pass, so they
                    // are read first. With the sample above that is 70 points. The block must then
                    // hold at least memory*4 characters.
                    for (int i = ch1datapoints; i < memory; i++)
                    {
                        PointKeyValue p = new PointKeyValue();
                        p.PointValue = System.Convert.ToDouble(HexToTempValue(bloc.Substring(i * 4, 4), offset));
                        p.PointTime = firstPointTime;
                        // i is 0 here only when ch1datapoints is 0. Either branch yields "0s" for
                        // the first point, because list.Count is still 0.
                        if (i == 0)
                        {
                            p.ElaspsedTime = ConvertSencondToFormmatedTime("0").ToString();
                        }
                        else
                        {
                            // Elapsed time counts from the first point in the list, not from
                            // strtm. It is the number of points already added times logint.
                            p.ElaspsedTime = ConvertSencondToFormmatedTime((list.Count() * Convert.ToInt32(logint)).ToString());
                        }
                        list.Add(p);
                        firstPointTime = firstPointTime.AddSeconds(Convert.ToInt32(logint));
                    }

                    // Slots 0 to ch1datapoints-1 hold the newest records, so they follow on the
                    // same clock. The wrapped list always has memory points.
                    for (int i = 0; i < ch1datapoints; i++)
                    {
                        PointKeyValue p = new PointKeyValue();
                        p.PointValue = System.Convert.ToDouble(HexToTempValue(bloc.Substring(i * 4, 4), offset));
                        p.PointTime = firstPointTime;
                        if (list.Count == 0)
                        {
                            p.ElaspsedTime = ConvertSencondToFormmatedTime("0").ToString();
                        }
                        else
                        {
                            p.ElaspsedTime = ConvertSencondToFormmatedTime((list.Count() * Convert.ToInt32(logint)).ToString());
                        }
                        list.Add(p);
                        firstPointTime = firstPointTime.AddSeconds(Convert.ToInt32(logint));
                    }
                }
                else
                {
                    // The buffer has not wrapped, so the first ch1datapoints slots are read in
                    // order starting at strtm.
                    for (int i = 0; i < ch1datapoints; i++)
                    {
                        PointKeyValue p = new PointKeyValue();
                        p.PointValue = System.Convert.ToDouble(HexToTempValue(bloc.Substring(i * 4, 4), offset));
                        p.PointTime = firstPointTime;
                        if (i == 0)
                        {
                            p.ElaspsedTime = ConvertSencondToFormmatedTime("0").ToString();
                        }
                        else
                        {
                            p.ElaspsedTime = ConvertSencondToFormmatedTime((list.Count() * Convert.ToInt32(logint)).ToString());
                        }
                        list.Add(p);
                        firstPointTime = firstPointTime.AddSeconds(Convert.ToInt32(logint));
                    }
                }

            }
            catch (Exception ex)
            {
                // Every exception from parsing, substring bounds or date conversion goes back to
                // the caller; nothing is swallowed here.
                throw ex;
            }

            return list;
        }

        /// <summary>
        /// Same decoding and ordering as HexTHToPointKeyValue, but two channel blocks are read from
        /// the same slot index into one point.
        /// </summary>
        public static List<DataPointBase> HexTHToDataPointBase(string blocS1,string blocS2, string loop, int memory,string strtm, int ch1datapoints,string logint, int offset = 400)
        {
            // Returns null only when both blocks are null or empty. A single empty channel just
            // leaves its value unset on every point.
            if ((blocS1 == null || blocS1 == string.Empty) && (blocS2 == null || blocS2 == string.Empty)) return null;

            List<DataPointBase> list = new List<DataPointBase>();

            try
            {
                DateTime firstRunTime;
                if (Utils.ConvertInt(loop) > 0)
                {
                    firstRunTime = Utils.ObjectToDateTime(strtm).Value.AddSeconds((memory * System.Convert.ToInt32(Utils.ConvertInt(loop)) + ch1datapoints - memory) * Convert.ToInt32(logint));
                }
                else
                {
                    firstRunTime = Utils.ObjectToDateTime(strtm).Value;
                }

                DateTime firstPointTime = firstRunTime;

                if (Utils.ConvertInt(loop) > 0)
                {
                    for (int i = ch1datapoints; i < memory; i++)
                    {
                        DataPointBase p = new DataPointBase();
                        // Each channel is checked separately, so a missing second channel does not
                        // stop the first from being decoded.
                        if (!string.IsNullOrEmpty(blocS1))
                        {
                            p.PointValueS1 = System.Convert.ToDouble(HexToTempValue(blocS1.Substring(i * 4, 4), offset));
                        }
                        if (!string.IsNullOrEmpty(blocS2))
                        {
                            p.PointValueS2 = System.Convert.ToDouble(HexToTempValue(blocS2.Substring(i * 4, 4), offset));
                        }
                        p.PointTime = firstPointTime;
                        if (i == 0)
                        {
                            p.ElaspsedTime = ConvertSencondToFormmatedTime("0").ToString();
                        }
                        else
                        {
                            p.ElaspsedTime = ConvertSencondToFormmatedTime((list.Count() * Convert.ToInt32(logint)).ToString());
                        }
                        list.Add(p);
                        firstPointTime = firstPointTime.AddSeconds(Convert.ToInt32(logint));
                    }

                    for (int i = 0; i < ch1datapoints; i++)
                    {
                        DataPointBase p = new DataPointBase();
                        if (!string.IsNullOrEmpty(blocS1))
                        {
                            p.PointValueS1 = System.Convert.ToDouble(HexToTempValue(blocS1.Substring(i * 4, 4), offset));
                        }
                        if (!string.IsNullOrEmpty(blocS2))
                        {
                            p.PointValueS2 = System.Convert.ToDouble(HexToTempValue(blocS2.Substring(i * 4, 4), offset));
                        }
                        p.PointTime = firstPointTime;
                        if (list.Count == 0)
                        {
                            p.ElaspsedTime = ConvertSencondToFormmatedTime("0").ToString();
                        }
                        else
                        {
                            p.ElaspsedTime = ConvertSencondToFormmatedTime((list.Count() * Convert.ToInt32(logint)).ToString());
                        }
                        list.Add(p);
                        firstPointTime = firstPointTime.AddSeconds(Convert.ToInt32(logint));
                    }

                }
                else
                {
                    for (int i = 0; i < ch1datapoints; i++)
                    {
                        DataPointBase p = new DataPointBase();

                        if (!string.IsNullOrEmpty(blocS1))
                        {
                            p.PointValueS1 = System.Convert.ToDouble(HexToTempValue(blocS1.Substring(i * 4, 4), offset));
                        }
               
                        if (!string.IsNullOrEmpty(blocS2))
                        {
                            p.PointValueS2 = System.Convert.ToDouble(HexToTempValue(blocS2.Substring(i * 4, 4), offset));
                        }

                        p.PointTime = firstPointTime;
                        if (i == 0)
                        {
                            p.ElaspsedTime = ConvertSencondToFormmatedTime("0").ToString();
                        }
                        else
                        {
                            p.ElaspsedTime = ConvertSencondToFormmatedTime((list.Count() * Convert.ToInt32(logint)).ToString());
                        }
                        // Only the unwrapped branch numbers points from 1. In the wrapped branch
                        // Index is left unset.
                        p.Index = i + 1;
                        list.Add(p);
                        firstPointTime = firstPointTime.AddSeconds(Convert.ToInt32(logint));
                    }
                }

            }
            catch (Exception ex)
            {
                throw ex;
            }

            return list;
        }

        /// <summary>
        /// Humidity version of the ring-buffer unrolling, decoding slots with HexToRHValue. It sets
        /// no elapsed time and has no try block, so a short block or bad interval throws straight
        /// to the caller.
        /// </summary>
        public IList<PointKeyValue> HexRHToPointKeyValue(string bloc, string loop, int memory,string strtm, int ch2datapoints, string logint)
        {
            if (bloc == null) return null;

            List<PointKeyValue> list = new List<PointKeyValue>();


            DateTime firstRunTime;
            if (Utils.ConvertInt(loop) > 0)
            {
                firstRunTime = Utils.ObjectToDateTime(strtm).Value.AddSeconds((memory * System.Convert.ToInt32(Utils.ConvertInt(loop)) + ch2datapoints - memory) * Convert.ToInt32(logint));
            }
            else
            {
                firstRunTime = Utils.ObjectToDateTime(strtm).Value;
            }
            DateTime firstPointTime = firstRunTime;

            if (Utils.ConvertInt(loop) > 0)
            {
                for (int i = ch2datapoints; i < memory; i++)
                {
                    PointKeyValue p = new PointKeyValue();
                    p.PointValue = System.Convert.ToDouble(HexToRHValue(bloc.Substring(i * 4, 4)));
                    p.PointTime = firstPointTime;

                    list.Add(p);
                    firstPointTime = firstPointTime.AddSeconds(Convert.ToInt32(logint));
                }

                for (int i = 0; i< ch2datapoints; i++)
                {
                    PointKeyValue p = new PointKeyValue();
                    p.PointValue = System.Convert.ToDouble(HexToRHValue(bloc.Substring(i * 4, 4)));
                    p.PointTime = firstPointTime;

                    list.Add(p);
                    firstPointTime = firstPointTime.AddSeconds(Convert.ToInt32(logint));
                }
            }
            else
            {
                for (int i = 0; i < ch2datapoints; i++)
                {
                    PointKeyValue p = new PointKeyValue();
                    p.PointValue = System.Convert.ToDouble(HexToRHValue(bloc.Substring(i * 4, 4)));
                    p.PointTime = firstPointTime;

                    list.Add(p);
                    firstPointTime = firstPointTime.AddSeconds(Convert.ToInt32(logint));
                }
            }
            

            return list;
        }

        #region MKT: Mean Kinetic Temperature
        /// <summary>
        /// Computes mean kinetic temperature in °C from readings in hundredths of a degree Celsius.
        /// dH is used directly as the activation-energy-to-gas-constant ratio in kelvin, because dR
        /// is 1.
        /// </summary>
        public static double CalcMKT(List<int> list)
        {
            double sum;
            double sum_ave;
            double b = -1;
            double dH = 10000;
            double dR = 1;
            sum = 0;
            sum_ave = 0;

            try
            {
                foreach (int item in list)
                {
                    // (item + 27315) / 100 turns hundredths of °C into kelvin; 2500 becomes 298.15
                    // K. Each reading adds exp(-10000 / T) to the sum.
                    sum += Math.Exp((b * dH) / (dR * (item + 27315) / 100));
                    sum_ave++;
                }
                var m = Math.Log(sum / sum_ave);

                Debug.WriteLine(Math.E, "MathE");

                // The mean exponent is turned back into kelvin and then into °C. A single reading
                // of 2500 gives m = -10000/298.15 and returns 25.0.
                var mkt = dH / (0 - m) - 273.15;


                // Rounds to one decimal by formatting with "F01" and parsing the text back. Both
                // steps use the current culture.
                return Convert.ToDouble(mkt.ToString("F01"));
            }
            catch
            {
                // Any exception during the calculation returns 0.
                return 0;
            }

        }

        #endregion

        /// <summary>
        /// Same decoding as HexToTempValue, with the offset fixed at 400.
        /// </summary>
        public static string TUXHexToTempValue(string str2ByteHex)
        {
            try
            {
                double temp = Extend.IntPause(str2ByteHex.Substring(0, 3), NumberStyles.HexNumber) + 0.1 * Extend.IntPause(str2ByteHex.Substring(3, 1), NumberStyles.HexNumber);
                string returntemp = (temp - 400).ToString("0.0");
                return returntemp;
            }
            catch
            {
                // The fallback still goes through HexToTempValue at offset 200, so failures return
                // "3896.5", not a value on this method's 400 scale.
                return HexToTempValue("FFFF");
            }
        }

        /// <summary>
        /// Reads six bytes as year minus 2000, month, day, hour, minute and second, so years run
        /// from 2000 to 2255.
        /// </summary>
        public static DateTime HexToDatetime(string datetimehex)
        {
            // The hex-to-byte step is outside the try block. Fewer than six bytes, or an
            // out-of-range field, is caught and returns DateTime.MinValue.
            byte[] result = Utils.HexToByte(datetimehex);

            try
            {
                DateTime dt = new DateTime(result[0] + 2000, result[1], result[2], result[3], result[4], result[5]);
                return dt;
            }
            catch (Exception)
            {
                return DateTime.MinValue;
            }
        }

        /// <summary>
        /// Formats a count of seconds as compact text, leaving out zero parts. For example, 3725
        /// gives "1h2m5s" and 86400 gives "1d".
        /// </summary>
        public static string ConvertSencondToFormmatedTime(string secondString)
        {
            // Null or empty input returns an empty string, not "0s".
            if (string.IsNullOrEmpty(secondString)) return "";
            StringBuilder sb = new StringBuilder();
            int second = 0;
            // Text that does not parse leaves second at 0, so it formats as "0s".
            int.TryParse(secondString, out second);
            TimeSpan span = new TimeSpan(0, 0, second);
            if (span.Days > 0)
            {
                sb.Append(string.Format("{0}d", span.Days));
            }

            if (span.Hours > 0)
            {
                sb.Append(string.Format("{0}h", span.Hours));
            }

            if (span.Minutes > 0)
            {
                sb.Append(string.Format("{0}m", span.Minutes));
            }

            if (span.Seconds > 0)
            {
                sb.Append(string.Format("{0}s", span.Seconds));
            }

            // Zero and negative counts have no positive part, so both come out as "0s".
            if (sb.Length == 0)
            {
                sb.Append(string.Format("{0}s", "0"));
            }

            return sb.ToString();
        }

        /// <summary>
        /// Get Default dateTime string format
        /// </summary>
        /// <returns></returns>
        public static string GetDefaultDateTimeFormat()
        {
            return "yyyy-MM-dd HH:mm:ss";
        }

        /// <summary>
        /// A unit of exactly "C" means temp is Celsius and converts it to Fahrenheit; 25 gives 77.
        /// Any other unit, including lowercase "c", converts Fahrenheit to Celsius; 77 gives 25.
        /// Results are rounded to one decimal.
        /// </summary>
        public static string TransferTemp(string tempunit, string temp)
        {
            if (string.IsNullOrEmpty(tempunit) || string.IsNullOrEmpty(temp)) return string.Empty;
            // Parsing uses the current culture and throws on text that is not a number.
            var value = Convert.ToDouble(temp);
            if (tempunit == "C")
            {
                return Math.Round(((9 * value) / 5 + 32), 1).ToString();
            }

            return Math.Round((5 * (value - 32) / 9), 1).ToString();
        }

        /// <summary>
        /// convert HEX to RH value
        /// </summary>
        /// <param name="str2ByteHex"></param>
        /// <returns></returns>
        public static string HexToRHValue(string str2ByteHex)
        {
            try
            {
                var b1 = Utils.HexToByte(str2ByteHex);
                // The first byte becomes the whole part and the second byte's decimal text becomes
                // the fraction, joined by the system separator. "3705" gives 55 and 5, so "55.5"
                // with a dot separator.
                string returnrh = b1[0].ToString() + Utils.CurrentSysDecSpt + b1[1].ToString();
                return returnrh;
            }
            catch
            {
                // On failure it returns the same "3896.5" fallback as the temperature decoders.
                return HexToTempValue("FFFF");
            }
        }

        /// <summary>
        /// From 0d0h0m0s to seconds
        /// </summary>
        /// <param name="originalString"></param>
        /// <returns></returns>
        public static string GetSecondsFromFormatString(string originalString)
        {
            if (string.IsNullOrEmpty(originalString)) return "0";

            int totalsecond = 0;

            int k = originalString.IndexOf("d");

            if (k > -1)
            {
                // Text such as "30 seconds" contains a 'd', so it is caught here. The number
                // before "second" is added, and the text is cut down to that number so that the h,
                // m and s searches below find nothing.
                int j = originalString.ToLower().IndexOf("second");
                if (j > 0)
                {
                    totalsecond += Convert.ToInt32(originalString.Substring(0, j).Trim());
                    originalString = originalString.Substring(0, j).Trim();
                }
                else
                {
                    totalsecond += Convert.ToInt32(originalString.Substring(0, k)) * 24 * 60 * 60;
                    originalString = originalString.Substring(k + 1, originalString.Length - k - 1);
                }
            }
            // Each unit's part has already been cut off, so a later marker search only sees what
            // remains. A non-numeric prefix makes Convert.ToInt32 throw.
            k = originalString.IndexOf("h");
            if (k > -1)
            {
                totalsecond += Convert.ToInt32(originalString.Substring(0, k)) * 60 * 60;
                originalString = originalString.Substring(k + 1, originalString.Length - k - 1);
            }
            k = originalString.IndexOf("m");
            if (k > -1)
            {
                totalsecond += Convert.ToInt32(originalString.Substring(0, k)) * 60;
                originalString = originalString.Substring(k + 1, originalString.Length - k - 1);
            }
            k = originalString.IndexOf("s");
            if (k > -1)
            {
                totalsecond += Convert.ToInt32(originalString.Substring(0, k));
                originalString = originalString.Substring(k + 1, originalString.Length - k - 1);
            }

            return totalsecond.ToString();
        }
    }
}
