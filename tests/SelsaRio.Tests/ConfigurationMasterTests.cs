/*
 * Writes .cfg files for several device codes through CfgFileCreator.Create and CFGDirectorPages,
 * then checks page order, page frames and single bytes against hand-worked values. Each field is
 * read through CfgFile.Hex at a row and column, so a moved field shows up as a wrong hex string.
 * Two more tests cover the old and new values raised by the model classes and the ordering of
 * SensorAlarm.
 */
using System;
using System.Collections.Generic;
using SelsaRio.Config.Common;
using SelsaRio.Config.ConfigurationMaster;
using Xunit;
using static SelsaRio.Tests.CfgFile;

namespace SelsaRio.Tests
{
    public class ConfigurationMasterTests
    {
        /// <summary>
        /// One sensor, number 1, holds every alarm; MinFw "12" becomes head byte 12, and +08:00
        /// becomes 480 minutes, 01E0.
        /// </summary>
        private static ConfigurationInfo Model(string deviceCode, int alarmMode, params SensorAlarm[] alarms)
        {
            return new ConfigurationInfo
            {
                DeviceCode = deviceCode,
                MinFw = "12",
                CFGFileTimeZone = "+08:00",
                TripNote = "note",
                PDFReportTitle = "title",
                LoggingInterval = 300,
                LoggingCycle = 48,
                StartMode = 1,
                DisableStopButton = true,
                EnableAccessKeySetup = false,
                Unit = 0,
                ProfileID = "P01",
                PDFDST = true,
                PDFTimeZone = "+08:00",
                PDFLanguage = 0,
                PDFDateFormat = 2,
                PDFShowDataList = true,
                ShipmentNumber = "SHIP",
                CompanyNumber = "COMP",
                Sensors = new List<Sensor> { new Sensor { SensorNo = 1, AlarmMode = alarmMode, SensorAlarms = new List<SensorAlarm>(alarms) } }
            };
        }

        private static SensorAlarm Alarm(string zone, decimal limit, int type, int delay)
        {
            return new SensorAlarm { AlarmZone = zone, AlarmLimit = limit, AlarmType = type, AlarmDelay = delay, IsEnabled = true };
        }

        private static byte[] Write(ConfigurationInfo model, string verifyPwd = null)
        {
            CfgFileCreator device = CfgFileCreator.Create(model, verifyPwd);
            return CfgFile.Write(stream => new CFGDirectorPages().Construct(device, model, stream));
        }

        [Fact]
        public void Itag4_WritesPagesInOrderWithTheModel()
        {
            ConfigurationInfo model = Model("0105", 2, Alarm("H2", 10m, 0, 600), Alarm("H1", 8m, 1, 300), Alarm("L1", 2.5m, 0, 60));
            model.UploadType = 1;

            byte[] file = Write(model);

            // Five 512-byte slots; for code 0105 the pages come in the order 1, 3, 2, 5, 4.
            Assert.Equal(2560, file.Length);
            byte[] page1 = Page(file, 0, 1, "0105", 12);
            Page(file, 1, 3, "0105", 12);
            byte[] page2 = Page(file, 2, 2, "0105", 12);
            byte[] page5 = Page(file, 3, 5, "0105", 12);
            byte[] page4 = Page(file, 4, 4, "0105", 12);
            Assert.Equal("01E0FF", Hex(page1, 0, 0, 3));
            Assert.Equal("012C0030" + "F8" + "0005", Hex(page2, 0, 0, 7));
            Assert.Equal("FF00", Hex(page2, 0, 14, 2));
            // Mode 2 writes each zone given: C1 differs from C0 only in the low bit, which is set
            // because H1 is cumulative, and L1 gives 80.
            Assert.Equal("02" + "00" + "C0" + "C1" + "80" + "00", Hex(page2, 2, 0, 6));
            // Limits are value + 200: 10 gives 210 = 0D2 with tenths 0, 8 gives 0D00, and 2.5
            // gives 202.5 = 0CA with tenths 5.
            Assert.Equal("0D20" + "0D00" + "0CA5", Hex(page2, 3, 2, 6));
            // Delays are 3-byte big-endian seconds: 600, 300 and 60.
            Assert.Equal("000258" + "00012C" + "00003C", Hex(page2, 4, 3, 9));
            Assert.Equal("0E0C1F000000" + "00", Hex(page2, 8, 0, 7));
            Assert.Equal("503031", Hex(page2, 8, 10, 3));
            Assert.Equal("01" + "01E0" + "00" + "FFFF" + "01", Hex(page2, 10, 0, 7));
            // Neither shipment info nor an upload target is set, so all 256 bytes of page 5 stay
            // FF.
            Assert.All(page5, b => Assert.Equal(0xFF, b));
            Assert.Equal("05" + "7469746C65", Hex(page4, 0, 0, 6));
        }

        [Fact]
        public void Itag4Sp_WritesShipmentInfoOnPage5WithoutProfileId()
        {
            ConfigurationInfo model = Model("0108", 1, Alarm("H1", 8m, 0, 600), Alarm("H2", 10m, 0, 600), Alarm("L1", 2m, 0, 60));
            model.ShipmentInfo = new Dictionary<string, string> { { "From", "Taipei" }, { "To", "Lyon" }, { "DestinationCountry", "Lyon Saint-Exupery Airport" } };

            byte[] file = Write(model);

            byte[] page2 = Page(file, 2, 2, "0108", 12);
            byte[] page5 = Page(file, 3, 5, "0108", 12);
            // Mode 1 leaves out H2: only H1 and L1 carry flag bytes, and H2's limit below stays
            // FFFF.
            Assert.Equal("01" + "0000" + "C0" + "80" + "00", Hex(page2, 2, 0, 6));
            Assert.Equal("FFFF" + "0D00" + "0CA0", Hex(page2, 3, 2, 6));
            // The model still has ProfileID P01, yet code 0108 leaves these three bytes FF.
            Assert.Equal("FFFFFF", Hex(page2, 8, 10, 3));
            // Each entry is 40 bytes: a 16-byte key and then a 24-byte value, both zero-padded.
            // From and Taipei start at offset 0, and To and Lyon at offset 40 (row 2, column 8).
            Assert.Equal("46726F6D" + new string('0', 24) + "546169706569" + new string('0', 36), Hex(page5, 0, 0, 40));
            Assert.Equal("546F" + new string('0', 28) + "4C796F6E" + new string('0', 40), Hex(page5, 2, 8, 40));
            // a key keeps to its 16 bytes and a value to its 24
            Assert.Equal(Convert.ToHexString(System.Text.Encoding.ASCII.GetBytes("DestinationCount" + "Lyon Saint-Exupery Airpo")), Hex(page5, 5, 0, 40));
            // Offset 120, just past the three entries, stays FF.
            Assert.Equal("FF", Hex(page5, 7, 8, 1));
        }

        [Fact]
        public void Tempod100X_WritesAccessKeyRepeatStartTempStartAndChineseNote()
        {
            ConfigurationInfo model = Model("0217", 1, Alarm("H1", 8m, 0, 600));
            model.EnableAccessKeySetup = true;
            model.EnableAccessKey = false;
            model.EnableRepeatStart = true;
            model.StartMode = 3;
            model.TempCondOperator = 1;
            model.TempCondHi = 30;
            model.PDFLanguage = 1;
            model.TripNote = "温度记录";

            // With setup on and the key off, the revoke type 01 is written. The verify password
            // 8888 fills 4 of its 8 bytes, and no new key follows, so the last 8 bytes are zero.
            byte[] file = Write(model, "8888");

            byte[] page1 = Page(file, 0, 1, "0217", 12);
            byte[] page3 = Page(file, 1, 3, "0217", 12);
            byte[] page2 = Page(file, 2, 2, "0217", 12);
            Assert.Equal("01" + "3838383800000000" + "0000000000000000", Hex(page1, 0, 2, 17));
            // PDFLanguage 1 picks gb2312; the length byte counts the 8 encoded bytes, two per
            // character, not the 4 characters.
            Assert.Equal("08" + "CEC2B6C8BCC7C2BC", Hex(page3, 1, 0, 9));
            Assert.Equal("81FF", Hex(page2, 0, 4, 2));
            // TempCondHi 30 is written + 400: 430 = 1AE with tenths 0. The low bound is unset and
            // stays FFFF.
            Assert.Equal("1AE0FFFF", Hex(page2, 1, 0, 4));
            Assert.Equal("0100", Hex(page2, 0, 14, 2));
            Assert.Equal("FFFFFF", Hex(page2, 8, 10, 3));
            Assert.Equal("01" + "02" + "01" + "FF", Hex(page2, 10, 3, 4));
        }

        [Fact]
        public void Tempod1000_WritesEightZonesLoggingModeAndUploadTarget()
        {
            // The 70000-second L2 delay needs all three bytes, which exercises the split from row
            // 4 into row 5.
            ConfigurationInfo model = Model("0501", 2, Alarm("H4", 0m, 0, 0), Alarm("H1", 12.5m, 0, 600), Alarm("L1", 1.5m, 1, 900), Alarm("L2", -3m, 0, 70000));
            model.LoggingMode = 2;
            model.PDFShowDaily = true;
            model.PDFShowEvents = false;
            model.UploadTarget = "https://upload.example/t";
            model.UploadType = 2;

            byte[] file = Write(model, "8888");

            byte[] page2 = Page(file, 2, 2, "0501", 12);
            byte[] page5 = Page(file, 3, 5, "0501", 12);
            Assert.Equal("02", Hex(page2, 0, 13, 1));
            // H4 gets only its 40 byte, with no limit or delay. H1 is C0, L1 is 81 because it is
            // cumulative, and L2 is 80.
            Assert.Equal("02" + "40" + "0000" + "C0" + "81" + "80" + "0000" + "FF", Hex(page2, 2, 0, 10));
            // Limits are value + 400: 12.5 gives 412.5 = 19C with tenths 5, 1.5 gives 1915, and -3
            // gives 397 = 18D with tenths 0.
            Assert.Equal("19C5" + "1915" + "18D0" + "FF", Hex(page2, 3, 6, 7));
            // 70000 = 011170: its first byte lands in the last column of row 4, and the rest
            // starts row 5.
            Assert.Equal("000258" + "000384" + "01", Hex(page2, 4, 9, 7));
            Assert.Equal("1170FF", Hex(page2, 5, 0, 3));
            Assert.Equal("02" + "01" + "01" + "00", Hex(page2, 10, 4, 4));
            Assert.Equal("0102", Hex(page2, 10, 14, 2));
            Assert.Equal("68747470733A2F2F75706C6F61642E6578616D706C652F74FF", Hex(page5, 0, 0, 25));

            // alarm mode 1 places H1 and L1 only, one zone before their mode-2 places
            model.Sensors[0].AlarmMode = 1;
            page2 = Page(Write(model, "8888"), 2, 2, "0501", 12);
            // Mode 1 moves H1 to column 3 and L1 to column 4, and skips H4 and L2.
            Assert.Equal("01" + "0000" + "C0" + "81" + "000000" + "00" + "FF", Hex(page2, 2, 0, 10));
            Assert.Equal("19C5" + "1915" + "FF", Hex(page2, 3, 4, 5));
            Assert.Equal("000258" + "000384" + "FF", Hex(page2, 4, 6, 7));
            // With L2 skipped, the split-delay bytes at the end of row 4 and the start of row 5
            // stay FF.
            Assert.Equal("FFFF", Hex(page2, 4, 15, 2));
        }

        [Fact]
        public void Create_RefusesACodeWithoutDevice()
        {
            Assert.Throws<NotSupportedException>(() => CfgFileCreator.Create(Model("0999", 1)));
        }

        [Fact]
        public void Model_RaisesOldAndNewValues()
        {
            ConfigurationInfo model = new ConfigurationInfo();
            List<PropertyChangedExtendedEventArgs> changes = new List<PropertyChangedExtendedEventArgs>();
            model.PropertyChanged += (sender, e) => changes.Add((PropertyChangedExtendedEventArgs)e);
            model.TripNote = "a";
            model.TripNote = "b";
            model.StartMode = 1;

            // Setting StartMode 1 also sets StartDelay to 5, and that change is raised after
            // StartMode's own event.
            Assert.Equal(5, model.StartDelay);
            Assert.Equal(new[] { "TripNote", "TripNote", "StartMode", "StartDelay" }, changes.ConvertAll(c => c.PropertyName));
            // changes[1] is the second TripNote set, so its old value is the new value of the
            // first.
            Assert.Equal("a", changes[1].OldValue);
            Assert.Equal("b", changes[1].NewValue);
            Assert.Equal(5, changes[3].NewValue);

            SensorAlarm alarm = Alarm("H1", 8m, 0, 600);
            PropertyChangedExtendedEventArgs limit = null;
            alarm.PropertyChanged += (sender, e) => limit = (PropertyChangedExtendedEventArgs)e;
            alarm.AlarmLimit = 9.5m;
            Assert.Equal(8m, limit.OldValue);
            Assert.Equal(9.5m, limit.NewValue);
        }

        [Fact]
        public void SensorAlarm_OperatorAndCompareTo()
        {
            // The zone is matched without regard to case, so lower-case h2 still counts as a high
            // zone; an unknown zone gives null.
            Assert.Equal(">", Alarm("h2", 10m, 0, 60).Operator);
            Assert.Equal("<", Alarm("L1", 2m, 0, 60).Operator);
            Assert.Null(Alarm("X", 2m, 0, 60).Operator);
            Assert.Equal(0, Alarm("L1", 2m, 0, 60).CompareTo(Alarm("L1", 2m, 0, 60)));
            Assert.True(Alarm("L1", 2m, 0, 60).CompareTo(Alarm("L1", 2m, 0, 120)) < 0);
            Assert.True(Alarm("L1", 2m, 0, 120).CompareTo(Alarm("L1", 2m, 0, 60)) > 0);
            List<SensorAlarm> alarms = new List<SensorAlarm> { Alarm("L1", 2m, 0, 60), Alarm("H2", 10m, 0, 60), Alarm("H1", 8m, 0, 60) };
            alarms.Sort();
            Assert.Equal(new[] { "H1", "H2", "L1" }, alarms.ConvertAll(a => a.AlarmZone));
        }
    }
}
