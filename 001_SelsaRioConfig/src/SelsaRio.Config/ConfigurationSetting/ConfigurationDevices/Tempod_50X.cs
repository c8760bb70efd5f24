/*
 * Turns a ConfigurationInfo into the byte pages for a Tempod device's configuration, one Build
 * method per page. Each Build method copies fields from the setting into a TempodPageN object,
 * converting numbers to fixed-width hex text and text to bytes, then hands that object to a shared
 * TempodSeries, whose PageN call produces the output array. BuildPage1 takes the model and
 * firmware from the setting. BuildPage2 to BuildPage4 instead copy the DeviceModel and FirmWare
 * properties, so the caller has to assign those first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using DevExpress.Xpo;
using SelsaRio.Config.Common;
using SelsaRio.Config.ConfigurationSetting.ConfigurationSeries;
using System.Net.NetworkInformation;

namespace SelsaRio.Config.ConfigurationSetting.ConfigurationDevices
{
    public class Tempod_50X : CFGBuilderPage
    {
        /// <summary>
        /// Kept from the constructor and read only by BuildPage1, where it goes into the
        /// configuration password.
        /// </summary>
        private string _VerifyPwd;

        TempodSeries TSeries = null;

        public Tempod_50X(string verifyPwd)
        {
            _VerifyPwd = verifyPwd;

            TSeries = new TempodSeries();
        }

        /// <summary>
        /// Nothing in this class assigns this. BuildPage2 to BuildPage4 copy it as is, so if it was
        /// never set they pass null.
        /// </summary>
        public override byte[] DeviceModel
        {
            get;
            set;
        }
        
        public override byte[] FirmWare
        {
            get;
            set;
        }

        public override void BuildPage1(ConfigurationInfo setting, out byte[] Page1)
        {
            try
            {
                TempodPage1 TP1 = new TempodPage1();
                TP1.DeviceModel = setting.DeviceCode.HexToByte();
                // MinFw is converted from decimal text to hex before it becomes bytes.
                TP1.FirmWare = setting.MinFw.DecimalToHex().HexToByte();
                TP1.CFGFileTimeZone = Utils.ParseTimezone(setting.CFGFileTimeZone);
                TP1.ConfingPwd = Utils.SettingConfingPwd(_VerifyPwd, setting.AccessKey, setting.EnableAccessKeySetup.Value, setting.EnableAccessKey).HexToByte();
                TSeries.Page1(TP1, out Page1);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public override void BuildPage2(ConfigurationInfo setting, out byte[] Page2)
        {
            TempodPage2 TP2 = new TempodPage2();
            // "x4" always gives at least four lowercase hex digits, so 300 becomes "012c". A value
            // above 0xFFFF produces more digits.
            TP2.LoggingInterval = setting.LoggingInterval.Value.ToString("x4").HexToByte();
            TP2.LoggingCycle = setting.LoggingCycle.Value.ToString("x4").HexToByte();
            TP2.StartMode = setting.StartMode;
            TP2.TempCondOperator = setting.TempCondOperator;

            // Only the field that belongs to the chosen start mode is filled (delay, start time or
            // temperature bounds). The others stay unset on TP2.
            if (setting.StartMode == (int)StartMode.Manual)
            {
                TP2.StartDelay = setting.StartDelay.Value.ToString("X4").HexToByte();
            }
            else if (setting.StartMode == (int)StartMode.Auto)
            {
                TP2.StartTime = Utils.DateTimeToHex(setting.StartTime.Value).HexToByte();
            }
            else if (setting.StartMode == (int)StartMode.Temp)
            {
                // Either temperature bound may be missing, and each one is encoded only when it
                // has a value.
                if (setting.TempCondHi.HasValue)
                {
                    TP2.TempCondHi = Utils.TUXTempValueToHex(setting.TempCondHi.Value.ToString()).HexToByte();
                }
                if (setting.TempCondLo.HasValue)
                {
                    TP2.TempCondLo = Utils.TUXTempValueToHex(setting.TempCondLo.Value.ToString()).HexToByte();
                }
            }

            TP2.EnableRepeatStart = (setting.EnableRepeatStart.Value) ? "01".HexToByte() : "00".HexToByte();
            // The flag is inverted: a true DisableStopButton writes 00 and false writes 01.
            TP2.DisableStopButton = (setting.DisableStopButton.Value) ? "00".HexToByte() : "01".HexToByte();

            // The first sensor's AlarmModeList sets the mode for every sensor. With no sensors
            // almType stays 0.
            int almType = 0;
            if (setting.Sensors.Count > 0)
                almType = (int)setting.Sensors[0].AlarmModeList;
            TP2.AlarmType = almType;
            List<CTempAlarm> CTempAlarms = null;
            if (almType == (int)Constants.AlarmModeEnum.Separately)
            {
                CTempAlarms = new List<CTempAlarm>();
                foreach (var sensor in setting.Sensors)
                {
                    CTempAlarm CA = new CTempAlarm();
                    CA.AlarmZone = sensor.AlarmZone;
                    // The alarm byte is built as binary text: a leading 1, a zone bit, five zeros,
                    // then the digits from ConvertAlarmType, parsed in base 2. If that returns
                    // "1", a high zone gives "11000001", which is 193.
                    if (sensor.SensorNo == 1 && (sensor.AlarmZone == "H1" || sensor.AlarmZone == "HI" || sensor.AlarmZone == "H1(HI)"))
                    {
                        CA.AlarmType = new byte[] { Convert.ToByte(Convert.ToInt32(string.Format("{0}{1}00000{2}", 1, "1", Utils.ConvertAlarmType(sensor.AlarmType)), 2)) };
                    }

                    // Low zones get a zone bit of 0, so the same case gives "10000001", which is
                    // 129. A sensor other than number 1, or one in any other zone, keeps whatever
                    // AlarmType the new CTempAlarm starts with.
                    if (sensor.SensorNo == 1 && (sensor.AlarmZone == "L1" || sensor.AlarmZone == "L1(LO)" || sensor.AlarmZone == "LO"))
                    {
                        CA.AlarmType = new byte[] { Convert.ToByte(Convert.ToInt32(string.Format("{0}{1}00000{2}", 1, "0", Utils.ConvertAlarmType(sensor.AlarmType)), 2)) };
                    }
                    CA.AlarmLimit = Utils.TempValueToHex(sensor.AlarmLimit.ToString()).HexToByte();
                    CA.AlarmDelay = sensor.AlarmDelay.Value.ToString("x6").HexToByte();
                    CTempAlarms.Add(CA);
                }
            }
            else if (almType == (int)Constants.AlarmModeEnum.Lump)
            {
                CTempAlarms = new List<CTempAlarm>();
                // Entries are emitted in order of the AlarmZone string. Zones whose
                // GetIndexByAlarmZone is 2 or less get the zone bit 1, and the rest get 0.
                foreach (var sensor in setting.Sensors.OrderBy(e => e.AlarmZone))
                {
                    CTempAlarm CA = new CTempAlarm();
                    CA.AlarmZone = sensor.AlarmZone;
                    CA.AlarmType = new byte[] { Convert.ToByte(Convert.ToInt32(string.Format("{0}{1}00000{2}", 1, Utils.GetIndexByAlarmZone(sensor.AlarmZone) <= 2 ? "1" : "0", Utils.ConvertAlarmType(sensor.AlarmType)), 2)) };
                    CA.AlarmLimit = Utils.TempValueToHex(sensor.AlarmLimit.ToString()).HexToByte();
                    CA.AlarmDelay = sensor.AlarmDelay.Value.ToString("x6").HexToByte();
                    CTempAlarms.Add(CA);
                }
            }


            // This stays null when almType matches neither the Separately nor the Lump mode.
            TP2.TempAlarms = CTempAlarms;
            TP2.Unit = setting.Unit.Value.ToString("x2").HexToByte();
            // The flag becomes 0 or 1, which is written as two hex digits, "00" or "01".
            TP2.PDFDST = Convert.ToInt32(setting.PDFDST).ToString("X2").HexToByte();
            TP2.PDFTimeZone = Utils.ParseTimezone(setting.PDFTimeZone);
            // Convert.ToByte throws OverflowException if the language or date-format code is
            // outside 0 to 255.
            TP2.PDFLanguage = new byte[] { Convert.ToByte(setting.PDFLanguage) };
            TP2.PDFDateFormat = new byte[] { Convert.ToByte(setting.PDFDateFormat) };
            TP2.PDFShowDataList = new byte[] { Convert.ToByte((setting.PDFShowDataList == true) ? "1" : "0") };
            // Encoding.ASCII replaces any non-ASCII character with '?', and throws when the string
            // is null.
            TP2.ShipmentNumber = Encoding.ASCII.GetBytes(setting.ShipmentNumber);
            TP2.CompanyNumber = Encoding.ASCII.GetBytes(setting.CompanyNumber);
            TP2.DeviceModel = DeviceModel;
            TP2.FirmWare = FirmWare;
            TSeries.Page2(TP2, out Page2);
        }


        public override void BuildPage3(ConfigurationInfo setting, out byte[] Page3)
        {
            TempodPage3 TP3 = new TempodPage3();
            byte[] tripNote = Encoding.ASCII.GetBytes(setting.TripNote);
            // For the CN language the note is encoded again as GB2312 so Chinese characters
            // survive, and the ASCII bytes are discarded.
            if (setting.PDFLanguage == (int)PDFLanguage.CN)
            {
                var gb2312 = Encoding.GetEncoding("gb2312");
                tripNote = gb2312.GetBytes(setting.TripNote);
            }
            TP3.TripNote = tripNote;
            TP3.DeviceModel = DeviceModel;
            TP3.FirmWare = FirmWare;
            TSeries.Page3(TP3, out Page3);
        }

        public override void BuildPage4(ConfigurationInfo setting, out byte[] Page4)
        {
            TempodPage4 TP4 = new TempodPage4();
            byte[] PDFReportTitle = Encoding.ASCII.GetBytes(setting.PDFReportTitle);
            if (setting.PDFLanguage == (int)PDFLanguage.CN)
            {
                var gb2312 = Encoding.GetEncoding("gb2312");
                PDFReportTitle = gb2312.GetBytes(setting.PDFReportTitle);
            }
            TP4.PDFReportTitle = PDFReportTitle;
            TP4.DeviceModel = DeviceModel;
            TP4.FirmWare = FirmWare;
            TSeries.Page4(TP4, out Page4);
        }
    }
}
