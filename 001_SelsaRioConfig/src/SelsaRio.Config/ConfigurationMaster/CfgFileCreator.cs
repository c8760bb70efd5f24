/*
 * Turns one ConfigurationInfo into five 512-byte configuration pages for a device. Create maps the
 * numeric DeviceCode to a device subclass by name through reflection and sets the model and
 * firmware bytes that every page carries. Each BuildPageN starts from a 256-byte buffer of 0xFF,
 * writes the fields shared by all devices at fixed row and column places, and calls virtual hooks
 * where devices differ. BuildPage then wraps the buffer with tags, model, firmware and an MD5. The
 * page builders read DeviceModel and FireWare, so those must be set, as Create does, before any
 * page is built.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using SelsaRio.Config.Common;

namespace SelsaRio.Config.ConfigurationMaster
{
    /// <summary>
    /// Builds the five .cfg pages from the ConfigurationMaster model; each device overrides the hooks its firmware differs in
    /// </summary>
    public abstract class CfgFileCreator
    {
        /// <summary>
        /// Model bytes written into every page and hashed with its data; Create fills them from
        /// DeviceCode.
        /// </summary>
        public abstract byte[] DeviceModel { get; set; }
        /// <summary>
        /// Firmware bytes, which Create derives from the model's MinFw after a decimal-to-hex
        /// conversion; they play the same role in each page as DeviceModel.
        /// </summary>
        public abstract byte[] FireWare { get; set; }

        /// <summary>
        /// The device for the model's DeviceCode (such as "0217" for Tempod_100X), with DeviceModel and FireWare from the model
        /// </summary>
        /// <param name="setting">the model</param>
        /// <param name="verifyPwd">the password the Tempod devices verify</param>
        public static CfgFileCreator Create(ConfigurationInfo setting, string verifyPwd = null)
        {
            // int.Parse reads DeviceCode as decimal, and the enum cast gives the member name. A
            // number with no enum member prints as its own digits, so no class matches and the
            // NotSupportedException below is thrown. A non-numeric code throws FormatException
            // here.
            string name = ((DeviceField.DeviceCode)int.Parse(setting.DeviceCode)).ToString();
            // The device class must sit in this assembly, in the ConfigurationDevices namespace
            // below this one, named exactly as the enum member.
            Type type = typeof(CfgFileCreator).Assembly.GetType(typeof(CfgFileCreator).Namespace + ".ConfigurationDevices." + name);
            if (type == null)
            {
                throw new NotSupportedException("No device for code " + setting.DeviceCode);
            }
            // A class with a (string) constructor receives verifyPwd, even when it is null; any
            // other class is built with no arguments. A class with neither constructor makes
            // Activator throw MissingMethodException.
            CfgFileCreator device = type.GetConstructor(new[] { typeof(string) }) != null
                ? (CfgFileCreator)Activator.CreateInstance(type, verifyPwd)
                : (CfgFileCreator)Activator.CreateInstance(type);
            // The same DeviceCode digits are read here as hex, unlike the decimal parse above.
            device.DeviceModel = setting.DeviceCode.HexToByte();
            device.FireWare = setting.MinFw.DecimalToHex().HexToByte();
            return device;
        }

        /// <summary>
        /// Password block from (0,2)
        /// </summary>
        public virtual void ConfingPwd(ref byte[] datas, ConfigurationInfo setting)
        {
        }

        /// <summary>
        /// Repeat start at (0,14)
        /// </summary>
        public virtual void EnableRepeatStart(ref byte[] datas, ConfigurationInfo setting)
        {
        }

        /// <summary>
        /// Zeroes the alarm-zone bytes of row 2 from the offset column
        /// </summary>
        public virtual void AlarmFill(ref byte[] datas, int offset)
        {
            // Base zone fill: five zero bytes from the offset column, so zones that AlarmSet
            // leaves untouched read 0 rather than 0xFF.
            datas.Insert(2, offset, new byte[5]);
        }

        /// <summary>
        /// Report options of row 10 from column 4
        /// </summary>
        public virtual void PDFShow(ref byte[] datas, ConfigurationInfo setting)
        {
        }

        /// <summary>
        /// Upload settings of row 10
        /// </summary>
        public virtual void UpLoad(ref byte[] datas, ConfigurationInfo setting)
        {
            // An absent UploadType leaves (10,6) at 0xFF. A value is written through its two-digit
            // hex text, so 3 gives the byte 03.
            if (setting.UploadType != null)
            {
                datas.Insert(10, 6, Utils.HexToByte(setting.UploadType.Value.ToString("x2")));
            }
        }

        /// <summary>
        /// Profile ID at (8,10)
        /// </summary>
        public virtual void ProFileID(ref byte[] datas, ConfigurationInfo setting)
        {
            // A null ProfileID leaves the bytes at 0xFF; any other text is written as ASCII.
            if (setting.ProfileID != null)
            {
                datas.Insert(8, 10, Encoding.ASCII.GetBytes(setting.ProfileID));
            }
        }

        /// <summary>
        /// The trip note and report title stay ASCII unless a device converts them
        /// </summary>
        public virtual void Gb2312(ref byte[] temp, ConfigurationInfo setting, string text)
        {
        }

        /// <summary>
        /// Data of page 5
        /// </summary>
        public virtual void Page5SetDatas(ConfigurationInfo setting, ref byte[] datas)
        {
        }

        /// <summary>
        /// Logging mode at (0,13), for the devices whose firmware reads one
        /// </summary>
        public virtual void LoggingModeSet(ref byte[] datas, ConfigurationInfo setting)
        {
        }

        /// <summary>
        /// Alarm zones H3 H2 H1 L1 L2 of rows 2 to 4, limits + 200
        /// </summary>
        public virtual void AlarmSet(ref byte[] datas, List<SensorAlarm> alarms, int alarmMode)
        {
            // Where each entry lands depends only on its zone index, so two alarms with the same
            // zone overwrite each other and the later one wins. With alarm mode 0, nothing is
            // written.
            foreach (SensorAlarm alarm in alarms)
            {
                // alarm mode 1 places H1 and L1 only, at the places mode 2 gives them
                int index = Utils.GetIndexByAlarmZone(alarm.AlarmZone);
                if (alarmMode == 2 || (alarmMode == 1 && (index == 2 || index == 3)))
                {
                    // The status byte is built as binary text: the enabled bit, then 1 for index 0
                    // to 2 or 0 for index 3 and 4, five zeros, then AlarmType. AlarmType must be 0
                    // or 1 for the text to stay eight binary digits. For example, an enabled alarm
                    // at index 2 with type 1 gives 11000001, which is 0xC1.
                    datas.Insert(2, index + 1, Convert.ToByte($"{(alarm.IsEnabled ? 1 : 0)}{(index > 2 ? 0 : 1)}00000{alarm.AlarmType}", 2));
                    // Zone limits are spaced two columns apart in row 3, so index 3 starts at
                    // column 6.
                    datas.Insert(3, index * 2, Utils.HexToByte(Utils.TempValueToHex(alarm.AlarmLimit.ToString())));
                    // x6 gives three bytes per zone in row 4. For example, a delay of 600 at index
                    // 3 writes 00 02 58 from column 9.
                    datas.Insert(4, index * 3, Utils.HexToByte(alarm.AlarmDelay.ToString("x6")));
                }
            }
        }

        /// <summary>
        /// Page 1 carries only the configuration-file timezone at (0,0) and the device's password
        /// block; every other byte stays 0xFF.
        /// </summary>
        public void BuildPage1(ConfigurationInfo setting, out byte[] Page1)
        {
            byte[] datas = NewDatas();
            datas.Insert(0, 0, Utils.ParseTimezone(setting.CFGFileTimeZone));
            ConfingPwd(ref datas, setting);
            Page1 = BuildPage(1, datas);
        }

        public void BuildPage2(ConfigurationInfo setting, out byte[] Page2)
        {
            byte[] datas = NewDatas();
            // The interval and the cycle each become two bytes from four hex digits, so 60 gives
            // 00 3C. Both must have values, or .Value throws InvalidOperationException.
            datas.Insert(0, 0, Utils.HexToByte(setting.LoggingInterval.Value.ToString("x4")));
            datas.Insert(0, 2, Utils.HexToByte(setting.LoggingCycle.Value.ToString("x4")));
            // Column 4 of row 0 encodes the start mode, and each mode fills its own extra field. A
            // mode outside the three cases leaves column 4 at 0xFF.
            switch (setting.StartMode)
            {
                case (int)StartMode.Manual:
                    datas.Insert(0, 4, 0xF8);
                    // Manual start requires StartDelay to have a value.
                    datas.Insert(0, 5, Utils.HexToByte(setting.StartDelay.Value.ToString("X4")));
                    break;
                case (int)StartMode.Auto:
                    datas.Insert(0, 4, 0x8F);
                    datas.Insert(0, 7, Utils.HexToByte(Utils.DateTimeToHex(setting.StartTime.Value)));
                    break;
                case (int)StartMode.Temp:
                    // Operator 1 maps to 0x81, 2 to 0x83 and 3 to 0x82, and any other operator
                    // leaves 0xFF. Each temperature limit in row 1 is written only when present.
                    switch (setting.TempCondOperator)
                    {
                        case 1: datas.Insert(0, 4, 0x81); break;
                        case 2: datas.Insert(0, 4, 0x83); break;
                        case 3: datas.Insert(0, 4, 0x82); break;
                    }
                    if (setting.TempCondHi != null)
                    {
                        datas.Insert(1, 0, Utils.HexToByte(Utils.TUXTempValueToHex(setting.TempCondHi.Value.ToString())));
                    }
                    if (setting.TempCondLo != null)
                    {
                        datas.Insert(1, 2, Utils.HexToByte(Utils.TUXTempValueToHex(setting.TempCondLo.Value.ToString())));
                    }
                    break;
            }
            // The hooks fill (0,13) and (0,14) of the row whose column 15 the stop-button byte
            // takes next.
            LoggingModeSet(ref datas, setting);
            EnableRepeatStart(ref datas, setting);
            if (setting.DisableStopButton != null)
            {
                // The stored byte is inverted: true gives 0 and false gives 1, while null leaves
                // 0xFF.
                datas.Insert(0, 15, (byte)(setting.DisableStopButton.Value ? 0 : 1));
            }

            // The zone fill has to come before AlarmSet, which overwrites the zeroed columns for
            // the zones it sets.
            AlarmFill(ref datas, 1);
            // Only the first sensor's alarm mode and alarms are written. With no sensors, the mode
            // byte is 0 and no zone is set.
            Sensor sensor = setting.Sensors?.FirstOrDefault();
            int alarmMode = sensor == null ? 0 : sensor.AlarmMode;
            datas.Insert(2, 0, (byte)alarmMode);
            if (sensor != null && sensor.SensorAlarms != null)
            {
                AlarmSet(ref datas, sensor.SensorAlarms, alarmMode);
            }

            // A fixed date rather than the current time goes at (8,0), so this field does not
            // depend on when the file is built.
            datas.Insert(8, 0, Utils.HexToByte(Utils.DateTimeToHex(new DateTime(2014, 12, 31))));
            // Unit must have a value, or .Value throws.
            datas.Insert(8, 6, (byte)setting.Unit.Value);
            ProFileID(ref datas, setting);
            // A PDFDST of null counts as off and is written as 0.
            datas.Insert(10, 0, (byte)(setting.PDFDST == true ? 1 : 0));
            datas.Insert(10, 1, Utils.ParseTimezone(setting.PDFTimeZone));
            datas.Insert(10, 3, Convert.ToByte(setting.PDFLanguage));
            PDFShow(ref datas, setting);
            UpLoad(ref datas, setting);
            // Shipment and company numbers are written as ASCII, where non-ASCII characters become
            // '?'. A null string makes GetBytes throw ArgumentNullException.
            datas.Insert(14, 0, Encoding.ASCII.GetBytes(setting.ShipmentNumber));
            datas.Insert(15, 0, Encoding.ASCII.GetBytes(setting.CompanyNumber));
            Page2 = BuildPage(2, datas);
        }

        public void BuildPage3(ConfigurationInfo setting, out byte[] Page3)
        {
            // ASCII is the default encoding. The Gb2312 hook may replace the array, and the length
            // below is taken from whatever array results.
            byte[] temp = Encoding.ASCII.GetBytes(setting.TripNote);
            Gb2312(ref temp, setting, setting.TripNote);
            byte[] datas = NewDatas();
            // Ten zero bytes open row 0 of page 3, and the rest of that row stays 0xFF.
            datas.Insert(0, 0, new byte[10]);
            // The length byte comes first, then the text from column 1. For example, a 12-byte
            // note gives 0x0C at (1,0) and text in columns 1 to 12.
            datas.Insert(1, 0, (byte)temp.Length);
            datas.Insert(1, 1, temp);
            Page3 = BuildPage(3, datas);
        }

        public void BuildPage4(ConfigurationInfo setting, out byte[] Page4)
        {
            // Same length-then-text layout as page 3, but starting at row 0 with no zeroed prefix.
            byte[] temp = Encoding.ASCII.GetBytes(setting.PDFReportTitle);
            Gb2312(ref temp, setting, setting.PDFReportTitle);
            byte[] datas = NewDatas();
            datas.Insert(0, 0, (byte)temp.Length);
            datas.Insert(0, 1, temp);
            Page4 = BuildPage(4, datas);
        }

        public void BuildPage5(ConfigurationInfo setting, out byte[] Page5)
        {
            // Only the hook writes page 5 data; with the base hook, all 256 data bytes stay 0xFF.
            byte[] datas = NewDatas();
            Page5SetDatas(setting, ref datas);
            Page5 = BuildPage(5, datas);
        }

        /// <summary>
        /// 0xFF is the value of every byte that no field writes. Each page gets a fresh array, so
        /// pages share no buffer.
        /// </summary>
        private static byte[] NewDatas()
        {
            return Enumerable.Repeat((byte)0xFF, 256).ToArray();
        }

        /// <summary>
        /// &lt;PageN&gt; at 0, model at 7, firmware at 9, data at 10, MD5 at 266, &lt;/PageN&gt; at 282
        /// </summary>
        private byte[] BuildPage(int number, byte[] datas)
        {
            // Bytes after the closing tag stay 0xFF up to 512.
            byte[] page = Enumerable.Repeat((byte)0xFF, 512).ToArray();
            // For a one-digit N, "<PageN>" takes seven ASCII bytes and ends just before the model
            // at 7.
            page.Insert(0, 0, Encoding.ASCII.GetBytes($"<Page{number}>"));
            // A four-digit code such as 0217 gives two model bytes at 7 and 8, before the single
            // firmware byte at 9 and the data at 10.
            page.Insert(0, 7, DeviceModel);
            page.Insert(0, 9, FireWare);
            page.Insert(0, 10, datas);
            // The hash covers the model, firmware and data but not the tags. Starting at 266, a
            // 16-byte MD5 digest ends at 282, where the closing tag starts.
            page.Insert(0, 266, Utils.MD5(DeviceModel, FireWare, datas));
            page.Insert(0, 282, Encoding.ASCII.GetBytes($"</Page{number}>"));
            return page;
        }
    }
}
