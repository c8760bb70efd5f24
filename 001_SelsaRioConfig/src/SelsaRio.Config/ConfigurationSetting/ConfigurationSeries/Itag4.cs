/*
 * Encodes Itag4 settings into four 512-byte pages. Each PageN method fills a 256-byte block of
 * 0xFF with fields the caller has already turned into bytes. It then frames the block with an
 * ASCII "<PageN>" tag, the model and firmware bytes, a Utils.MD5 of model, firmware and block, and
 * a "</PageN>" tag. The page classes carry those inputs, and page 2 also takes CTempAlarm entries.
 * The methods share no state, so they can be called in any order.
 */
using System;
using System.Linq;
using System.Text;
using System.Collections.Generic;
using SelsaRio.Config.Common;

namespace SelsaRio.Config.ConfigurationSetting.ConfigurationSeries
{
    public class Itag4Series
    {
        public void Page1(Itag4Page1 page, out byte[] Page1)
        {
            byte[] cfg = Enumerable.Repeat((byte)0xff, 256).ToArray<byte>();

            // Only the time zone is set in page 1's block; every other block byte stays 0xFF.
            cfg.Insert(0, 0, page.CFGFileTimeZone);

            Page1 = Enumerable.Repeat((byte)0xff, 512).ToArray<byte>();
            byte[] head = Encoding.ASCII.GetBytes("<Page1>");
            byte[] tail = Encoding.ASCII.GetBytes("</Page1>"); //282~289

            // Frame offsets: the 7-byte tag is at 0-6, model at 7-8, firmware at 9, block at
            // 10-265, the 16-byte hash at 266-281 and the 8-byte tag at 282-289. Bytes 290-511
            // stay 0xFF.
            Page1.Insert(0, 0, head);
            Page1.Insert(0, 7, page.DeviceModel);
            Page1.Insert(0, 9, page.FirmWare);
            Page1.Insert(0, 10, cfg);
            // The block must be complete before this call, or the stored hash will not match its
            // contents.
            Page1.Insert(0, 266, Utils.MD5(page.DeviceModel, page.FirmWare, cfg));
            Page1.Insert(0, 282, tail);
        }

        public void Page2(Itag4Page2 page, out byte[] Page2)
        {
            Page2 = Enumerable.Repeat((byte)0xff, 512).ToArray<byte>();
            byte[] head = Encoding.ASCII.GetBytes("<Page2>");
            byte[] tail = Encoding.ASCII.GetBytes("</Page2>"); //282~289

            byte[] cfg = Enumerable.Repeat((byte)0xff, 256).ToArray<byte>();
            cfg.Insert(0, 0, page.LoggingInterval);
            cfg.Insert(0, 2, page.LoggingCycle);

            // With any StartMode other than Manual or Auto, byte 4 and the delay and time slots
            // keep their 0xFF fill.
            if (page.StartMode == (int)StartMode.Manual)
            {
                cfg.Insert(0, 4, Utils.HexToByte("F8"));
                cfg.Insert(0, 5, page.StartDelay);
            }
            else if (page.StartMode == (int)StartMode.Auto)
            {
                cfg.Insert(0, 4, Utils.HexToByte("8F"));
                cfg.Insert(0, 7, page.StartTime);
            }
            if (page.DisableStopButton != null)
            {
                cfg.Insert(0, 15, page.DisableStopButton);
            }

            // Zeroing the five type slots first means zones absent from TempAlarms read as 0, not
            // 0xFF.
            cfg.Insert(2, 1, new byte[5]);
            // The int mode is formatted as two hex digits and converted back to one byte, so 1
            // gives "01" and then 0x01.
            cfg.Insert(2, 0, Utils.HexToByte(page.AlarmType.ToString("x2")));
            if (page.AlarmType == (int)Constants.AlarmModeEnum.Separately)
            {
                foreach (var ta in page.TempAlarms)
                {
                    // Only H1 and L1 zones, in the spellings listed, are stored in this mode; any
                    // other zone is skipped.
                    if (ta.AlarmZone == "H1" || ta.AlarmZone == "HI" || ta.AlarmZone == "H1(HI)")
                    {
                        cfg.Insert(2, 3, ta.AlarmType);
                        cfg.Insert(3, 4, ta.AlarmLimit);
                        cfg.Insert(4, 6, ta.AlarmDelay);
                    }

                    if (ta.AlarmZone == "L1" || ta.AlarmZone == "L1(LO)" || ta.AlarmZone == "LO")
                    {
                        cfg.Insert(2, 4, ta.AlarmType);
                        cfg.Insert(3, 6, ta.AlarmLimit);
                        cfg.Insert(4, 9, ta.AlarmDelay);
                    }
                }
            }
            else if (page.AlarmType == (int)Constants.AlarmModeEnum.Lump)
            {
                foreach (var ta in page.TempAlarms)
                {
                    // Worked example: index 2 puts type, limit and delay at (2,3), (3,4) and
                    // (4,6), the same slots the H1 case uses above; index 3 matches the L1 slots.
                    var index = Utils.GetIndexByAlarmZone(ta.AlarmZone);
                    cfg.Insert(2, index + 1, ta.AlarmType);
                    cfg.Insert(3, index * 2, ta.AlarmLimit);

                    // Delays for indexes 0 to 4 go at (4, index*3), spaced 3 apart up to offset
                    // 12. From index 5 the delay moves to (3, index*2+2), so index 5 puts its
                    // limit at (3,10) and its delay at (3,12).
                    if (index < 5)
                        cfg.Insert(4, index * 3, ta.AlarmDelay);
                    else
                        cfg.Insert(3, index * 2 + 2, ta.AlarmDelay);
                }
            }

            // Uses a fixed date rather than the current time, so identical inputs yield identical
            // bytes and hash.
            cfg.Insert(8, 0, Utils.HexToByte(Utils.DateTimeToHex(DateTime.Parse("2014-12-31 00:00:00"))));
            cfg.Insert(8, 6, page.Unit);
            if (page.ProfileID != null)
            {
                cfg.Insert(8, 10, page.ProfileID);
            }


            cfg.Insert(10, 0, page.PDFDST);
            cfg.Insert(10, 1, page.PDFTimeZone);
            cfg.Insert(10, 3, page.PDFLanguage);

            if (page.UploadType != null)
            {
                cfg.Insert(10, 6, page.UploadType);
            }

            cfg.Insert(14, 0, page.ShipmentNumber);
            cfg.Insert(15, 0, page.CompanyNumber);


            // The frame is written only after the block is final, because the hash below is
            // computed from it.
            Page2.Insert(0, 0, head);
            Page2.Insert(0, 7, page.DeviceModel);
            Page2.Insert(0, 9, page.FirmWare);
            Page2.Insert(0, 10, cfg);
            Page2.Insert(0, 266, Utils.MD5(page.DeviceModel, page.FirmWare, cfg));
            Page2.Insert(0, 282, tail);
        }

        public void Page3(Itag4Page3 page, out byte[] Page3)
        {
            byte[] cfg = Enumerable.Repeat((byte)0xff, 256).ToArray<byte>();
            // Ten zero bytes lead the block; the length-prefixed trip note follows at (1,0).
            cfg.Insert(0, 0, new byte[10]);
            // TripNote must be non-null. Its byte length becomes one hex-converted prefix byte, so
            // a 20-byte note gives "14" and then 0x14; the length must stay within 255.
            cfg.Insert(1, 0, Utils.HexToByte(page.TripNote.Length.ToString("x2")));
            cfg.Insert(1, 1, page.TripNote);


            Page3 = Enumerable.Repeat((byte)0xff, 512).ToArray<byte>();
            byte[] head = Encoding.ASCII.GetBytes("<Page3>");
            byte[] tail = Encoding.ASCII.GetBytes("</Page3>");

            Page3.Insert(0, 0, head);
            Page3.Insert(0, 7, page.DeviceModel);
            Page3.Insert(0, 9, page.FirmWare);
            Page3.Insert(0, 10, cfg);
            Page3.Insert(0, 266, Utils.MD5(page.DeviceModel, page.FirmWare, cfg));
            Page3.Insert(0, 282, tail);
        }

        public void Page4(Itag4Page4 page, out byte[] Page4)
        {
            byte[] cfg = Enumerable.Repeat((byte)0xff, 256).ToArray<byte>();
            // Same length-prefix scheme as the trip note on page 3, but placed at the very start
            // of the block.
            cfg.Insert(0, 0, Utils.HexToByte(page.PDFReportTitle.Length.ToString("x2")));
            cfg.Insert(0, 1, page.PDFReportTitle);

            Page4 = Enumerable.Repeat((byte)0xff, 512).ToArray<byte>();
            byte[] head = Encoding.ASCII.GetBytes("<Page4>");
            byte[] tail = Encoding.ASCII.GetBytes("</Page4>");

            Page4.Insert(0, 0, head);
            Page4.Insert(0, 7, page.DeviceModel);
            Page4.Insert(0, 9, page.FirmWare);
            Page4.Insert(0, 10, cfg);
            Page4.Insert(0, 266, Utils.MD5(page.DeviceModel, page.FirmWare, cfg));
            Page4.Insert(0, 282, tail);
        }
    }

    public class Itag4Page1
    {
        public byte[] DeviceModel { get; set; }
        public byte[] FirmWare { get; set; }
        public byte[] CFGFileTimeZone { get; set; }
    }

    /// <summary>
    /// Page 2 inputs. The byte-array fields are written as given, while StartMode and AlarmType
    /// stay ints because they choose which branches run.
    /// </summary>
    public class Itag4Page2
    {
        public byte[] LoggingInterval { get; set; }
        public byte[] LoggingCycle { get; set; }
        public Nullable<int> StartMode { get; set; }
        public byte[] StartDelay { get; set; }
        public byte[] StartTime { get; set; }
        public byte[] DisableStopButton { get; set; }
        public byte[] Unit { get; set; }
        public byte[] ProfileID { get; set; }
        public byte[] PDFDST { get; set; }
        public byte[] PDFTimeZone { get; set; }
        public byte[] PDFLanguage { get; set; }
        public byte[] UploadType { get; set; }
        public byte[] ShipmentNumber { get; set; }
        public byte[] CompanyNumber { get; set; }
        public byte[] DeviceModel { get; set; }
        public byte[] FirmWare { get; set; }
        /// <summary>
        /// Separately or Lump selects the alarm layout; any other value writes only the mode byte
        /// and the zeroed type slots.
        /// </summary>
        public int AlarmType { get; set; }
        public List<CTempAlarm> TempAlarms { get; set; }
    }

    public class Itag4Page3
    {
        public byte[] TripNote { get; set; }
        public byte[] DeviceModel { get; set; }
        public byte[] FirmWare { get; set; }
    }

    public class Itag4Page4
    {
        public byte[] PDFReportTitle { get; set; }
        public byte[] DeviceModel { get; set; }
        public byte[] FirmWare { get; set; }
    }

    /// <summary>
    /// One alarm zone's values. AlarmZone is matched by name, and page 2 reads its type, limit and
    /// delay.
    /// </summary>
    public class CTempAlarm
    {
        public string AlarmZone { get; set; }
        public byte[] AlarmLimit { get; set; }
        public byte[] AlarmType { get; set; }
        public byte[] AlarmDelay { get; set; }
        public Nullable<bool> WarningEnable { get; set; }
        public byte[] WarningDelay { get; set; }
    }
}
