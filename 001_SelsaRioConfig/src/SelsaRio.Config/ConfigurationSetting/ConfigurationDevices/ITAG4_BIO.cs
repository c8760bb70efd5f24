/*
 * Turns a ConfigurationInfo into the four byte pages of a device configuration. Each BuildPage
 * method fills an Itag4PageN object field by field, mostly by formatting numbers as fixed-width
 * hex text and decoding it with Utils.HexToByte or by ASCII-encoding strings. It then hands the
 * page object to the shared Itag4Series instance, which writes the out array. Page 1 takes model
 * and firmware from the setting, while pages 2 to 4 copy the DeviceModel and FirmWare properties,
 * so those properties must be assigned before BuildPage2, BuildPage3 or BuildPage4 is called, or
 * null is passed on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using SelsaRio.Config.Common;
using SelsaRio.Config.ConfigurationSetting.ConfigurationSeries;

namespace SelsaRio.Config.ConfigurationSetting.ConfigurationDevices
{
    public class ITAG4_BIO : CFGBuilderPage
    {
        /// <summary>
        /// Created once in the constructor and reused by every BuildPage call to turn the filled
        /// page objects into bytes.
        /// </summary>
        Itag4Series ItagSeries;
        public ITAG4_BIO()
        {
            ItagSeries = new Itag4Series();
        }
        public override byte[] DeviceModel { get; set; }
        public override byte[] FirmWare { get; set; }

        public override void BuildPage1(ConfigurationInfo setting, out byte[] Page1)
        {
            Itag4Page1 page1 = new Itag4Page1();
            page1.DeviceModel = Utils.HexToByte(setting.DeviceCode);
            // MinFw goes through decimal-to-hex text first, so the firmware bytes come from its
            // hexadecimal form, not its decimal digits.
            page1.FirmWare = Utils.HexToByte(Utils.DecimalToHex(setting.MinFw));
            page1.CFGFileTimeZone = Utils.ParseTimezone(setting.CFGFileTimeZone);
            ItagSeries.Page1(page1, out Page1);
        }
        public override void BuildPage2(ConfigurationInfo setting, out byte[] Page2)
        {
            Itag4Page2 page2 = new Itag4Page2();
            // Four lowercase hex digits, e.g. an interval of 300 becomes "012c"; a value above
            // 65535 yields more digits and so a longer field.
            page2.LoggingInterval = Utils.HexToByte(setting.LoggingInterval.Value.ToString("x4"));
            page2.LoggingCycle = Utils.HexToByte(setting.LoggingCycle.Value.ToString("x4"));
            page2.StartMode = setting.StartMode;
            // Only one of StartDelay or StartTime is filled, depending on the mode; any other mode
            // leaves both unset.
            if (setting.StartMode == (int)StartMode.Manual)
            {
                page2.StartDelay = Utils.HexToByte(setting.StartDelay.Value.ToString("X4"));
            }
            else if (setting.StartMode == (int)StartMode.Auto)
            {
                page2.StartTime = Utils.HexToByte(Utils.DateTimeToHex(setting.StartTime.Value));
            }
            if (setting.DisableStopButton != null)
            {
                // The flag is inverted: true is written as "00" and false as "01"; null leaves the
                // field unset.
                page2.DisableStopButton = Utils.HexToByte((setting.DisableStopButton.Value == true ? 0 : 1).ToString("x2"));
            }
            int AlarmType = 0;
            // The alarm mode of the first sensor governs all sensors; with no sensors the mode
            // stays 0, neither branch runs and TempAlarms is null.
            if (setting.Sensors.Count > 0)
            {
                AlarmType = setting.Sensors[0].AlarmModeList.Value;
            }
            page2.AlarmType = AlarmType;
            List<CTempAlarm> TemAlarmsList = null;
            if (AlarmType == (int)Constants.AlarmModeEnum.Separately)
            {
                TemAlarmsList = new List<CTempAlarm>();
                foreach (var item in setting.Sensors)
                {
                    var cTempAlarm = new CTempAlarm();
                    cTempAlarm.AlarmZone = item.AlarmZone;
                    if (item.SensorNo == 1 && new string[] { "H1", "HI", "H1(HI)" }.Contains(item.AlarmZone))
                    {
                        // The alarm byte is read from a base-2 string: bit 7 is 1, bit 6 is 1 for
                        // a high zone and 0 for a low zone, then five zero bits and the text from
                        // ConvertAlarmType. If that text is "1", "11000001" gives 193, and a
                        // result above 255 makes Convert.ToByte throw. Only sensor 1 with one of
                        // the listed zone names gets an AlarmType here.
                        cTempAlarm.AlarmType = new byte[] {
                            Convert.ToByte(Convert.ToInt32($"{1}{"1"}00000{Utils.ConvertAlarmType(item.AlarmType)}", 2)) };
                    }
                    if (item.SensorNo == 1 && new string[] { "L1", "L1(LO)", "LO" }.Contains(item.AlarmZone))
                    {
                        cTempAlarm.AlarmType = new byte[]
                        {
                         Convert.ToByte(Convert.ToInt32($"{1}{"0"}00000{Utils.ConvertAlarmType(item.AlarmType)}", 2))
                        };
                    }
                    cTempAlarm.AlarmLimit = Utils.HexToByte(Utils.TempValueToHex(item.AlarmLimit.ToString()));
                    // Six hex digits, e.g. a delay of 90 becomes "00005a".
                    cTempAlarm.AlarmDelay = Utils.HexToByte(item.AlarmDelay.Value.ToString("x6"));
                    TemAlarmsList.Add(cTempAlarm);
                }
            }
            else if (AlarmType == (int)Constants.AlarmModeEnum.Lump)
            {
                TemAlarmsList = new List<CTempAlarm>();
                // Lump mode writes the alarms ordered by zone name with the default string
                // comparer, not in sensor order.
                var CurrentSensorList = from e in setting.Sensors
                                        orderby e.AlarmZone
                                        select e;
                foreach (var item in CurrentSensorList)
                {
                    var cTempAlarm = new CTempAlarm();
                    cTempAlarm.AlarmZone = item.AlarmZone;
                    // Uses the same bit layout as the separate mode, but bit 6 depends on the
                    // zone's index: 1 when GetIndexByAlarmZone returns 2 or less, 0 above that.
                    cTempAlarm.AlarmType = new byte[] {
                            Convert.ToByte(Convert.ToInt32($"{1}{(Utils.GetIndexByAlarmZone(item.AlarmZone) > 2 ? "0" : "1")}00000{Utils.ConvertAlarmType(item.AlarmType)}", 2))
                        };
                    cTempAlarm.AlarmLimit = Utils.HexToByte(Utils.TempValueToHex(item.AlarmLimit.ToString()));
                    cTempAlarm.AlarmDelay = Utils.HexToByte(item.AlarmDelay.Value.ToString("x6"));
                    TemAlarmsList.Add(cTempAlarm);
                }
            }
            page2.TempAlarms = TemAlarmsList;
            page2.Unit = Utils.HexToByte(setting.Unit.Value.ToString("x2"));
            page2.ProfileID = Encoding.ASCII.GetBytes(setting.ProfileID);
            // PDFDST is converted to an integer and written as two uppercase hex digits, so true
            // or 1 becomes "01".
            page2.PDFDST = Utils.HexToByte(Convert.ToInt32(setting.PDFDST).ToString("X2"));
            page2.PDFTimeZone = Utils.ParseTimezone(setting.PDFTimeZone);
            // Convert.ToByte throws OverflowException for a language value outside 0 to 255.
            page2.PDFLanguage = new byte[] { Convert.ToByte(setting.PDFLanguage) };
            if (setting.UploadType != null)
            {
                // UploadType is written only when set; otherwise the page field keeps its default.
                page2.UploadType = Utils.HexToByte(setting.UploadType.Value.ToString("x2"));
            }
            // Encoding.ASCII replaces any non-ASCII character with '?'.
            page2.ShipmentNumber = Encoding.ASCII.GetBytes(setting.ShipmentNumber);
            page2.CompanyNumber = Encoding.ASCII.GetBytes(setting.CompanyNumber);
            page2.DeviceModel = this.DeviceModel;
            page2.FirmWare = this.FirmWare;
            ItagSeries.Page2(page2, out Page2);
        }
        public override void BuildPage3(ConfigurationInfo setting, out byte[] Page3)
        {
            Itag4Page3 page3 = new Itag4Page3();
            page3.TripNote = Encoding.ASCII.GetBytes(setting.TripNote);
            page3.DeviceModel = this.DeviceModel;
            page3.FirmWare = this.FirmWare;
            ItagSeries.Page3(page3, out Page3);
        }
        public override void BuildPage4(ConfigurationInfo setting, out byte[] Page4)
        {
            Itag4Page4 page4 = new Itag4Page4();
            page4.PDFReportTitle = Encoding.ASCII.GetBytes(setting.PDFReportTitle);
            page4.DeviceModel = this.DeviceModel;
            page4.FirmWare = this.FirmWare;
            ItagSeries.Page4(page4, out Page4);
        }
    }
}
