/*
 * Encodes Tempod settings into four 512-byte pages, using the same frame as the Itag4 encoder: a
 * tag, model and firmware bytes, a 256-byte 0xFF block, a Utils.MD5 of model, firmware and block,
 * and a closing tag. Page 1 adds ConfingPwd after the time zone. Page 2 adds a
 * temperature-triggered start, EnableRepeatStart and two more PDF options, drops ProfileID, and
 * keeps every lump-mode delay at one position. Pages 3 and 4 match Itag4's.
 */
using System;
using System.Linq;
using System.Text;
using SelsaRio.Config.Common;

namespace SelsaRio.Config.ConfigurationSetting.ConfigurationSeries
{
    public class TempodSeries
    {
        public void Page1(TempodPage1 page, out byte[] Page1)
        {
            byte[] cfg = Enumerable.Repeat((byte)0xff, 256).ToArray<byte>();
            // The time zone takes two bytes, since ConfingPwd starts at offset 2.
            cfg.Insert(0, 0, page.CFGFileTimeZone);
            cfg.Insert(0, 2, page.ConfingPwd);


            Page1 = Enumerable.Repeat((byte)0xff, 512).ToArray<byte>();
            byte[] head = Encoding.ASCII.GetBytes("<Page1>");
            byte[] tail = Encoding.ASCII.GetBytes("</Page1>");

            // Frame offsets match Itag4: tag at 0-6, model at 7-8, firmware at 9, block at 10-265,
            // hash at 266-281 and closing tag at 282-289.
            Page1.Insert(0, 0, head);
            Page1.Insert(0, 7, page.DeviceModel);
            Page1.Insert(0, 9, page.FirmWare);
            Page1.Insert(0, 10, cfg);
            Page1.Insert(0, 266, Utils.MD5(page.DeviceModel, page.FirmWare, cfg));
            Page1.Insert(0, 282, tail);
        }

        public void Page2(TempodPage2 page, out byte[] Page2)
        {
            byte[] head = Encoding.ASCII.GetBytes("<Page2>");
            byte[] tail = Encoding.ASCII.GetBytes("</Page2>"); //282~289

            byte[] cfg = Enumerable.Repeat((byte)0xff, 256).ToArray<byte>();
            cfg.Insert(0, 0, page.LoggingInterval);
            cfg.Insert(0, 2, page.LoggingCycle);
            // Starts as two zero bytes, so a temperature start with an operator outside 1 to 3
            // writes 0 to byte 4.
            byte[] mode = new byte[2];
            if (page.StartMode == (int)StartMode.Manual)
            {
                mode = Utils.HexToByte("F8");
                cfg.Insert(0, 4, mode);
                cfg.Insert(0, 5, page.StartDelay);
            }
            else if (page.StartMode == (int)StartMode.Auto)
            {
                mode = Utils.HexToByte("8F");
                cfg.Insert(0, 4, mode);
                cfg.Insert(0, 7, page.StartTime);
            }
            else if (page.StartMode == (int)StartMode.Temp)
            {
                switch (page.TempCondOperator)
                {
                    case 1: mode = Utils.HexToByte("81"); break;
                    case 2: mode = Utils.HexToByte("83"); break;
                    case 3: mode = Utils.HexToByte("82"); break;
                }


                // Writes only the first mode byte, and writes it directly rather than through
                // Insert; Manual and Auto write theirs with Insert at the same position.
                cfg[4] = mode[0];

                // Each bound is written only when present; a missing one leaves 0xFF at (1,0) or
                // (1,2).
                if (page.TempCondHi != null)
                {
                    cfg.Insert(1, 0, page.TempCondHi);
                }

                if (page.TempCondLo != null)
                {
                    cfg.Insert(1, 2, page.TempCondLo);
                }
            }

            // EnableRepeatStart goes at (0,14), just before the stop-button flag at (0,15); both
            // stay 0xFF when null.
            if (page.EnableRepeatStart != null)
            {
                cfg.Insert(0, 14, page.EnableRepeatStart);
            }
            if (page.DisableStopButton != null)
            {
                cfg.Insert(0, 15, page.DisableStopButton);
            }

            // As in Itag4, the five type slots are zeroed, then the alarm mode is written as one
            // hex-converted byte.
            cfg.Insert(2, 1, new byte[5]);
            cfg.Insert(2, 0, Utils.HexToByte(page.AlarmType.ToString("x2")));
            if (page.AlarmType == (int)Constants.AlarmModeEnum.Separately)
            {
                // Separately mode stores only the H1 and L1 zone spellings listed; any other zone
                // is skipped.
                foreach (var ta in page.TempAlarms)
                {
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
                    // Unlike Itag4, there is no split at index 5: every delay goes at (4,
                    // index*3), so index 4 lands at 12 and index 5 at 15.
                    var index = Utils.GetIndexByAlarmZone(ta.AlarmZone);
                    cfg.Insert(2, index + 1, ta.AlarmType);
                    cfg.Insert(3, index * 2, ta.AlarmLimit);
                    cfg.Insert(4, index * 3, ta.AlarmDelay);
                }
            }

            // Uses a fixed date, as in Itag4, so the output stays reproducible.
            cfg.Insert(8, 0, Utils.HexToByte(Utils.DateTimeToHex(DateTime.Parse("2014-12-31 00:00:00"))));
            cfg.Insert(8, 6, page.Unit);
            cfg.Insert(10, 0, page.PDFDST);
            cfg.Insert(10, 1, page.PDFTimeZone);
            cfg.Insert(10, 3, page.PDFLanguage);
            // PDFDateFormat and PDFShowDataList follow the language at (10,4) and (10,5); Itag4
            // writes neither.
            cfg.Insert(10, 4, page.PDFDateFormat);
            cfg.Insert(10, 5, page.PDFShowDataList);
            if (page.UploadType != null)
            {
                cfg.Insert(10, 6, page.UploadType);
            }
            cfg.Insert(14, 0, page.ShipmentNumber);
            cfg.Insert(15, 0, page.CompanyNumber);

            Page2 = Enumerable.Repeat((byte)0xff, 512).ToArray<byte>();

            Page2.Insert(0, 0, head);
            Page2.Insert(0, 7, page.DeviceModel);
            Page2.Insert(0, 9, page.FirmWare);
            Page2.Insert(0, 10, cfg);
            Page2.Insert(0, 266, Utils.MD5(page.DeviceModel, page.FirmWare, cfg));
            Page2.Insert(0, 282, tail);
        }

        public void Page3(TempodPage3 page, out byte[] Page3)
        {
            byte[] cfg = Enumerable.Repeat((byte)0xff, 256).ToArray<byte>();
            cfg.Insert(0, 0, new byte[10]);
            // TripNote must be non-null. Its byte length becomes one hex-converted prefix byte, so
            // a 20-byte note gives 0x14.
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

        public void Page4(TempodPage4 page, out byte[] Page4)
        {
            byte[] cfg = Enumerable.Repeat((byte)0xff, 256).ToArray<byte>();
            // Same length prefix as page 3, at the start of the block; PDFReportTitle must be
            // non-null.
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

    /// <summary>
    /// Page 1 inputs, already encoded. ConfingPwd is written into the block as given, so it is
    /// covered by the page hash.
    /// </summary>
    public class TempodPage1
    {
        public byte[] DeviceModel { get; set; }
        public byte[] FirmWare { get; set; }
        public byte[] CFGFileTimeZone { get; set; }
        public byte[] ConfingPwd { get; set; }
    }
}
