/*
 * Fills settings for several devices, writes them through the concrete builders and
 * CFGDirectorPages, and checks the pages byte by byte against worked values. The test sets
 * DeviceModel and FirmWare on the builder itself. Alarms are SensorInfo entries whose type is a
 * name such as Single or Cumulative.
 */
using System;
using System.Linq;
using SelsaRio.Config.ConfigurationSetting;
using SelsaRio.Config.ConfigurationSetting.ConfigurationDevices;
using Xunit;
using static SelsaRio.Tests.CfgFile;

namespace SelsaRio.Tests
{
    public class ConfigurationSettingTests
    {
        private static ConfigurationInfo Setting(string deviceCode, int alarmMode, params SensorInfo[] alarms)
        {
            // Each alarm entry becomes a row for sensor 1 that carries the alarm mode itself, so
            // the mode is given once per call.
            foreach (SensorInfo alarm in alarms)
            {
                alarm.SensorNo = 1;
                alarm.AlarmModeList = alarmMode;
            }
            return new ConfigurationInfo
            {
                DeviceCode = deviceCode,
                MinFw = "20",
                CFGFileTimeZone = "+08:00",
                TripNote = "note",
                PDFReportTitle = "title",
                LoggingInterval = 600,
                LoggingCycle = 24,
                LoggingMode = 1,
                StartMode = 1,
                StartDelay = 5,
                EnableRepeatStart = true,
                DisableStopButton = false,
                EnableAccessKeySetup = true,
                EnableAccessKey = true,
                AccessKey = "1234",
                AckMode = 0,
                Unit = 1,
                ProfileID = "ABC",
                PDFDST = false,
                PDFTimeZone = "+01:00",
                PDFLanguage = 0,
                PDFDateFormat = 1,
                PDFShowDataList = true,
                UploadType = 1,
                ShipmentNumber = "SHIP",
                CompanyNumber = "COMP",
                Sensors = alarms.ToList()
            };
        }

        private static SensorInfo Alarm(string zone, double limit, string type, int delay)
        {
            return new SensorInfo { AlarmZone = zone, AlarmLimit = limit, AlarmType = type, AlarmDelay = delay };
        }

        private static byte[] Write(CFGBuilderPage builder, ConfigurationInfo setting)
        {
            // The model and firmware set here form the 3-byte head of each page and enter its MD5.
            builder.DeviceModel = Convert.FromHexString(setting.DeviceCode);
            builder.FirmWare = new byte[] { 20 };
            return CfgFile.Write(stream => new CFGDirectorPages().Construct(builder, setting, stream));
        }

        [Fact]
        public void Tempod100X_WritesPagesInOrderWithTheSettings()
        {
            ConfigurationInfo setting = Setting("0217", 2, Alarm("H1", 8, "Single", 600), Alarm("L1", 2, "Cumulative", 1200), Alarm("L2", -5.5, "Single", 70000));

            byte[] file = Write(new Tempod_100X("0000"), setting);

            Assert.Equal(2560, file.Length);
            byte[] page1 = Page(file, 0, 1, "0217", 20);
            byte[] page3 = Page(file, 1, 3, "0217", 20);
            byte[] page2 = Page(file, 2, 2, "0217", 20);
            byte[] page4 = Page(file, 3, 4, "0217", 20);
            // Four pages are written, in the order 1, 3, 2, 4; the fifth slot is only FF filler.
            Assert.All(file[2048..], b => Assert.Equal(0xFF, b));
            Assert.Equal("01E0", Hex(page1, 0, 0, 2));
            // Setup and key are both on and a verify password is given, so the type is 04. Then
            // come 0000 and the access key 1234, each padded to 8 ASCII bytes.
            Assert.Equal("04" + "3030303000000000" + "3132333400000000", Hex(page1, 0, 2, 17));
            Assert.Equal("02580018" + "F8" + "0005", Hex(page2, 0, 0, 7));
            Assert.Equal("0101", Hex(page2, 0, 14, 2));
            Assert.Equal("02" + "0000" + "C0" + "81" + "80", Hex(page2, 2, 0, 6));
            // Limits are value + 200: 8 gives 0D00, 2 gives 0CA0, and -5.5 gives 194.5 = 0C2 with
            // tenths 5.
            Assert.Equal("0D00" + "0CA0" + "0C25", Hex(page2, 3, 4, 6));
            // 70000 seconds fills all 3 delay bytes as 011170.
            Assert.Equal("000258" + "0004B0" + "011170", Hex(page2, 4, 6, 9));
            Assert.Equal("0E0C1F000000" + "01", Hex(page2, 8, 0, 7));
            // PDFDST false is written as 00, followed by the PDF zone +01:00 as 60 minutes, 003C.
            Assert.Equal("00" + "003C" + "00" + "01" + "01" + "01", Hex(page2, 10, 0, 7));
            Assert.Equal("53484950", Hex(page2, 14, 0, 4));
            Assert.Equal("434F4D50", Hex(page2, 15, 0, 4));
            Assert.Equal("00000000000000000000", Hex(page3, 0, 0, 10));
            // Length byte 4, then the note in ASCII.
            Assert.Equal("04" + "6E6F7465", Hex(page3, 1, 0, 5));
            Assert.Equal("05" + "7469746C65", Hex(page4, 0, 0, 6));
        }

        [Fact]
        public void Tempod1000_WritesEightZonesWarningsAndUploadTarget()
        {
            SensorInfo h1 = Alarm("H1", 8, "Single", 600);
            h1.WarningEnable = true;
            h1.WarningDelay = 60;
            SensorInfo l1 = Alarm("L1", 2, "Cumulative", 1200);
            l1.WarningEnable = true;
            l1.WarningDelay = 120;
            // H1 and L1 also carry warnings; their delays, 60 and 120, show up as 00003C and
            // 000078 at the end of row 2.
            ConfigurationInfo setting = Setting("0501", 2, Alarm("H4", 0, "Single", 0), h1, l1, Alarm("L2", -5.5, "Single", 70000));
            setting.UploadTarget = "https://upload.example/t";

            byte[] file = Write(new Tempod_1000("0000"), setting);

            Page(file, 0, 1, "0501", 20);
            Page(file, 1, 3, "0501", 20);
            byte[] page2 = Page(file, 2, 2, "0501", 20);
            Page(file, 3, 4, "0501", 20);
            byte[] page5 = Page(file, 4, 5, "0501", 20);
            Assert.Equal("68747470733A2F2F75706C6F61642E6578616D706C652F74FF", Hex(page5, 0, 0, 25));
            Assert.Equal("010101", Hex(page2, 0, 13, 3));
            Assert.Equal("0101" + "00", Hex(page2, 1, 12, 3));
            Assert.Equal("02" + "40" + "0000" + "C0" + "81" + "80" + "0000", Hex(page2, 2, 0, 9));
            Assert.Equal("00003C" + "000078", Hex(page2, 2, 10, 6));
            // Limits here are + 400: 8 gives 408 = 198, 2 gives 1920, and -5.5 gives 394.5 = 18A
            // with tenths 5.
            Assert.Equal("1980" + "1920" + "18A5", Hex(page2, 3, 6, 6));
            // The L2 delay 011170 is split: 01 ends row 4 and 1170 starts row 5.
            Assert.Equal("000258" + "0004B0" + "01", Hex(page2, 4, 9, 7));
            Assert.Equal("1170", Hex(page2, 5, 0, 2));
            Assert.Equal("414243", Hex(page2, 8, 10, 3));
            Assert.Equal("0101", Hex(page2, 10, 14, 2));
        }

        [Fact]
        public void Itag4_WritesPagesWithoutPassword()
        {
            // The shared settings enable the access key, yet ITAG4 leaves the byte after the time
            // zone FF.
            ConfigurationInfo setting = Setting("0105", 1, Alarm("H1", 8, "Single", 600), Alarm("L1", 2, "Cumulative", 1200));

            byte[] file = Write(new ITAG4(), setting);

            byte[] page1 = Page(file, 0, 1, "0105", 20);
            Page(file, 1, 3, "0105", 20);
            byte[] page2 = Page(file, 2, 2, "0105", 20);
            Page(file, 3, 4, "0105", 20);
            Assert.All(file[2048..], b => Assert.Equal(0xFF, b));
            Assert.Equal("01E0FF", Hex(page1, 0, 0, 3));
            Assert.Equal("F80005", Hex(page2, 0, 4, 3));
            Assert.Equal("01" + "0000" + "C0" + "81" + "00", Hex(page2, 2, 0, 6));
            Assert.Equal("0D000CA0", Hex(page2, 3, 4, 4));
            Assert.Equal("000258" + "0004B0", Hex(page2, 4, 6, 6));
            Assert.Equal("414243", Hex(page2, 8, 10, 3));
        }

        [Fact]
        public void StartModesAndSeparateAlarms_WriteTheirBytes()
        {
            ConfigurationInfo setting = Setting("0216", 1, Alarm("H1", 8, "Cumulative", 300), Alarm("L1", 2, "Single", 60));
            setting.StartMode = 2;
            setting.StartTime = new DateTime(2026, 12, 10, 8, 30, 15);

            byte[] page2 = Page(Write(new Tempod_50X("0000"), setting), 2, 2, "0216", 20);

            // StartMode 2 writes the start time through DateTimeToHex: one byte each for year
            // minus 2000, month, day, hour, minute and second.
            Assert.Equal("8F" + "FFFF" + "1A0C0A081E0F", Hex(page2, 0, 4, 9));
            // In mode 1, cumulative H1 gives C1, which is 11000001 with its low bit set by the
            // type, and single L1 gives 80.
            Assert.Equal("01" + "0000" + "C1" + "80" + "00", Hex(page2, 2, 0, 6));
            Assert.Equal("0D000CA0", Hex(page2, 3, 4, 4));
            Assert.Equal("00012C" + "00003C", Hex(page2, 4, 6, 6));

            setting.StartMode = 3;
            setting.TempCondOperator = 2;
            setting.TempCondHi = 30;
            setting.TempCondLo = -10;

            page2 = Page(Write(new Tempod_200XB("0000"), setting), 2, 2, "0216", 20);

            Assert.Equal("83FF", Hex(page2, 0, 4, 2));
            // Both bounds are + 400: 30 gives 430 = 1AE with tenths 0, and -10 gives 390 = 186
            // with tenths 0.
            Assert.Equal("1AE0" + "1860", Hex(page2, 1, 0, 4));
        }

        [Fact]
        public void ChineseReport_WritesGb2312TextAndNegativeTimeZone()
        {
            ConfigurationInfo setting = Setting("0215", 0);
            setting.PDFLanguage = 1;
            setting.TripNote = "温度记录";
            // No alarms are given; the test covers only the text encoding and a negative zone.
            setting.CFGFileTimeZone = "UTC-05:30";

            byte[] file = Write(new Tempod_30("0000"), setting);

            // -05:30 is -330 minutes, written as the 16-bit two's complement FEB6.
            Assert.Equal("FEB6", Hex(Page(file, 0, 1, "0215", 20), 0, 0, 2));
            // The note in gb2312 takes 8 bytes for 4 characters.
            Assert.Equal("08" + "CEC2B6C8BCC7C2BC", Hex(Page(file, 1, 3, "0215", 20), 1, 0, 9));
            // PDFLanguage 1 appears at row 10, column 3.
            Assert.Equal("01", Hex(Page(file, 2, 2, "0215", 20), 10, 3, 1));
        }
    }
}
