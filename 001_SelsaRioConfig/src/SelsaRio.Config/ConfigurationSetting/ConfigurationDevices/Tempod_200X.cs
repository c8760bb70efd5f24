/*
 * Turns one ConfigurationInfo into the four byte pages of a Tempod_200X configuration, one
 * BuildPageN method per page. Each method fills a TempodPageN object from the setting and hands it
 * to a TempodSeries instance, which produces the out byte array. Page1 takes the model and
 * firmware from the setting. Pages 2 to 4 copy this object's DeviceModel and FirmWare properties
 * instead, so the caller must set those before building them. Most numeric fields are formatted as
 * fixed-width hex text and then turned into bytes with HexToByte.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SelsaRio.Config.Common;
using SelsaRio.Config.ConfigurationSetting.ConfigurationSeries;

namespace SelsaRio.Config.ConfigurationSetting.ConfigurationDevices
{
    /// <summary>
    /// Tempod_200X
    /// </summary>
    public class Tempod_200X : CFGBuilderPage
    {
        /// <summary>
        /// Verify password passed to Utils.SettingConfingPwd when Page1 is built.
        /// </summary>
        private string _VerifyPwd = null;
        /// <summary>
        /// The one serializer that all four builders use to turn a filled page object into bytes.
        /// </summary>
        private TempodSeries TSeries = null;

        public Tempod_200X(string verifyPwd)
        {
            this.TSeries = new TempodSeries();
            this._VerifyPwd = verifyPwd;
        }

        /// <summary>
        /// DeviceModel
        /// </summary>
        public override byte[] DeviceModel { get; set; }

        /// <summary>
        /// FirmWare
        /// </summary>
        public override byte[] FirmWare { get; set; }

        /// <summary>
        /// BuildPage1
        /// </summary>
        public override void BuildPage1(ConfigurationInfo setting, out byte[] Page1)
        {
            TempodPage1 page = new TempodPage1();
            // The device code is already hex text, while MinFw is converted from decimal to hex
            // before becoming bytes.
            page.DeviceModel = setting.DeviceCode.HexToByte();

            page.FirmWare = setting.MinFw.DecimalToHex().HexToByte();

            page.CFGFileTimeZone = setting.CFGFileTimeZone.ParseTimezone();

            // The verify password, the access key and both enable flags combine into one hex
            // string; EnableAccessKeySetup.Value throws InvalidOperationException when it is null.
            page.ConfingPwd = Utils.SettingConfingPwd(this._VerifyPwd, setting.AccessKey, setting.EnableAccessKeySetup.Value, setting.EnableAccessKey).HexToByte();

            this.TSeries.Page1(page, out Page1);
        }

        /// <summary>
        /// BuildPage2
        /// </summary>
        public override void BuildPage2(ConfigurationInfo setting, out byte[] Page2)
        {
            TempodPage2 page = new TempodPage2();
            // Interval and cycle are written as four lowercase hex digits, so an interval of 60
            // becomes "003c"; values above 0xFFFF produce more than four digits.
            page.LoggingInterval = setting.LoggingInterval.Value.ToString("x4").HexToByte();
            page.LoggingCycle = setting.LoggingCycle.Value.ToString("x4").HexToByte();
            page.StartMode = setting.StartMode;
            page.TempCondOperator = setting.TempCondOperator;
            // Only the field for the chosen start mode is filled; the other start fields keep
            // TempodPage2's defaults, and an unlisted mode fills none of them.
            if (setting.StartMode == (int)StartMode.Manual)
            {
                page.StartDelay = setting.StartDelay.Value.ToString("X4").HexToByte();
            }
            else if (setting.StartMode == (int)StartMode.Auto)
            {
                page.StartTime = setting.StartTime.Value.DateTimeToHex().HexToByte();
            }
            else if (setting.StartMode == (int)StartMode.Temp)
            {
                // Each temperature start bound is optional, and a null bound is skipped.
                if (setting.TempCondHi != null)
                    page.TempCondHi = setting.TempCondHi.Value.ToString().TUXTempValueToHex().HexToByte();
                if (setting.TempCondLo != null)
                    page.TempCondLo = setting.TempCondLo.Value.ToString().TUXTempValueToHex().HexToByte();
            }
            page.EnableRepeatStart = (setting.EnableRepeatStart.Value ? 1 : 0).ToString("x2").HexToByte();
            // This flag is inverted: a true DisableStopButton writes 01 as 00, that is, true gives
            // "00" and false gives "01".
            page.DisableStopButton = (setting.DisableStopButton.Value ? 0 : 1).ToString("x2").HexToByte();
            int alarmtype = 0;
            // The alarm mode of the first sensor decides the mode for every sensor; with no
            // sensors it stays 0, so no alarm list is built.
            if (setting.Sensors.Count > 0)
                alarmtype = setting.Sensors[0].AlarmModeList.Value;
            page.AlarmType = alarmtype;
            List<CTempAlarm> tempAlarms = null;
            CTempAlarm tempAlarm = null;
            if (alarmtype == (int)Constants.AlarmModeEnum.Separately)
            {
                tempAlarms = new List<CTempAlarm>();
                foreach (SensorInfo sensor in setting.Sensors)
                {
                    tempAlarm = new CTempAlarm();
                    tempAlarm.AlarmZone = sensor.AlarmZone;
                    // The type byte is built as binary text: "1", then "1" for a high zone or "0"
                    // for a low one, five zeros, then ConvertAlarmType's digits, parsed in base 2.
                    // If that returns "1", an H1 zone gives "11000001" = 193. Only sensor 1 with
                    // one of these zone names gets a type here.
                    if (sensor.SensorNo == 1 && (sensor.AlarmZone == "H1" || sensor.AlarmZone == "HI" || sensor.AlarmZone == "H1(HI)"))
                    {
                        tempAlarm.AlarmType = new byte[1] { Convert.ToByte(Convert.ToInt32(string.Format("{0}{1}00000{2}", 1, "1", sensor.AlarmType.ConvertAlarmType()), 2)) };
                    }

                    if (sensor.SensorNo == 1 && (sensor.AlarmZone == "L1" || sensor.AlarmZone == "L1(LO)" || sensor.AlarmZone == "LO"))
                    {
                        tempAlarm.AlarmType = new byte[1] { Convert.ToByte(Convert.ToInt32(string.Format("{0}{1}00000{2}", 1, "0", sensor.AlarmType.ConvertAlarmType()), 2)) };
                    }
                    // The delay uses six hex digits, so 300 becomes "00012c".
                    tempAlarm.AlarmLimit = sensor.AlarmLimit.ToString().TempValueToHex().HexToByte();
                    tempAlarm.AlarmDelay = sensor.AlarmDelay.Value.ToString("x6").HexToByte();
                    tempAlarms.Add(tempAlarm);
                }
            }
            else if (alarmtype == (int)Constants.AlarmModeEnum.Lump)
            {
                tempAlarms = new List<CTempAlarm>();
                // Sensors are sorted by their AlarmZone text. A zone whose index is above 2 gets
                // the low bit "0" and any other zone gets "1", using the same bit layout as the
                // separate mode.
                foreach (SensorInfo sensor in setting.Sensors.OrderBy(e => e.AlarmZone))
                {
                    tempAlarm = new CTempAlarm();
                    tempAlarm.AlarmZone = sensor.AlarmZone;
                    tempAlarm.AlarmType = new byte[1] { Convert.ToByte(Convert.ToInt32(string.Format("{0}{1}00000{2}", 1, (sensor.AlarmZone.GetIndexByAlarmZone() > 2 ? "0" : "1" ), sensor.AlarmType.ConvertAlarmType()), 2)) };
                    tempAlarm.AlarmLimit = sensor.AlarmLimit.ToString().TempValueToHex().HexToByte();
                    tempAlarm.AlarmDelay = sensor.AlarmDelay.Value.ToString("x6").HexToByte();
                    tempAlarms.Add(tempAlarm);
                }
            }

            // This stays null when the alarm mode is neither Separately nor Lump.
            page.TempAlarms = tempAlarms;
            page.Unit = setting.Unit.Value.ToString("x2").HexToByte();
            // The DST setting becomes 0 or 1 and is written as two hex digits.
            page.PDFDST = Convert.ToInt32(setting.PDFDST).ToString("X2").HexToByte();
            page.PDFTimeZone = setting.PDFTimeZone.ParseTimezone();
            page.PDFLanguage = new byte[1] { Convert.ToByte(setting.PDFLanguage) };
            page.PDFDateFormat = new byte[1] { Convert.ToByte(setting.PDFDateFormat) };
            // Convert.ToByte parses the text "1" or "0", so the byte is 1 or 0.
            page.PDFShowDataList = new byte[1] { Convert.ToByte(setting.PDFShowDataList == true ? "1" : "0") };

            // ASCII encoding replaces any non-ASCII character with '?'.
            page.ShipmentNumber = System.Text.Encoding.ASCII.GetBytes(setting.ShipmentNumber);
            page.CompanyNumber = System.Text.Encoding.ASCII.GetBytes(setting.CompanyNumber);
            // These come from this object's properties, not from the setting.
            page.DeviceModel = this.DeviceModel;
            page.FirmWare = this.FirmWare;
            this.TSeries.Page2(page, out Page2);
        }

        /// <summary>
        /// BuildPage3
        /// </summary>
        public override void BuildPage3(ConfigurationInfo setting, out byte[] Page3)
        {
            TempodPage3 page = new TempodPage3();

            // ASCII bytes are computed first and replaced by GB2312 bytes only when the PDF
            // language is Chinese.
            byte[] tripnoteBytes = System.Text.Encoding.ASCII.GetBytes(setting.TripNote);
            if (setting.PDFLanguage == (int)PDFLanguage.CN)
            {
                System.Text.Encoding gb2312 = System.Text.Encoding.GetEncoding("gb2312");
                tripnoteBytes = gb2312.GetBytes(setting.TripNote);
            }

            page.TripNote = tripnoteBytes;

            page.DeviceModel = this.DeviceModel;
            page.FirmWare = this.FirmWare;
            this.TSeries.Page3(page, out Page3);
        }

        /// <summary>
        /// BuildPage4
        /// </summary>
        public override void BuildPage4(ConfigurationInfo setting, out byte[] Page4)
        {
            TempodPage4 page = new TempodPage4();
            // The same encoding rule as the trip note applies: ASCII unless the PDF language is
            // Chinese, then GB2312.
            byte[] reportTitle = System.Text.Encoding.ASCII.GetBytes(setting.PDFReportTitle);
            if (setting.PDFLanguage == (int)PDFLanguage.CN)
            {
                System.Text.Encoding gb2312 = System.Text.Encoding.GetEncoding("gb2312");
                reportTitle = gb2312.GetBytes(setting.PDFReportTitle);
            }

            page.PDFReportTitle = reportTitle;
            page.DeviceModel = this.DeviceModel;
            page.FirmWare = this.FirmWare;
            this.TSeries.Page4(page, out Page4);
        }
    }
}
