/*
 * Builds the same five configuration pages as Tempod_1000, line for line, from a ConfigurationInfo
 * through a single TempodSiteSeries kept for the life of the object. Each BuildPage method fills
 * its own TempodSitePage object with hex-converted numbers, 00/01 flags and ASCII or GB2312 text,
 * then lets the series encode it into the out array. Pages 1, 3, 4 and 5 take model and firmware
 * from DeviceCode and MinFw, but page 2 uses the DeviceModel and FirmWare properties, which must
 * therefore be set before BuildPage2 is called.
 */
using SelsaRio.Config.ConfigurationSetting.ConfigurationSeries;
using SelsaRio.Config.Common;
using System;
using System.Text;
using System.Collections.Generic;

namespace SelsaRio.Config.ConfigurationSetting.ConfigurationDevices
{
    public class Tempod_1000X : CFGBuilderPage
    {
        /// <summary>
        /// Kept from the constructor and consumed only when page 1 derives the configuration
        /// password.
        /// </summary>
        private string _VerifyPwd;

        /// <summary>
        /// Shared encoder for all five pages, created once in the constructor.
        /// </summary>
        TempodSiteSeries tss = null;
        public Tempod_1000X(string verifyPwd)
        {
            
            _VerifyPwd = verifyPwd;
            tss = new TempodSiteSeries();
        }

        public override byte[] DeviceModel { get; set; }

        public override byte[] FirmWare { get; set; }

        /// <summary>
        /// Page 1 holds the identification fields, the configuration file time zone and the
        /// configuration password.
        /// </summary>
        public override void BuildPage1(ConfigurationInfo setting, out byte[] Page1)
        {


            TempodSitePage1 data = new TempodSitePage1();


            data.DeviceModel = Utils.HexToByte(setting.DeviceCode);
            // MinFw is converted decimal to hex before HexToByte, whereas DeviceCode is used as a
            // hex string directly.
            data.FirmWare = Utils.HexToByte(Utils.DecimalToHex(setting.MinFw));
            data.CFGFileTimeZone = Utils.ParseTimezone(setting.CFGFileTimeZone);

            // A null EnableAccessKeySetup makes .Value throw InvalidOperationException before page
            // 1 is encoded.
            data.ConfingPwd = Utils.HexToByte(Utils.SettingConfingPwd(_VerifyPwd, setting.AccessKey, setting.EnableAccessKeySetup.Value, setting.EnableAccessKey));



            tss.Page1(data, out Page1);
        }

        /// <summary>
        /// Page 2 gathers logging, start, alarm, report and upload options; optional values without
        /// a value are skipped and stay unset on the page object.
        /// </summary>
        public override void BuildPage2(ConfigurationInfo setting, out byte[] Page2)
        {
            TempodSitePage2 data = new TempodSitePage2();

            // Formatted as at least four lowercase hex digits: 60 becomes "003c", and anything
            // over 65535 yields more than four digits.
            data.LoggingInterval = Utils.HexToByte(setting.LoggingInterval.Value.ToString("x4"));
            data.LoggingCycle = Utils.HexToByte(setting.LoggingCycle.Value.ToString("x4"));
            data.StartMode = setting.StartMode;


            // Only one of StartDelay, StartTime or the temperature condition is filled, depending
            // on StartMode; an unmatched mode fills none.
            if (setting.StartMode == (int)StartMode.Manual)
            {
                data.StartDelay = Utils.HexToByte(setting.StartDelay.Value.ToString("X4"));

            }
            else if (setting.StartMode == (int)StartMode.Auto)
            {
                data.StartTime = Utils.HexToByte(Utils.DateTimeToHex(setting.StartTime.Value));
            }
            else if (setting.StartMode == (int)StartMode.Temp)
            {
                // Upper and lower temperature bounds are independent and each encoded only when
                // set.
                data.TempCondOperator = setting.TempCondOperator;
                if (setting.TempCondHi.HasValue)
                {
                    data.TempCondHi = Utils.HexToByte(Utils.TUXTempValueToHex(setting.TempCondHi.Value.ToString()));
                }
                if (setting.TempCondLo.HasValue)
                {
                    data.TempCondLo = Utils.HexToByte(Utils.TUXTempValueToHex(setting.TempCondLo.Value.ToString()));
                }
            }



            data.LoggingMode = Utils.HexToByte(setting.LoggingMode.Value.ToString("x2"));

            if (setting.EnableRepeatStart.HasValue)
            {
                data.EnableRepeatStart = Utils.HexToByte((setting.EnableRepeatStart.Value == true ? 1 : 0).ToString("x2"));
            }

            if (setting.DisableStopButton.HasValue)
            {
                // Stored inverted: true becomes "00", false becomes "01".
                data.DisableStopButton = Utils.HexToByte((setting.DisableStopButton.Value == true ? 0 : 1).ToString("x2"));
            }


            data.AckMode = new byte[] { Convert.ToByte(setting.AckMode) };
            // Mode comes from Sensors[0] alone; an empty sensor list gives 0, and modes other than
            // Separately and Lump leave the list null.
            int AlarmType = 0;
            if (setting.Sensors.Count > 0)
                AlarmType = setting.Sensors[0].AlarmModeList.Value;
            data.AlarmType = AlarmType;

            List<CTempAlarm> list = null;




            // Each sensor yields an entry, yet only sensor 1's H1/HI or L1/LO zones get type,
            // limit and delay; everything else carries only its zone name.
            if (AlarmType == (int)Constants.AlarmModeEnum.Separately)
            {
                list = new List<CTempAlarm>();
                foreach (SensorInfo sensor in setting.Sensors)
                {
                    CTempAlarm item = new CTempAlarm();
                    item.AlarmZone = sensor.AlarmZone;
                    if (sensor.SensorNo == 1 && (sensor.AlarmZone == "H1" || sensor.AlarmZone == "H1(HI)" || sensor.AlarmZone == "HI"))
                    {
                        // Binary string "1", "1" for high, "00000", then ConvertAlarmType's digit;
                        // a digit "0" gives "11000000", which is 192 (0xC0). Convert.ToByte throws
                        // OverflowException if the string exceeds 255.
                        item.AlarmType = new byte[] { Convert.ToByte(Convert.ToInt32(string.Format("{0}{1}{2}{3}", 1, 1, "00000", Utils.ConvertAlarmType(sensor.AlarmType)), 2)) };
                        item.AlarmLimit = Utils.HexToByte(Utils.TUXTempValueToHex(sensor.AlarmLimit.ToString()));
                        // Six hex digits, e.g. 30 becomes "00001e".
                        item.AlarmDelay = Utils.HexToByte(sensor.AlarmDelay.Value.ToString("x6"));


                    }
                    if (sensor.SensorNo == 1 && (sensor.AlarmZone == "L1" || sensor.AlarmZone == "L1(LO)" || sensor.AlarmZone == "LO"))
                    {
                        // Low-zone variant with second bit 0: digit "0" gives "10000000", which is
                        // 128 (0x80).
                        item.AlarmType = new byte[] { Convert.ToByte(Convert.ToInt32(string.Format("{0}{1}{2}{3}", 1, 0, "00000", Utils.ConvertAlarmType(sensor.AlarmType)), 2)) };
                        item.AlarmLimit = Utils.HexToByte(Utils.TUXTempValueToHex(sensor.AlarmLimit.ToString()));
                        item.AlarmDelay = Utils.HexToByte(sensor.AlarmDelay.Value.ToString("x6"));

                    }

                    list.Add(item);
                }

            }
            else if (AlarmType == (int)Constants.AlarmModeEnum.Lump)
            {
                list = new List<CTempAlarm>();
                foreach (SensorInfo sensor in setting.Sensors)
                {
                    CTempAlarm item = new CTempAlarm();
                    item.AlarmZone = sensor.AlarmZone;
                    // Indexes up to 3 set the second bit of the type byte, larger indexes clear
                    // it.
                    int index = Utils.GetIndexByNewAlarmZone(sensor.AlarmZone);

                    if (sensor.AlarmZone == "H4" || sensor.AlarmZone == "L4")
                    {
                        // H4 and L4 carry no limit, delay or warning; with index above 3 the
                        // string "00000000" gives 0, otherwise "01000000" gives 64.
                        item.AlarmType = new byte[] { Convert.ToByte(Convert.ToInt32(string.Format("{0}{1}{2}{3}", 0, index > 3 ? 0 : 1, "00000", "0"), 2)) };

                    }
                    else
                    {
                        item.AlarmType = new byte[] { Convert.ToByte(Convert.ToInt32(string.Format("{0}{1}{2}{3}", 1, index > 3 ? 0 : 1, "00000", Utils.ConvertAlarmType(sensor.AlarmType)), 2)) };
                        item.AlarmLimit = Utils.HexToByte(Utils.TUXTempValueToHex(sensor.AlarmLimit.ToString()));
                        item.AlarmDelay = Utils.HexToByte(sensor.AlarmDelay.Value.ToString("x6"));

                        // WarningDelay is only read when WarningEnable is true; a null delay in
                        // that case throws InvalidOperationException.
                        if (sensor.WarningEnable.HasValue)
                        {
                            item.WarningEnable = sensor.WarningEnable.Value;

                            if (sensor.WarningEnable.Value)
                            {
                                item.WarningDelay = Utils.HexToByte(sensor.WarningDelay.Value.ToString("x6"));
                            }
                        }

                    }
                    list.Add(item);

                }
            }



            // Stays null when neither alarm mode branch ran.
            data.TempAlarms = list;
            data.Unit = Utils.HexToByte(setting.Unit.Value.ToString("x2"));
            // A null ProfileID throws ArgumentNullException, and non-ASCII characters are written
            // as '?'; the shipment and company numbers below follow the same rule.
            data.ProfileID = Encoding.ASCII.GetBytes(setting.ProfileID);
            data.PDFDST = Utils.HexToByte(Convert.ToInt32(setting.PDFDST).ToString("X2"));

            data.PDFTimeZone = Utils.ParseTimezone(setting.PDFTimeZone);
            data.PDFLanguage = new byte[] { Convert.ToByte(setting.PDFLanguage) };

            data.PDFDateFormat = new byte[] { Convert.ToByte(setting.PDFDateFormat) };


            if (setting.PDFShowDataList.HasValue)
            {
                data.PDFShowDataList = Utils.HexToByte((setting.PDFShowDataList.Value == true ? 1 : 0).ToString("x2"));
            }

            if (setting.PDFShowDaily.HasValue)
            {
                data.PDFShowDaily = Utils.HexToByte((setting.PDFShowDaily.Value == true ? 1 : 0).ToString("x2"));
            }

            if (setting.PDFShowEvents.HasValue)
            {
                data.PDFShowEvents = Utils.HexToByte((setting.PDFShowEvents.Value == true ? 1 : 0).ToString("x2"));
            }
            if (setting.ShowAfterAckRpt.HasValue)
            {
                data.ShowAfterAckRpt = Utils.HexToByte((setting.ShowAfterAckRpt.Value == true ? 1 : 0).ToString("x2"));
            }

            // Flag only: empty string gives "00", any other text "01", null skips it; page 5
            // carries the actual target text.
            if (setting.UploadTarget != null)
            {
                data.UploadTarget = Utils.HexToByte((setting.UploadTarget == "" ? 0 : 1).ToString("x2"));
            }


            if (setting.UploadType.HasValue)
            {
                data.UploadType = Utils.HexToByte(setting.UploadType.Value.ToString("x2"));
            }


            data.ShipmentNumber = Encoding.ASCII.GetBytes(setting.ShipmentNumber);
            data.CompanyNumber = Encoding.ASCII.GetBytes(setting.CompanyNumber);

            // Unlike the other pages these come from the properties, so they stay null unless the
            // caller set them beforehand.
            data.DeviceModel = this.DeviceModel;
            data.FirmWare = this.FirmWare;

            tss.Page2(data, out Page2);
        }

        public override void BuildPage3(ConfigurationInfo setting, out byte[] Page3)
        {
            TempodSitePage3 data = new TempodSitePage3();

            // The ASCII call runs before the language check, so a null TripNote throws
            // ArgumentNullException even for CN.
            byte[] arrPage3 = Encoding.ASCII.GetBytes(setting.TripNote);

            // CN notes are re-encoded as GB2312 so Chinese characters are not lost to ASCII '?'
            // replacement.
            if (setting.PDFLanguage == (int)PDFLanguage.CN)
            {
                Encoding enc = Encoding.GetEncoding("gb2312");
                arrPage3 = enc.GetBytes(setting.TripNote);
            }

            data.TripNote = arrPage3;

            data.DeviceModel = Utils.HexToByte(setting.DeviceCode);
            data.FirmWare = Utils.HexToByte(Utils.DecimalToHex(setting.MinFw));

            tss.Page3(data, out Page3);
        }

        public override void BuildPage4(ConfigurationInfo setting, out byte[] Page4)
        {
            TempodSitePage4 data = new TempodSitePage4();

            // Same ASCII or GB2312 choice as page 3, here for the report title.
            byte[] arrPage4 = Encoding.ASCII.GetBytes(setting.PDFReportTitle);
            if (setting.PDFLanguage == (int)PDFLanguage.CN)
            {
                Encoding enc = Encoding.GetEncoding("gb2312");
                arrPage4 = enc.GetBytes(setting.PDFReportTitle);
            }
            data.PDFReportTitle = arrPage4;
            data.DeviceModel = Utils.HexToByte(setting.DeviceCode);
            data.FirmWare = Utils.HexToByte(Utils.DecimalToHex(setting.MinFw));

            tss.Page4(data, out Page4);
        }

        public override void BuildPage5(ConfigurationInfo setting, out byte[] Page5)
        {
            TempodSitePage5 data = new TempodSitePage5();



            // Null leaves the TempodSitePage5 default in place; an empty string yields a
            // zero-length array.
            if (setting.UploadTarget != null)
            {
                data.UploadTarget = Encoding.ASCII.GetBytes(setting.UploadTarget);
            }

            data.DeviceModel = Utils.HexToByte(setting.DeviceCode);
            data.FirmWare = Utils.HexToByte(Utils.DecimalToHex(setting.MinFw));

            tss.Page5(data, out Page5);
        }
    }



}
