/*
 * Turns one ConfigurationInfo into four binary configuration pages for a Tempod logger. Each
 * BuildPage method fills a TempodPage model and hands it to a shared TempodSeries, which writes
 * the bytes into the out parameter. Numbers are mostly rendered as fixed-width hex strings and
 * converted with Utils.HexToByte. Text goes through ASCII or, for the Chinese PDF language,
 * GB2312. Page 1 takes model and firmware from the setting itself, while pages 2 to 4 copy the
 * DeviceModel and FirmWare properties, so a caller sets those before building them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using SelsaRio.Config.Common;
using SelsaRio.Config.ConfigurationSetting.ConfigurationSeries;

namespace SelsaRio.Config.ConfigurationSetting.ConfigurationDevices
{
    public class Tempod_20B : CFGBuilderPage
    {
        /// <summary>
        /// Verify password, combined in BuildPage1 with the setting's access key to form the
        /// configuration password bytes.
        /// </summary>
        private string _VerifyPwd;
        /// <summary>
        /// Created once in the constructor and used by all four BuildPage methods to lay out the
        /// bytes.
        /// </summary>
        private TempodSeries TSeries = null;

        public Tempod_20B(string verifyPwd)
        {
            _VerifyPwd = verifyPwd;
            TSeries = new TempodSeries();
        }

        /// <summary>
        /// This class never fills it; BuildPage2 to BuildPage4 copy whatever the caller stored here
        /// into their models.
        /// </summary>
        public override Byte[] DeviceModel { get; set; }

        public override Byte[] FirmWare { get; set; }

        public override void BuildPage1(ConfigurationInfo setting, out Byte[] Page1)
        {
            var model = new TempodPage1();
            model.DeviceModel = Utils.HexToByte(setting.DeviceCode);
            // MinFw passes through DecimalToHex before HexToByte, whereas DeviceCode is converted
            // directly as a hex string.
            model.FirmWare = Utils.HexToByte(Utils.DecimalToHex(setting.MinFw));
            model.CFGFileTimeZone = Utils.ParseTimezone(setting.CFGFileTimeZone);
            // EnableAccessKeySetup is read with .Value, so a null there throws
            // InvalidOperationException before any page is produced.
            model.ConfingPwd = Utils.HexToByte(Utils.SettingConfingPwd(_VerifyPwd, setting.AccessKey, setting.EnableAccessKeySetup.Value, setting.EnableAccessKey));
            TSeries.Page1(model, out Page1);
        }

        public override void BuildPage2(ConfigurationInfo setting, out Byte[] Page2)
        {
            TempodPage2 model = new TempodPage2();
            // "x4" pads to four lowercase hex digits, e.g. an interval of 300 gives "012c"; values
            // above 65535 produce five or more digits.
            model.LoggingInterval = Utils.HexToByte(setting.LoggingInterval.Value.ToString("x4"));
            model.LoggingCycle = Utils.HexToByte(setting.LoggingCycle.Value.ToString("x4"));
            model.StartMode = setting.StartMode;
            model.TempCondOperator = setting.TempCondOperator;
            // Only the fields of the chosen start mode are filled; a start mode matching none of
            // the three branches leaves StartDelay, StartTime and both temperature conditions
            // unset.
            if (setting.StartMode == (int)StartMode.Manual)
            {
                model.StartDelay = Utils.HexToByte(setting.StartDelay.Value.ToString("X4"));
            }
            else if (setting.StartMode == (int)StartMode.Auto)
            {
                model.StartTime = Utils.HexToByte(Utils.DateTimeToHex(setting.StartTime.Value));
            }
            else if (setting.StartMode == (int)StartMode.Temp)
            {

                // Either temperature bound may be absent; a null bound is skipped rather than
                // encoded.
                if (setting.TempCondHi != null)
                    model.TempCondHi = Utils.HexToByte(Utils.TUXTempValueToHex(setting.TempCondHi.Value.ToString()));
                if (setting.TempCondLo != null)
                    model.TempCondLo = Utils.HexToByte(Utils.TUXTempValueToHex(setting.TempCondLo.Value.ToString()));
            }
            model.EnableRepeatStart = Utils.HexToByte((setting.EnableRepeatStart.Value ? 1 : 0).ToString("x2"));
            // The flag is inverted: DisableStopButton true writes 00 and false writes 01.
            model.DisableStopButton = Utils.HexToByte((setting.DisableStopButton.Value ? 0 : 1).ToString("x2"));

            // The first sensor's alarm mode decides it for all sensors; with an empty list type
            // stays 0, and when type matches neither mode TempAlarms is stored as null.
            int type = 0;
            if (setting.Sensors.Count > 0)
                type = setting.Sensors[0].AlarmModeList.Value;
            model.AlarmType = type;
            List<CTempAlarm> LimitTemp = null;
            if (type == (int)Constants.AlarmModeEnum.Separately)//双限报警
            {
                LimitTemp = new List<CTempAlarm>();
                foreach (var item in setting.Sensors)
                {
                    CTempAlarm alarm = new CTempAlarm();
                    alarm.AlarmZone = item.AlarmZone;
                    // The alarm byte is parsed from a binary string: a leading 1, then 1 for a
                    // high zone or 0 for a low zone, five zeros and the ConvertAlarmType digits; a
                    // digit "1" on H1 gives "11000001", which is 0xC1. Only sensor 1 with one of
                    // these zone spellings gets an AlarmType here; other entries keep what a new
                    // CTempAlarm holds.
                    if (item.SensorNo == 1 && (item.AlarmZone == "H1" || item.AlarmZone == "HI" || item.AlarmZone == "H1(HI)"))
                    {
                        alarm.AlarmType = new Byte[] { Convert.ToByte(Convert.ToInt32($"{1}{"1"}00000{Utils.ConvertAlarmType(item.AlarmType)}", 2)) };
                    }
                    if (item.SensorNo == 1 && (item.AlarmZone == "L1" || item.AlarmZone == "L1(LO)" || item.AlarmZone == "LO"))
                    {
                        alarm.AlarmType = new Byte[] { Convert.ToByte(Convert.ToInt32($"{1}{"0"}00000{Utils.ConvertAlarmType(item.AlarmType)}", 2)) };
                    }
                    alarm.AlarmLimit = Utils.HexToByte(Utils.TempValueToHex(item.AlarmLimit.ToString()));
                    // Six hex digits, e.g. a delay of 600 becomes "000258".
                    alarm.AlarmDelay = Utils.HexToByte(item.AlarmDelay.Value.ToString("x6"));
                    LimitTemp.Add(alarm);
                }

            }
            else if (type == (int)Constants.AlarmModeEnum.Lump)
            {
                LimitTemp = new List<CTempAlarm>();
                // Sensors are sorted by zone name, so the alarm list order follows the zone
                // strings and not the input order.
                foreach (var item in setting.Sensors.OrderBy(e => e.AlarmZone))
                {
                    CTempAlarm alarm = new CTempAlarm();
                    alarm.AlarmZone = item.AlarmZone;
                    // Zones whose GetIndexByAlarmZone index exceeds 2 get 0 in the second bit,
                    // lower indexes get 1; the rest of the byte is built as in the separate mode.
                    alarm.AlarmType = new Byte[] { Convert.ToByte(Convert.ToInt32($"{1}{(Utils.GetIndexByAlarmZone(item.AlarmZone) > 2 ? "0" : "1")}00000{Utils.ConvertAlarmType(item.AlarmType)}", 2)) };
                    alarm.AlarmLimit = Utils.HexToByte(Utils.TempValueToHex(item.AlarmLimit.ToString()));
                    alarm.AlarmDelay = Utils.HexToByte(item.AlarmDelay.Value.ToString("x6"));
                    LimitTemp.Add(alarm);
                }

            }

            model.TempAlarms = LimitTemp;
            model.Unit = Utils.HexToByte(setting.Unit.Value.ToString("x2"));
            // PDFDST goes through Convert.ToInt32 and then two uppercase hex digits, so a value of
            // 1 becomes "01".
            model.PDFDST = Utils.HexToByte(Convert.ToInt32(setting.PDFDST).ToString("X2"));
            model.PDFTimeZone = Utils.ParseTimezone(setting.PDFTimeZone);
            model.PDFLanguage = new Byte[] { Convert.ToByte(setting.PDFLanguage) };
            model.PDFDateFormat = new Byte[] { Convert.ToByte(setting.PDFDateFormat) };
            // Convert.ToByte parses the string "1" or "0"; a null PDFShowDataList counts as false.
            model.PDFShowDataList = new Byte[1] { Convert.ToByte(setting.PDFShowDataList == true ? "1" : "0") };
            // ASCII encoding replaces each non-ASCII character with '?', and a null string throws
            // ArgumentNullException.
            model.ShipmentNumber = Encoding.ASCII.GetBytes(setting.ShipmentNumber);
            model.CompanyNumber = Encoding.ASCII.GetBytes(setting.CompanyNumber);
            model.DeviceModel = DeviceModel;
            model.FirmWare = FirmWare;
            TSeries.Page2(model, out Page2);
        }

        public override void BuildPage3(ConfigurationInfo setting, out Byte[] Page3)
        {

            var model = new TempodPage3();
            var TripNote = Encoding.ASCII.GetBytes(setting.TripNote);
            // ASCII bytes are the default and are replaced by GB2312 bytes only when the PDF
            // language is CN, so the note's byte length depends on that choice.
            if (setting.PDFLanguage == (int)PDFLanguage.CN)
            {
                var gb2312 = Encoding.GetEncoding("gb2312");//支持中文
                TripNote = gb2312.GetBytes(setting.TripNote);
            }
            model.TripNote = TripNote;

            model.DeviceModel = DeviceModel;
            model.FirmWare = FirmWare;
            TSeries.Page3(model, out Page3);
        }

        public override void BuildPage4(ConfigurationInfo setting, out Byte[] Page4)
        {
            var model = new TempodPage4();

            // The report title uses the same encoding rule as the trip note: ASCII unless the PDF
            // language is CN.
            var PDFReportTitle = Encoding.ASCII.GetBytes(setting.PDFReportTitle);
            if (setting.PDFLanguage == (int)PDFLanguage.CN)
            {
                var gb2312 = Encoding.GetEncoding("gb2312");//支持中文
                PDFReportTitle = gb2312.GetBytes(setting.PDFReportTitle);
            }
            model.PDFReportTitle = PDFReportTitle;

            model.DeviceModel = DeviceModel;
            model.FirmWare = FirmWare;
            TSeries.Page4(model, out Page4);
        }
    }



}
