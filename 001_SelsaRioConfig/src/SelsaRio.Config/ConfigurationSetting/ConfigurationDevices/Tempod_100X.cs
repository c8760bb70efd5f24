/*
 * Turns one ConfigurationInfo into the four byte pages of a Tempod-100X configuration. Each
 * BuildPage method fills a Tempod page object with values encoded as hex strings or byte arrays,
 * then passes it to the one TempodSeries instance, which writes the finished bytes into the out
 * array. Page 1 takes the model, firmware and time zone from the setting and builds the config
 * password from the constructor's verify password. Pages 2 to 4 copy the DeviceModel and FirmWare
 * properties instead, so the caller must set those properties before building them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using SelsaRio.Config.Common;
using SelsaRio.Config.ConfigurationSetting.ConfigurationSeries;

namespace SelsaRio.Config.ConfigurationSetting.ConfigurationDevices
{
    /// <summary>
    /// DordaRel Tempod-100X Series Device
    /// </summary>
    public class Tempod_100X : CFGBuilderPage
    {
        /// <summary>
        /// Verify password kept from the constructor; BuildPage1 combines it with the access key
        /// settings to make the config password field.
        /// </summary>
        private string _VerifyPwd = null;
        /// <summary>
        /// One instance packs all four pages into bytes.
        /// </summary>
        private TempodSeries TSeries = null;
        public Tempod_100X(string verifyPwd)
        {
            _VerifyPwd = verifyPwd;
            TSeries = new TempodSeries();
        }

        /// <summary>
        ///  DeviceModel Number
        /// </summary>
        public override byte[] DeviceModel { get; set; }

        /// <summary>
        /// [Byte 10~20]
        /// Firmware Version
        /// </summary>
        public override byte[] FirmWare { get; set; }
        /// <summary>
        /// Byte 0 ~ 8:base info
        /// </summary>
        /// <param name="setting"></param>
        /// <param name="Page1"></param>
        public override void BuildPage1(ConfigurationInfo setting,
           out byte[] Page1)
        {
            TempodPage1 page1 = new TempodPage1();
            page1.DeviceModel = Utils.HexToByte(setting.DeviceCode);
            // MinFw is turned from decimal into hex text before HexToByte, so the field holds the
            // number's hex form.
            page1.FirmWare = Utils.HexToByte(Utils.DecimalToHex(setting.MinFw));
            page1.CFGFileTimeZone = Utils.ParseTimezone(setting.CFGFileTimeZone);
            page1.ConfingPwd = Utils.HexToByte(Utils.SettingConfingPwd(_VerifyPwd, setting.AccessKey,//自定义密码下发的Config
                setting.EnableAccessKeySetup.Value,
                setting.EnableAccessKey));
            TSeries.Page1(page1, out Page1);

        }

        /// <param name="setting"></param>
        /// <param name="Page2"></param>
        public override void BuildPage2(ConfigurationInfo setting,
           out byte[] Page2)
        {
            TempodPage2 page2 = new TempodPage2();
            // "x4" gives four lowercase hex digits, so an interval of 60 becomes "003c". Values
            // above 65535 give more digits, and a null LoggingInterval makes .Value throw
            // InvalidOperationException.
            page2.LoggingInterval = Utils.HexToByte(setting.LoggingInterval.Value.ToString("x4"));
            page2.LoggingCycle = Utils.HexToByte(setting.LoggingCycle.Value.ToString("x4"));
            page2.StartMode = setting.StartMode;
            page2.TempCondOperator = setting.TempCondOperator;

            // Only the field for the chosen start mode is filled. The delay, the start time and
            // the temperature bounds stay unset for the other modes.
            if (setting.StartMode == (int)StartMode.Manual)
            {
                page2.StartDelay = Utils.HexToByte(setting.StartDelay.Value.ToString("X4"));
            }
            else if (setting.StartMode == (int)StartMode.Auto)
            {
                page2.StartTime = Utils.HexToByte(Utils.DateTimeToHex(setting.StartTime.Value));
            }
            else if (setting.StartMode == (int)StartMode.Temp)
            {
                // Either temperature bound may be null, and only the ones present are encoded.
                if (setting.TempCondHi != null)
                {
                    page2.TempCondHi = Utils.HexToByte(Utils.TUXTempValueToHex(setting.TempCondHi.Value.ToString()));
                }
                if (setting.TempCondLo != null)
                {
                    page2.TempCondLo = Utils.HexToByte(Utils.TUXTempValueToHex(setting.TempCondLo.Value.ToString()));
                }
            }

            page2.EnableRepeatStart = Utils.HexToByte((setting.EnableRepeatStart.Value ? 1 : 0).ToString("x2"));
            // The flag is stored inverted: true writes "00" and false writes "01".
            page2.DisableStopButton = Utils.HexToByte((setting.DisableStopButton.Value ? 0 : 1).ToString("x2"));
            //Temp Alarm
            int alarmType = 0;//Any/All  0:Any 1:All 2:Priority
            // The first sensor's alarm mode sets the mode for every sensor. With an empty list it
            // stays 0, neither branch runs, and TempAlarms is set to null.
            if (setting.Sensors.Count > 0)
            {
                alarmType = setting.Sensors[0].AlarmModeList.Value;
            }
            page2.AlarmType = alarmType;
            List<CTempAlarm> tempAlarms = null;
            if (alarmType == (int)Constants.AlarmModeEnum.Separately)//All
            {
                tempAlarms = new List<CTempAlarm>();
                foreach (var item in setting.Sensors)
                {
                    CTempAlarm tempAlarm = new CTempAlarm();
                    tempAlarm.AlarmZone = item.AlarmZone;
                    // The alarm type byte is parsed as binary from "1", a high/low bit ("1" high,
                    // "0" low), "00000" and the digits from ConvertAlarmType. If that returns "1",
                    // a high zone gives 11000001 = 0xC1 (193). Only sensor 1 in one of the listed
                    // zones gets AlarmType assigned here; other sensors are still added without
                    // it. The string starts with 1, so more than eight digits exceed 255 and
                    // Convert.ToByte throws OverflowException.
                    if (item.SensorNo == 1 && (item.AlarmZone == "H1" || item.AlarmZone == "HI" || item.AlarmZone == "H1(HI)"))
                    {
                        tempAlarm.AlarmType = new byte[] {Convert.ToByte(Convert.ToInt32(string.Format("{0}{1}{2}{3}", 1,
                            "1","00000",  Utils.ConvertAlarmType(item.AlarmType)), 2))
                        };
                    }
                    if (item.SensorNo == 1 && (item.AlarmZone == "L1" || item.AlarmZone=="L1(LO)"|| item.AlarmZone == "LO"))
                    {
                        tempAlarm.AlarmType = new byte[] {Convert.ToByte(Convert.ToInt32(string.Format("{0}{1}{2}{3}", 1,
                            "0","00000", Utils.ConvertAlarmType(item.AlarmType)), 2))
                        };
                    }
                    tempAlarm.AlarmLimit = Utils.HexToByte(Utils.TempValueToHex(item.AlarmLimit.ToString()));
                    // "x6" writes the delay as six hex digits, so 300 becomes "00012c".
                    tempAlarm.AlarmDelay = Utils.HexToByte(item.AlarmDelay.Value.ToString("x6"));
                    tempAlarms.Add(tempAlarm);
                }
            }
            else if (alarmType == (int)Constants.AlarmModeEnum.Lump)//Priority
            {
                tempAlarms = new List<CTempAlarm>();
                // Sensors are sorted by their AlarmZone string, so entries are packed in zone
                // order. The high/low bit comes from the zone index: above 2 gives "0" (low), and
                // 2 or below gives "1" (high).
                foreach (var item in setting.Sensors.OrderBy(e => e.AlarmZone))
                {
                    CTempAlarm tempAlarm = new CTempAlarm();
                    tempAlarm.AlarmZone = item.AlarmZone;
                    tempAlarm.AlarmType = new byte[] {Convert.ToByte(Convert.ToInt32(string.Format("{0}{1}{2}{3}", 1,
                        Utils.GetIndexByAlarmZone(item.AlarmZone) > 2 ? "0" : "1",
                        "00000",
                        Utils.ConvertAlarmType(item.AlarmType)), 2))
                    };
                    tempAlarm.AlarmLimit = Utils.HexToByte(Utils.TempValueToHex(item.AlarmLimit.ToString()));
                    tempAlarm.AlarmDelay = Utils.HexToByte(item.AlarmDelay.Value.ToString("x6"));
                    tempAlarms.Add(tempAlarm);
                }
            }
            page2.TempAlarms = tempAlarms;
            // Unit, DST, language, date format and the data-list flag each become one byte.
            // UploadType stays unset when it is null.
            page2.Unit = Utils.HexToByte(setting.Unit.Value.ToString("x2"));
            page2.PDFDST = Utils.HexToByte(Convert.ToInt32(setting.PDFDST).ToString("X2"));
            page2.PDFTimeZone = Utils.ParseTimezone(setting.PDFTimeZone);
            page2.PDFLanguage = new byte[] {Convert.ToByte(setting.PDFLanguage)
            };
            page2.PDFDateFormat = new byte[] {Convert.ToByte(setting.PDFDateFormat)
            };
            page2.PDFShowDataList = new byte[] { Convert.ToByte(setting.PDFShowDataList == true ? "1" : "0")
            };
            if (setting.UploadType != null)
            {
                page2.UploadType = Utils.HexToByte(setting.UploadType.Value.ToString("x2"));
            }
            // ASCII encoding replaces any non-ASCII character with '?'.
            page2.ShipmentNumber = Encoding.ASCII.GetBytes(setting.ShipmentNumber);
            page2.CompanyNumber = Encoding.ASCII.GetBytes(setting.CompanyNumber);
            // These come from the properties, not from DeviceCode and MinFw as in BuildPage1, so
            // they are null unless the caller has set them.
            page2.DeviceModel = this.DeviceModel;
            page2.FirmWare = this.FirmWare;
            TSeries.Page2(page2, out Page2);
        }
        /// <summary>
        ///  [Byte 36~59]
        /// </summary>
        /// <param name="setting"></param>
        /// <param name="Page3"></param>
        public override void BuildPage3(ConfigurationInfo setting,
           out byte[] Page3)
        {
            TempodPage3 page3 = new TempodPage3();
            // The note is encoded as ASCII first and re-encoded as GB2312 for Chinese PDF output.
            // On .NET Core and later, GetEncoding("gb2312") throws unless the code-pages provider
            // is registered.
            byte[] tripNote = Encoding.ASCII.GetBytes(setting.TripNote);
            if (setting.PDFLanguage == (int)PDFLanguage.CN)
            {
                Encoding gb2312 = Encoding.GetEncoding("gb2312");
                tripNote = gb2312.GetBytes(setting.TripNote);
            }
            page3.TripNote = tripNote;

            page3.DeviceModel = this.DeviceModel;
            page3.FirmWare = this.FirmWare;
            TSeries.Page3(page3, out Page3);
        }

        public override void BuildPage4(ConfigurationInfo setting,
          out byte[] Page4)
        {
            TempodPage4 page4 = new TempodPage4();
            // The report title follows the trip note's rule: ASCII, or GB2312 when the PDF
            // language is Chinese.
            byte[] reportTitle = Encoding.ASCII.GetBytes(setting.PDFReportTitle);
            if (setting.PDFLanguage == (int)PDFLanguage.CN)
            {
                Encoding gb2312 = Encoding.GetEncoding("gb2312");
                reportTitle = gb2312.GetBytes(setting.PDFReportTitle);
            }
            page4.PDFReportTitle = reportTitle;
            page4.DeviceModel = DeviceModel;
            page4.FirmWare = FirmWare;
            TSeries.Page4(page4, out Page4);
        }

    }
}
