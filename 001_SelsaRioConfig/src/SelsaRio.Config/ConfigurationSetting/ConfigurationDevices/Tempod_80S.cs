/*
 * Turns a ConfigurationInfo into the byte pages for this device. Each BuildPage method fills a
 * TempodPage object, mostly by formatting numbers as hex strings and passing them through
 * Utils.HexToByte. It then hands that object to one shared TempodSeries, which produces the bytes.
 * Pages 2 to 4 also copy this object's DeviceModel and FirmWare properties into their page
 * objects. The password given to the constructor is used only for page 1.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using SelsaRio.Config.Common;
using SelsaRio.Config.ConfigurationSetting.ConfigurationSeries;

namespace SelsaRio.Config.ConfigurationSetting.ConfigurationDevices
{
    public class Tempod_80S : CFGBuilderPage
    {
        /// <summary>
        /// Combined in BuildPage1 with the access key settings to form the page 1 password bytes.
        /// </summary>
        private string _VerifyPwd;
        TempodSeries TSeries = null;
        public Tempod_80S(string verifyPwd)
        {
            _VerifyPwd = verifyPwd;
            TSeries = new TempodSeries();
        }

        /// <summary>
        /// 設定檔第1頁
        /// </summary>
        /// <param name="setting"></param>
        /// <param name="Page1"></param>
        public override void BuildPage1(ConfigurationInfo setting, out byte[] Page1)
        {
            TempodPage1 PageObj = new TempodPage1();
            PageObj.DeviceModel = Utils.HexToByte(setting.DeviceCode);
            PageObj.FirmWare = Utils.HexToByte(Utils.DecimalToHex(setting.MinFw));
            PageObj.CFGFileTimeZone = Utils.ParseTimezone(setting.CFGFileTimeZone);
            PageObj.ConfingPwd = Utils.HexToByte(Utils.SettingConfingPwd(_VerifyPwd, setting.AccessKey, setting.EnableAccessKeySetup.Value, setting.EnableAccessKey));
            TSeries.Page1(PageObj, out Page1);
        }

        /// <summary>
        /// 設定檔第2頁
        /// </summary>
        /// <param name="setting"></param>
        /// <param name="Page2"></param>
        public override void BuildPage2(ConfigurationInfo setting, out byte[] Page2)
        {
            TempodPage2 PageObj = new TempodPage2();
            // Formatted as four lowercase hex digits, so an interval of 600 gives "0258"; values
            // above 65535 produce more digits.
            PageObj.LoggingInterval = Utils.HexToByte(setting.LoggingInterval.Value.ToString("x4"));
            PageObj.LoggingCycle = Utils.HexToByte(setting.LoggingCycle.Value.ToString("x4"));
            PageObj.StartMode = setting.StartMode;
            PageObj.TempCondOperator = setting.TempCondOperator;
            // Only the field that matches the start mode is filled, and a mode not listed here
            // fills none of them.
            switch (setting.StartMode)
            {
                case (int)StartMode.Manual:
                    PageObj.StartDelay = Utils.HexToByte(setting.StartDelay.Value.ToString("X4"));
                    break;
                case (int)StartMode.Auto:
                    PageObj.StartTime = Utils.HexToByte(Utils.DateTimeToHex(setting.StartTime.Value));
                    break;
                case (int)StartMode.Temp:
                    if (setting.TempCondHi != null) { PageObj.TempCondHi = Utils.HexToByte(Utils.TUXTempValueToHex(setting.TempCondHi.Value.ToString())); }
                    if (setting.TempCondLo != null) { PageObj.TempCondLo = Utils.HexToByte(Utils.TUXTempValueToHex(setting.TempCondLo.Value.ToString())); }
                    break;
            }
            // EnableRepeatStart true gives "01" and false gives "00".
            PageObj.EnableRepeatStart = Utils.HexToByte((setting.EnableRepeatStart.Value ? 1 : 0).ToString("x2"));
            // The flag is inverted: DisableStopButton true gives "00" and false gives "01".
            PageObj.DisableStopButton = Utils.HexToByte((setting.DisableStopButton.Value ? 0 : 1).ToString("x2"));
            int alarmType = 0;
            // The first sensor's AlarmModeList sets the mode for all sensors. With no sensors,
            // alarmType stays 0, and TempAlarms stays null unless 0 matches one of the modes
            // below.
            if (setting.Sensors.Count > 0) { alarmType = setting.Sensors[0].AlarmModeList.Value; }

            PageObj.AlarmType = alarmType;
            List<CTempAlarm> ctempAlarms = null;
            if (alarmType == (int)Constants.AlarmModeEnum.Separately)
            {
                ctempAlarms = new List<CTempAlarm>();
                foreach (var item in setting.Sensors)
                {
                    var ctempAlarm = new CTempAlarm();
                    ctempAlarm.AlarmZone = item.AlarmZone;
                    // Only sensor 1 with one of these zone names gets an AlarmType. Other sensors
                    // and zone names get no AlarmType here, but their limit and delay are still
                    // set.
                    if (item.SensorNo == 1 && (item.AlarmZone == "H1" || item.AlarmZone == "HI" || item.AlarmZone == "H1(HI)"))
                    {
                        // The byte is built as a binary string: 1, then 1 for a high zone, then
                        // five zeros, then ConvertAlarmType's output, read in base 2.
                        // Convert.ToByte throws if the result is above 255.
                        ctempAlarm.AlarmType = new byte[] { Convert.ToByte(Convert.ToInt32($"{"1"}{"1"}{"00000"}{Utils.ConvertAlarmType(item.AlarmType)}", 2)) };
                    }

                    if (item.SensorNo == 1 && (item.AlarmZone == "L1" || item.AlarmZone == "L1(LO)" || item.AlarmZone == "LO"))
                    {
                        // Same layout as the high-zone byte, with the second bit 0 for a low zone.
                        ctempAlarm.AlarmType = new byte[] { Convert.ToByte(Convert.ToInt32($"{"1"}{"0"}{"00000"}{Utils.ConvertAlarmType(item.AlarmType)}", 2)) };
                    }

                    ctempAlarm.AlarmLimit = Utils.HexToByte(Utils.TempValueToHex(item.AlarmLimit.ToString()));
                    // Six lowercase hex digits, so a delay of 90 gives "00005a".
                    ctempAlarm.AlarmDelay = Utils.HexToByte(item.AlarmDelay.Value.ToString("x6"));
                    ctempAlarms.Add(ctempAlarm);
                }
            }
            else if (alarmType == (int)Constants.AlarmModeEnum.Lump)
            {
                ctempAlarms = new List<CTempAlarm>();
                // Sorting by the AlarmZone text puts the alarms in zone order, whatever order the
                // sensors come in.
                foreach (var item in setting.Sensors.OrderBy(e => e.AlarmZone))
                {
                    var ctempAlarm = new CTempAlarm();
                    ctempAlarm.AlarmZone = item.AlarmZone;
                    // A zone whose GetIndexByAlarmZone index is above 2 gets second bit 0; every
                    // other zone gets 1. The rest of the byte follows the separate-mode layout.
                    ctempAlarm.AlarmType = new byte[] { Convert.ToByte(Convert.ToInt32($"{"1"}{ (Utils.GetIndexByAlarmZone(item.AlarmZone) > 2 ? "0" : "1")}{"00000"}{Utils.ConvertAlarmType(item.AlarmType)}", 2)) };
                    ctempAlarm.AlarmLimit = Utils.HexToByte(Utils.TempValueToHex(item.AlarmLimit.ToString()));
                    ctempAlarm.AlarmDelay = Utils.HexToByte(item.AlarmDelay.Value.ToString("x6"));
                    ctempAlarms.Add(ctempAlarm);
                }
            }
            PageObj.TempAlarms = ctempAlarms;
            PageObj.Unit = Utils.HexToByte(setting.Unit.Value.ToString("x2"));
            // Convert.ToInt32 maps true to 1 and false to 0, which become "01" and "00".
            PageObj.PDFDST = Utils.HexToByte(Convert.ToInt32(setting.PDFDST).ToString("X2"));
            PageObj.PDFTimeZone = Utils.ParseTimezone(setting.PDFTimeZone);
            PageObj.PDFLanguage = new byte[] { Convert.ToByte(setting.PDFLanguage) };
            PageObj.PDFDateFormat = new byte[] { Convert.ToByte(setting.PDFDateFormat) };
            // Convert.ToByte parses the string "1" or "0", so the stored byte is the number 1 or
            // 0, not a character code.
            PageObj.PDFShowDataList = new byte[] { Convert.ToByte(setting.PDFShowDataList == true ? "1" : "0") };
            // UploadType is left unset when the setting is null.
            if (setting.UploadType != null) { PageObj.UploadType = Utils.HexToByte(setting.UploadType.Value.ToString("x2")); }
            // ASCII encoding replaces any non-ASCII character with '?'.
            PageObj.ShipmentNumber = Encoding.ASCII.GetBytes(setting.ShipmentNumber);
            PageObj.CompanyNumber = Encoding.ASCII.GetBytes(setting.CompanyNumber);
            PageObj.DeviceModel = DeviceModel;
            PageObj.FirmWare = FirmWare;

            this.TSeries.Page2(PageObj, out Page2);
        }

        /// <summary>
        /// 設定檔第3頁
        /// </summary>
        /// <param name="setting"></param>
        /// <param name="Page3"></param>
        public override void BuildPage3(ConfigurationInfo setting, out byte[] Page3)
        {
            TempodPage3 PageObj = new TempodPage3();
            byte[] bytes = Encoding.ASCII.GetBytes(setting.TripNote);
            // For Chinese reports, the trip note is re-encoded as GB2312, replacing the ASCII
            // bytes computed above.
            if (setting.PDFLanguage == (int)PDFLanguage.CN)
            {
                Encoding encoding = Encoding.GetEncoding("gb2312");
                bytes = encoding.GetBytes(setting.TripNote);
            }
            PageObj.TripNote = bytes;
            PageObj.DeviceModel = DeviceModel;
            PageObj.FirmWare = FirmWare;
            this.TSeries.Page3(PageObj, out Page3);
        }

        /// <summary>
        /// 設定檔第4頁
        /// </summary>
        /// <param name="setting"></param>
        /// <param name="Page4"></param>
        public override void BuildPage4(ConfigurationInfo setting, out byte[] Page4)
        {
            TempodPage4 PageObj = new TempodPage4();
            byte[] bytes = Encoding.ASCII.GetBytes(setting.PDFReportTitle);
            // Applies the same encoding choice as page 3, this time to the report title.
            if (setting.PDFLanguage == (int)PDFLanguage.CN)
            {
                Encoding encoding = Encoding.GetEncoding("gb2312");
                bytes = encoding.GetBytes(setting.PDFReportTitle);
            }
            PageObj.PDFReportTitle = bytes;
            PageObj.DeviceModel = DeviceModel;
            PageObj.FirmWare = FirmWare;
            this.TSeries.Page4(PageObj, out Page4);
        }

        /// <summary>
        /// This class only reads these properties, copying them into the page objects in pages 2 to
        /// 4.
        /// </summary>
        public override byte[] DeviceModel { get; set; }
        public override byte[] FirmWare { get; set; }
    }
}
