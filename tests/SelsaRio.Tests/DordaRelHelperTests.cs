/*
 * Exercises the DordaRelHelper decoders that turn hex memory blocks into timed readings, for a
 * straight memory and for one that has wrapped. It also covers the temperature, humidity,
 * duration, date and model-table conversions. Each case feeds fixed hex and compares a formatted
 * string or array, so a failure shows which point or field differs.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using SelsaRio.DataParser;
using SelsaRio.DataParser.Common;
using Xunit;

namespace SelsaRio.Tests
{
    public class DordaRelHelperTests
    {
        // 25.5, -20.0 and 3.2 degrees with the offset 400
        private const string Block = "1A95" + "17C0" + "1932";

        /// <summary>
        /// Renders the points as "HH:mm=value/elapsed" joined by spaces, so one string comparison
        /// checks the time, value and elapsed label of every point in order.
        /// </summary>
        private static string Points(IEnumerable<PointKeyValue> points)
        {
            return string.Join(" ", points.Select(p => $"{p.PointTime:HH:mm}={p.PointValue}/{p.ElaspsedTime}"));
        }

        [Fact]
        public void HexTHToPointKeyValue_DecodesPlainAndLoopedMemory()
        {
            // With the loop flag "0" the points come out in memory order, one 60-second interval
            // apart, and the elapsed time is counted from the first point.
            IList<PointKeyValue> plain = DordaRelHelper.HexTHToPointKeyValue(Block, "0", 3, "2026-12-01 09:00:00", 3, "60");
            Assert.Equal("09:00=25.5/0s 09:01=-20/1m 09:02=3.2/2m", Points(plain));

            // the memory of 3 points wrapped once; the newest point sits at index 0
            IList<PointKeyValue> looped = DordaRelHelper.HexTHToPointKeyValue(Block, "1", 3, "2026-12-01 09:00:00", 1, "60");
            // The output starts at index 1, runs to index 2, then wraps to index 0, so the newest
            // value, 25.5, comes last at 09:03.
            Assert.Equal("09:01=-20/0s 09:02=3.2/1m 09:03=25.5/2m", Points(looped));

            // Encoding the decoded points again gives back the original three 2-byte values, so
            // PointKeyValueToHex undoes the plain decoding.
            Assert.Equal(Convert.FromHexString(Block), DordaRelHelper.PointKeyValueToHex(plain.ToList()));
        }

        [Fact]
        public void HexTHToDataPointBase_DecodesBothSensors()
        {
            List<DataPointBase> plain = DordaRelHelper.HexTHToDataPointBase(Block, "190019A0", "0", 3, "2026-12-01 09:00:00", 2, "30");
            // The count of 2 keeps only the first two of the three slots, 30 seconds apart, and
            // Index counts from 1.
            Assert.Equal(new[] { "09:00:00 25.5 0 1", "09:00:30 -20 10 2" }, plain.Select(p => $"{p.PointTime:HH:mm:ss} {p.PointValueS1} {p.PointValueS2} {p.Index}"));

            List<DataPointBase> looped = DordaRelHelper.HexTHToDataPointBase(Block, Block, "1", 3, "2026-12-01 09:00:00", 1, "60");
            Assert.Equal(new[] { "-20 0s", "3.2 1m", "25.5 2m" }, looped.Select(p => $"{p.PointValueS2} {p.ElaspsedTime}"));

            // one sensor's block only, the other null or empty
            List<DataPointBase> loopedS1 = DordaRelHelper.HexTHToDataPointBase(Block, null, "1", 3, "2026-12-01 09:00:00", 1, "60");
            // With the second block null or empty, PointValueS2 formats as empty while S1 still
            // decodes in the same order as the two-block case.
            Assert.Equal(new[] { "-20/", "3.2/", "25.5/" }, loopedS1.Select(p => $"{p.PointValueS1}/{p.PointValueS2}"));
            List<DataPointBase> plainS1 = DordaRelHelper.HexTHToDataPointBase(Block, "", "0", 3, "2026-12-01 09:00:00", 3, "60");
            Assert.Equal(new[] { "25.5/", "-20/", "3.2/" }, plainS1.Select(p => $"{p.PointValueS1}/{p.PointValueS2}"));
        }

        [Fact]
        public void HexRHToPointKeyValue_DecodesHumidity()
        {
            // Eight hex digits give two readings, four digits each. Unlike the static decoders,
            // HexRHToPointKeyValue is an instance method.
            IList<PointKeyValue> rh = new DordaRelHelper().HexRHToPointKeyValue("2D053C00", "0", 2, "2026-12-01 09:00:00", 2, "60");

            Assert.Equal(new[] { "09:00 45.5", "09:01 60.0" }, rh.Select(p => $"{p.PointTime:HH:mm} {p.PointValue:0.0}"));

            // where the decimal separator is a comma
            CultureInfo culture = CultureInfo.CurrentCulture;
            CultureInfo comma = (CultureInfo)CultureInfo.InvariantCulture.Clone();
            comma.NumberFormat.NumberDecimalSeparator = ",";
            comma.NumberFormat.NumberGroupSeparator = ".";
            CultureInfo.CurrentCulture = comma;
            try
            {
                Assert.Equal(45.5, new DordaRelHelper().HexRHToPointKeyValue("2D05", "0", 1, "2026-12-01 09:00:00", 1, "60")[0].PointValue);
            }
            finally
            {
                CultureInfo.CurrentCulture = culture;
            }
        }

        [Fact]
        public void Temperatures_ConvertBothWays()
        {
            Assert.Equal("25.5", DordaRelHelper.HexToTempValue("0E15"));
            Assert.Equal("-20.0", DordaRelHelper.TUXHexToTempValue("17C0"));
            Assert.Equal(0x1A95, DordaRelDataParser.TUXTempValueToHex(25.5));
            // 25 in C gives 77, and -4 in F gives -20, so the value is converted out of the named
            // unit. A null unit gives an empty string.
            Assert.Equal("77", DordaRelHelper.TransferTemp("C", "25"));
            Assert.Equal("-20", DordaRelHelper.TransferTemp("F", "-4"));
            Assert.Equal(string.Empty, DordaRelHelper.TransferTemp(null, "25"));
            Assert.Equal(25.0, DordaRelHelper.CalcMKT(new List<int> { 2500, 2500 }));
            // The inputs are hundredths of a degree, as 2500 giving 25.0 shows. The plain mean
            // here is 9.0 but the result is 13.9, so higher readings weigh more.
            Assert.Equal(13.9, DordaRelHelper.CalcMKT(new List<int> { 200, 400, 600, 800, 2500 }));
        }

        [Fact]
        public void DurationsAndDates_ConvertBothWays()
        {
            // 93784 = 86400 + 2×3600 + 3×60 + 4, which gives "1d2h3m4s". Zero gives "0s", not an
            // empty string.
            Assert.Equal("1d2h3m4s", DordaRelHelper.ConvertSencondToFormmatedTime("93784"));
            Assert.Equal("0s", DordaRelHelper.ConvertSencondToFormmatedTime("0"));
            Assert.Equal("93784", DordaRelHelper.GetSecondsFromFormatString("1d2h3m4s"));
            Assert.Equal("300", DordaRelHelper.GetSecondsFromFormatString("5m"));
            Assert.Equal("1d 2h 3m 4s", new DataSensorAlarmViolation { Duration = 93784 }.Display_Duration);
            // Each byte is one field: 1A=26 gives 2026, then 0C is month 12, 0A is day 10, and 08
            // 1E 0F give 08:30:15. In the second case month 0D is 13, so the result is
            // DateTime.MinValue instead of an exception.
            Assert.Equal(new DateTime(2026, 12, 10, 8, 30, 15), DordaRelHelper.HexToDatetime("1A0C0A081E0F"));
            Assert.Equal(DateTime.MinValue, DordaRelHelper.HexToDatetime("1A0D0A081E0F"));
        }

        [Fact]
        public void ModelConfig_GivesTheTablesOfAKnownCode()
        {
            Assert.Equal(new object[] { 72000, "Tempod 100X", 2, true, -50.0, 70.0, "90", "%", "=" }, new object[]
            {
                ModelConfig.GetMemory(DeviceField.TEMPOD1000), ModelConfig.GetDevice("0217"), ModelConfig.GetSensorQty("0106"), ModelConfig.GetIsCH2("0106"),
                ModelConfig.GetMeasLo("0216", 1), ModelConfig.GetMeasHi("0216", 1), ModelConfig.GetBat("0208", "5A"), ModelConfig.GetBatterySymbole("0205"), ModelConfig.GetIsOperatorEqual("0309")
            });
            // Every getter falls back to 0, an empty string, false or 0.0 for the unknown code
            // 0999 rather than throwing.
            Assert.Equal(new object[] { 0, "", 0, false, 0.0, 0.0, "", "", "" }, new object[]
            {
                ModelConfig.GetMemory("0999"), ModelConfig.GetDevice("0999"), ModelConfig.GetSensorQty("0999"), ModelConfig.GetIsCH2("0999"),
                ModelConfig.GetMeasLo("0999", 1), ModelConfig.GetMeasHi("0999", 1), ModelConfig.GetBat("0999", "5A"), ModelConfig.GetBatterySymbole("0999"), ModelConfig.GetIsOperatorEqual("0999")
            });
        }
    }
}
