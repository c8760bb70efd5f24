/*
 * Serializes the TempodSite page objects into fixed 512-byte configuration pages. Each method
 * first fills a 256-byte block, pre-set to 0xFF, with the page's values at fixed positions given
 * to Insert as number pairs. It then wraps the block: an ASCII tag such as <Page2> at 0, device
 * model at 7, firmware at 9, the block at 10, a Utils.MD5 digest of model, firmware and block at
 * 266, and the closing tag at 282. Positions that receive nothing keep 0xFF. The methods share no
 * state and can be called in any order.
 */
using System;
using System.Linq;
using System.Text;
using SelsaRio.Config.Common;

namespace SelsaRio.Config.ConfigurationSetting.ConfigurationSeries
{
    public class TempodSiteSeries
    {
        /// <summary>
        /// The offsets fit the lengths: the seven-byte tag ends before 7, then two bytes for model
        /// and one for firmware. The 256-byte block runs from 10 to 265, sixteen bytes are left for
        /// the digest, and the eight-byte closing tag starts at 282.
        /// </summary>
        public void Page1(TempodSitePage1 page, out byte[] Page1)
        {
            byte[] data = Enumerable.Repeat((byte)0xFF, 256).ToArray();
            data.Insert(0, 0, page.CFGFileTimeZone);
            Page1 = Enumerable.Repeat((byte)0xFF, 512).ToArray();
            byte[] XmlHeader = Encoding.ASCII.GetBytes("<Page1>");
            byte[] XmlTrailer = Encoding.ASCII.GetBytes("</Page1>");
            Page1.Insert(0, 0, XmlHeader);
            // The password has to be in data before data is placed and hashed below, or the digest
            // would not cover it.
            data.Insert(0, 2, page.ConfingPwd);
            Page1.Insert(0, 7, page.DeviceModel);
            Page1.Insert(0, 9, page.FirmWare);
            Page1.Insert(0, 10, data);
            Page1.Insert(0, 266, Utils.MD5(page.DeviceModel, page.FirmWare, data));
            Page1.Insert(0, 282, XmlTrailer);
        }

        public void Page2(TempodSitePage2 page, out byte[] Page2)
        {
            byte[] Page2Info = Enumerable.Repeat((byte)0xFF, 256).ToArray();

            Page2Info.Insert(0, 0, page.LoggingInterval);

            Page2Info.Insert(0, 2, page.LoggingCycle);

            // Stays all zero when no case assigns it, so an unknown temperature operator writes 0
            // into byte 4.
            byte[] parameter = new byte[2];

            // Byte 4 holds the start code: F8 for manual with the delay at (0, 5), 8F for auto
            // with the time at (0, 7), or a temperature code. A null or other mode leaves it at
            // 0xFF.
            switch (page.StartMode)
            {
                case (int)StartMode.Manual:
                    parameter = Utils.HexToByte("F8");
                    Page2Info.Insert(0, 4, parameter);
                    Page2Info.Insert(0, 5, page.StartDelay);
                    break;
                case (int)StartMode.Auto:
                    parameter = Utils.HexToByte("8F");
                    Page2Info.Insert(0, 4, parameter);
                    Page2Info.Insert(0, 7, page.StartTime);
                    break;
                case (int)StartMode.Temp:
                    // The operators map 1 to 81, 2 to 83 and 3 to 82.
                    switch (page.TempCondOperator)
                    {
                        case 1:
                            parameter = Utils.HexToByte("81");
                            break;
                        case 2:
                            parameter = Utils.HexToByte("83");
                            break;
                        case 3:
                            parameter = Utils.HexToByte("82");
                            break;
                    }
                    // Written by direct index into position 4 of the block, the same spot the
                    // other modes reach with (0, 4).
                    Page2Info[4] = parameter[0];
                    if (page.TempCondHi != null)
                    {
                        Page2Info.Insert(1, 0, page.TempCondHi);
                    }

                    if (page.TempCondLo != null)
                    {
                        Page2Info.Insert(1, 2, page.TempCondLo);
                    }

                    break;
            }
            Page2Info.Insert(0, 13, page.LoggingMode);


            // A null optional flag leaves its byte at 0xFF.
            if (page.EnableRepeatStart != null)
                Page2Info.Insert(0, 14, page.EnableRepeatStart);

            if (page.DisableStopButton != null)
                Page2Info.Insert(0, 15, page.DisableStopButton);

            Page2Info.Insert(1, 14, page.AckMode);

            // Eight zero bytes are laid at (2, 1) before the alarm mode and types, so type slots
            // that no alarm fills read 0 rather than 0xFF.
            Page2Info.Insert(2, 1, new byte[8] { 0, 0, 0, 0, 0, 0, 0, 0 });

            //Insert AlarmMode
            Page2Info.Insert(2, 0, Utils.HexToByte(page.AlarmType.ToString("x2")));

            // Separate mode knows only the high and low alarms: types at (2, 3) and (2, 4), limits
            // at (3, 4) and (3, 6), delays at (4, 6) and (4, 9). TempAlarms must be non-null here,
            // since foreach throws on null.
            if (page.AlarmType == (int)Constants.AlarmModeEnum.Separately)
            {
                foreach (CTempAlarm alarm in page.TempAlarms)
                {
                    if (alarm.AlarmZone == "H1" || alarm.AlarmZone == "H1(HI)" || alarm.AlarmZone == "HI")
                    {
                        Page2Info.Insert(2, 3, alarm.AlarmType);
                        Page2Info.Insert(3, 4, alarm.AlarmLimit);
                        Page2Info.Insert(4, 6, alarm.AlarmDelay);


                    }
                    if (alarm.AlarmZone == "L1" || alarm.AlarmZone == "L1(LO)" || alarm.AlarmZone == "LO")
                    {
                        Page2Info.Insert(2, 4, alarm.AlarmType);
                        Page2Info.Insert(3, 6, alarm.AlarmLimit);
                        Page2Info.Insert(4, 9, alarm.AlarmDelay);
                    }
                }
            }
            else if (page.AlarmType == (int)Constants.AlarmModeEnum.Lump)
            {
                // Counts alarms whose zone index is above 4, in list order, and picks their delay
                // slot, so the list order decides where those delays land.
                int index = 0;
                foreach (CTempAlarm alarm in page.TempAlarms)
                {
                    // The zone index places each alarm: type at (2, index + 1) and limit at (3,
                    // index * 2). Zone 2, for example, puts its type at (2, 3) and its limit at
                    // (3, 4).
                    int iAlarmZone = Utils.GetIndexByNewAlarmZone(alarm.AlarmZone);

                    // H4 and L4 get only a type byte; no limit, delay or warning is written for
                    // them.
                    if (alarm.AlarmZone == "H4" || alarm.AlarmZone == "L4")
                    {
                        Page2Info.Insert(2, iAlarmZone + 1, alarm.AlarmType);
                    }
                    else
                    {

                        Page2Info.Insert(2, iAlarmZone + 1, alarm.AlarmType);

                        Page2Info.Insert(3, iAlarmZone * 2, alarm.AlarmLimit);

                        // With three-byte delays, zones 0 to 4 fill (4, 0) through (4, 14), and
                        // zone 4 starts at 12.
                        if (iAlarmZone <= 4)
                        {
                            Page2Info.Insert(4, iAlarmZone * 3, alarm.AlarmDelay);
                        }
                        else
                        {
                            // Zone 5 splits its delay: the first byte goes to (4, 15) and the rest
                            // to (5, index * 2). A three-byte delay with index 0 puts its last two
                            // bytes at (5, 0) and (5, 1).
                            if (iAlarmZone == 5)
                            {
                                byte[] AlarmDelayData = alarm.AlarmDelay;

                                Page2Info.Insert(4, 15, AlarmDelayData[0]);

                                if (AlarmDelayData.Length > 1)
                                {
                                    byte[] newDelayData = new byte[AlarmDelayData.Length - 1];

                                    // Copies every byte but the first, shifted down by one.
                                    for (int i = 0; i < AlarmDelayData.Length; i++)
                                    {
                                        if (i == 0)
                                        {
                                            continue;
                                        }
                                        newDelayData[i - 1] = AlarmDelayData[i];
                                    }

                                    Page2Info.Insert(5, index * 2, newDelayData);
                                }
                                index++;
                            }
                            else
                            {
                                // Zones above 5 write their whole delay at (5, index * 2); the
                                // second such alarm in list order lands at (5, 2).
                                Page2Info.Insert(5, index * 2, alarm.AlarmDelay);
                                index++;
                            }
                        }

                        // Zones 3 and 4 also carry a warning: an enable byte of 01 or 00 at (1,
                        // 12) or (1, 13), and the warning delay at (2, 10) or (2, 13) only when
                        // enabled. A null WarningEnable writes neither.
                        if (iAlarmZone == 3)
                        {
                            if (alarm.WarningEnable != null)
                            {
                                Page2Info.Insert(1, 12, Utils.HexToByte((alarm.WarningEnable.Value ? 1 : 0).ToString("x2")));
                                if (alarm.WarningEnable.Value)
                                {
                                    Page2Info.Insert(2, 10, alarm.WarningDelay);
                                }
                            }
                        }
                        if (iAlarmZone == 4)
                        {
                            if (alarm.WarningEnable != null)
                            {
                                Page2Info.Insert(1, 13, Utils.HexToByte((alarm.WarningEnable.Value ? 1 : 0).ToString("x2")));
                                if (alarm.WarningEnable.Value)
                                {
                                    Page2Info.Insert(2, 13, alarm.WarningDelay);
                                }
                            }
                        }
                    }
                }
            }

            // A fixed timestamp parsed from a constant string, not taken from page, goes to (8,
            // 0).
            Page2Info.Insert(8, 0, Utils.HexToByte(Utils.DateTimeToHex(DateTime.Parse("2014-12-31 00:00:00"))));

            Page2Info.Insert(8, 6, page.Unit);
            Page2Info.Insert(8, 10, page.ProfileID);

            Page2Info.Insert(10, 0, page.PDFDST);
            Page2Info.Insert(10, 1, page.PDFTimeZone);
            Page2Info.Insert(10, 3, page.PDFLanguage);
            Page2Info.Insert(10, 4, page.PDFDateFormat);
            if (page.PDFShowDataList != null) Page2Info.Insert(10, 5, page.PDFShowDataList);
            if (page.PDFShowDaily != null) Page2Info.Insert(10, 6, page.PDFShowDaily);
            if (page.PDFShowEvents != null) Page2Info.Insert(10, 7, page.PDFShowEvents);
            if (page.ShowAfterAckRpt != null) Page2Info.Insert(10, 8, page.ShowAfterAckRpt);
            if (page.UploadTarget != null) Page2Info.Insert(10, 14, page.UploadTarget);
            if (page.UploadType != null)
            {
                Page2Info.Insert(10, 15, page.UploadType);
            }

            // Shipment and company numbers start at (14, 0) and (15, 0).
            Page2Info.Insert(14, 0, page.ShipmentNumber);
            Page2Info.Insert(15, 0, page.CompanyNumber);

            // The block is wrapped as in Page1.
            Page2 = Enumerable.Repeat((byte)0xFF, 512).ToArray();

            byte[] XmlHeader = Encoding.ASCII.GetBytes("<Page2>");
            byte[] XmlTrailer = Encoding.ASCII.GetBytes("</Page2>");

            Page2.Insert(0, 0, XmlHeader);

            Page2.Insert(0, 7, page.DeviceModel);
            Page2.Insert(0, 9, page.FirmWare);
            Page2.Insert(0, 10, Page2Info);

            // The digest is taken after every field is in Page2Info, so it covers the finished
            // block.
            Page2.Insert(0, 266, Utils.MD5(page.DeviceModel, page.FirmWare, Page2Info));

            Page2.Insert(0, 282, XmlTrailer);
        }


        /// <summary>
        /// Ten zero bytes open the block. The note's length goes at (1, 0) as two hex digits, for
        /// example 12 bytes give 0C, and the note follows at (1, 1). Lengths above 255 give more
        /// than two hex digits.
        /// </summary>
        public void Page3(TempodSitePage3 page, out byte[] Page3)
        {

            byte[] Page3Info = Enumerable.Repeat((byte)0xFF, 256).ToArray();

            Page3Info.Insert(0, 0, new byte[10]);

            Page3Info.Insert(1, 0, Utils.HexToByte(page.TripNote.Length.ToString("x2")));

            Page3Info.Insert(1, 1, page.TripNote);

            Page3 = Enumerable.Repeat((byte)0xFF, 512).ToArray();

            byte[] XmlHeader = Encoding.ASCII.GetBytes("<Page3>");
            byte[] XmlTrailer = Encoding.ASCII.GetBytes("</Page3>");

            Page3.Insert(0, 0, XmlHeader);

            Page3.Insert(0, 7, page.DeviceModel);
            Page3.Insert(0, 9, page.FirmWare);
            Page3.Insert(0, 10, Page3Info);

            Page3.Insert(0, 266, Utils.MD5(page.DeviceModel, page.FirmWare, Page3Info));

            Page3.Insert(0, 282, XmlTrailer);

        }

        /// <summary>
        /// Uses the same length-prefixed layout as the trip note, but at (0, 0) and (0, 1) and with
        /// no zeroed prefix.
        /// </summary>
        public void Page4(TempodSitePage4 page, out byte[] Page4)
        {
            byte[] Page4Info = Enumerable.Repeat((byte)0xFF, 256).ToArray();

            Page4Info.Insert(0, 0, Utils.HexToByte(page.PDFReportTitle.Length.ToString("x2")));

            Page4Info.Insert(0, 1, page.PDFReportTitle);

            Page4 = Enumerable.Repeat((byte)0xFF, 512).ToArray();

            byte[] XmlHeader = Encoding.ASCII.GetBytes("<Page4>");
            byte[] XmlTrailer = Encoding.ASCII.GetBytes("</Page4>");

            Page4.Insert(0, 0, XmlHeader);

            Page4.Insert(0, 7, page.DeviceModel);
            Page4.Insert(0, 9, page.FirmWare);
            Page4.Insert(0, 10, Page4Info);

            Page4.Insert(0, 266, Utils.MD5(page.DeviceModel, page.FirmWare, Page4Info));

            Page4.Insert(0, 282, XmlTrailer);
        }

        /// <summary>
        /// Only the upload target goes into the block, at (0, 0); the rest of the block stays 0xFF.
        /// </summary>
        public void Page5(TempodSitePage5 page, out byte[] Page5)
        {
            byte[] Page5Info = Enumerable.Repeat((byte)0xFF, 256).ToArray();

            Page5Info.Insert(0, 0, page.UploadTarget);

            Page5 = Enumerable.Repeat((byte)0xFF, 512).ToArray();

            byte[] XmlHeader = Encoding.ASCII.GetBytes("<Page5>");
            byte[] XmlTrailer = Encoding.ASCII.GetBytes("</Page5>");

            Page5.Insert(0, 0, XmlHeader);

            Page5.Insert(0, 7, page.DeviceModel);
            Page5.Insert(0, 9, page.FirmWare);
            Page5.Insert(0, 10, Page5Info);

            Page5.Insert(0, 266, Utils.MD5(page.DeviceModel, page.FirmWare, Page5Info));

            Page5.Insert(0, 282, XmlTrailer);
        }
    }
}
