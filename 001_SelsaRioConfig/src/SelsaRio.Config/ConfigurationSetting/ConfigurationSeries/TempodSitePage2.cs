/*
 * Input for TempodSiteSeries.Page2, which copies each byte array to a fixed spot in its 256-byte
 * block. A null EnableRepeatStart, DisableStopButton, TempCondHi, TempCondLo, PDF show flag,
 * ShowAfterAckRpt, UploadTarget or UploadType leaves that spot at 0xFF.
 */
using System.Collections.Generic;

namespace SelsaRio.Config.ConfigurationSetting.ConfigurationSeries
{
    public class TempodSitePage2 
    {
        public byte[] LoggingInterval { get; set; }
        public byte[] LoggingCycle { get; set; }
        /// <summary>
        /// Manual, Auto or Temp choose which start fields Page2 reads.
        /// </summary>
        public int? StartMode { get; set; }
        public byte[] StartDelay { get; set; }
        public byte[] StartTime { get; set; }
        public byte[] LoggingMode { get; set; }
        /// <summary>
        /// Read only in Temp start mode; 1, 2 and 3 are mapped to a code.
        /// </summary>
        public int? TempCondOperator { get; set; }
        public byte[] TempCondHi { get; set; }
        public byte[] TempCondLo { get; set; }
        public byte[] EnableRepeatStart { get; set; }
        public byte[] DisableStopButton { get; set; }
        public byte[] AckMode { get; set; }
        public byte[] Unit { get; set; }
        public byte[] ProfileID { get; set; }
        public byte[] PDFDST { get; set; }
        public byte[] PDFTimeZone { get; set; }
        public byte[] PDFLanguage { get; set; }
        public byte[] PDFShowDaily { get; set; }
        public byte[] PDFShowEvents { get; set; }
        public byte[] UploadTarget { get; set; }
        public byte[] ShowAfterAckRpt { get; set; }
        public byte[] UploadType { get; set; }
        public byte[] ShipmentNumber { get; set; }
        public byte[] CompanyNumber { get; set; }
        public byte[] DeviceModel { get; set; }
        public byte[] FirmWare { get; set; }
        public byte[] PDFDateFormat { get; set; }
        public byte[] PDFShowDataList { get; set; }

        /// <summary>
        /// Separately or Lump selects how TempAlarms is laid out, and TempAlarms must then be
        /// non-null.
        /// </summary>
        public int AlarmType { get; set; }

        public List<CTempAlarm> TempAlarms { get; set; }
    }
}
