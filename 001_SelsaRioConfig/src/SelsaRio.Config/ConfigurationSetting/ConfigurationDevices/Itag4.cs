/*
 * Turns a ConfigurationInfo into the four configuration pages of this device. Each BuildPage
 * method converts settings into byte arrays on a page object and hands it to the one shared
 * Itag4Series instance, which returns the finished page bytes. Pages 2 to 4 take model and
 * firmware from the DeviceModel and FirmWare properties, not from setting. BuildPage1 does not
 * assign those properties, so they must be set before BuildPage2, BuildPage3 or BuildPage4 runs.
 */
using System;
using System.Collections.Generic;
using System.Text;
using SelsaRio.Config.Common;
using Series = SelsaRio.Config.ConfigurationSetting.ConfigurationSeries;

namespace SelsaRio.Config.ConfigurationSetting.ConfigurationDevices
{
    public class ITAG4 : CFGBuilderPage
    {
        Series.Itag4Series ItagSeries;
        public ITAG4()
        {
            ItagSeries = new Series.Itag4Series();
        }
       
        public override byte[] DeviceModel { get; set; }
        public override byte[] FirmWare { get; set; }

        /// <summary>
        /// Model comes from the device code hex string, and firmware from MinFw first turned from
        /// decimal into hex.
        /// </summary>
        public override void BuildPage1(ConfigurationInfo setting, out byte[] Page1)
        {
            Series.Itag4Page1 page = new Series.Itag4Page1();
            page.DeviceModel = Utils.HexToByte(setting.DeviceCode);
            page.FirmWare = Utils.HexToByte(Utils.DecimalToHex(setting.MinFw));
            page.CFGFileTimeZone = Utils.ParseTimezone(setting.CFGFileTimeZone);

            ItagSeries.Page1(page, out Page1);

        }

        public override void BuildPage2(ConfigurationInfo setting, out byte[] Page2)
        {

            Series.Itag4Page2 page = new Series.Itag4Page2();
            // Interval and cycle are each written as four hex digits, for example 600 gives
            // "0258", so values must stay within 0 to 65535 to keep that width.
            page.LoggingInterval = Utils.HexToByte(((int)setting.LoggingInterval).ToString("x4"));
            page.LoggingCycle = Utils.HexToByte(((int)setting.LoggingCycle).ToString("x4"));
            page.StartMode = setting.StartMode;

            // Only manual and auto fill a start field, and the matching nullable must hold a value
            // because .Value throws otherwise; other modes leave both fields unset.
            switch (setting.StartMode)
            {
                case (int)StartMode.Manual:
                    page.StartDelay = Utils.HexToByte(setting.StartDelay.Value.ToString("X4"));
                    break;
                case (int)StartMode.Auto:
                    page.StartTime = Utils.HexToByte(Utils.DateTimeToHex(setting.StartTime.Value));
                    break;

            }

            // The flag is inverted: true is written as 00 and false as 01, and null leaves the
            // field unset.
            if (setting.DisableStopButton != null)
                page.DisableStopButton = Utils.HexToByte((setting.DisableStopButton.Value ? 0 : 1).ToString("x2"));

            // The first sensor's alarm mode decides for every sensor; with no sensors the mode
            // stays 0.
            int alarmmode = 0;
            if (setting.Sensors.Count > 0)
            {
                alarmmode = (int)setting.Sensors[0].AlarmModeList;
            }

            page.AlarmType = alarmmode;
            List<Series.CTempAlarm> TempAlarms = null;
            // Only separate mode builds alarm entries; any other mode passes null for TempAlarms.
            if (alarmmode == (int)Constants.AlarmModeEnum.Separately)
            {
                TempAlarms = new List<Series.CTempAlarm>();

                foreach (SensorInfo info in setting.Sensors)
                {
                    Series.CTempAlarm alarm = new Series.CTempAlarm();
                    alarm.AlarmZone = info.AlarmZone;
                    // Only sensor 1 in a high or low zone gets a type byte, read as a base-2
                    // string. If ConvertAlarmType returns "1", high gives 11000001 = 0xC1 and low
                    // gives 10000001 = 0x81, so the second bit marks high.
                    if (info.SensorNo == 1 && (info.AlarmZone == "H1" || info.AlarmZone == "HI" || info.AlarmZone == "H1(HI)"))
                    {
                        alarm.AlarmType = new byte[] { Convert.ToByte(Convert.ToInt32(string.Format("{0}{1}00000{2}", 1, "1", Utils.ConvertAlarmType(info.AlarmType)), 2)) };
                    }
                    if (info.SensorNo == 1 && (info.AlarmZone == "L1" || info.AlarmZone == "L1(LO)" || info.AlarmZone == "LO"))
                    {
                        alarm.AlarmType = new byte[] { Convert.ToByte(Convert.ToInt32(string.Format("{0}{1}00000{2}", 1, "0", Utils.ConvertAlarmType(info.AlarmType)), 2)) };
                    }
                    alarm.AlarmLimit = Utils.HexToByte(Utils.TempValueToHex(info.AlarmLimit.ToString()));

                    // The delay is written as six hex digits, three bytes, so 90 gives "00005a".
                    alarm.AlarmDelay = Utils.HexToByte(((int)info.AlarmDelay).ToString("x6"));

                    TempAlarms.Add(alarm);
                }


            }

            page.TempAlarms = TempAlarms;
            page.Unit = Utils.HexToByte(((int)setting.Unit).ToString("x2"));
            page.ProfileID = Encoding.ASCII.GetBytes(setting.ProfileID);
            page.PDFDST = Utils.HexToByte(Convert.ToInt32(setting.PDFDST).ToString("X2"));
            page.PDFTimeZone = Utils.ParseTimezone(setting.PDFTimeZone);
            page.PDFLanguage = new byte[] { Convert.ToByte(setting.PDFLanguage) };
            page.ShipmentNumber = Encoding.ASCII.GetBytes(setting.ShipmentNumber);
            page.CompanyNumber = Encoding.ASCII.GetBytes(setting.CompanyNumber);
            page.DeviceModel = DeviceModel;
            page.FirmWare = FirmWare;


            ItagSeries.Page2(page, out Page2);


        }


        public override void BuildPage3(ConfigurationInfo setting, out byte[] Page3)
        {
            Series.Itag4Page3 page = new Series.Itag4Page3();
            page.TripNote = Encoding.ASCII.GetBytes(setting.TripNote);
            page.DeviceModel = DeviceModel;
            page.FirmWare = FirmWare;
            ItagSeries.Page3(page, out Page3);
        }

        public override void BuildPage4(ConfigurationInfo setting, out byte[] Page4)
        {
            Series.Itag4Page4 page = new Series.Itag4Page4();

            page.PDFReportTitle = Encoding.ASCII.GetBytes(setting.PDFReportTitle);
            page.DeviceModel = DeviceModel;
            page.FirmWare = FirmWare;

            ItagSeries.Page4(page, out Page4);
        }


    }
}
