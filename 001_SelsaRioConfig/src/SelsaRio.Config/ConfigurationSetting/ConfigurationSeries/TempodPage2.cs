/*
 * Carries the second page's values already encoded as byte arrays, beside a nullable start mode
 * and temperature operator, an integer alarm mode and a list of alarm entries. Compared with
 * TempodSitePage2, it lacks logging mode, ack mode, profile ID, upload target and several report
 * flags.
 */
using System.Collections.Generic;

namespace SelsaRio.Config.ConfigurationSetting.ConfigurationSeries
{
    public class TempodPage2 
    {
        public byte[] LoggingInterval { get; set; }
        public byte[] LoggingCycle { get; set; }
        public int? StartMode { get; set; }
        public byte[] StartDelay { get; set; }
        public byte[] StartTime { get; set; }
        public int? TempCondOperator { get; set; }
        public byte[] TempCondHi { get; set; }
        public byte[] TempCondLo { get; set; }
        public byte[] EnableRepeatStart { get; set; }
        public byte[] DisableStopButton { get; set; }
        public byte[] Unit { get; set; }
        public byte[] PDFDST { get; set; }
        public byte[] PDFTimeZone { get; set; }
        public byte[] PDFLanguage { get; set; }
        public byte[] UploadType { get; set; }
        public byte[] ShipmentNumber { get; set; }
        public byte[] CompanyNumber { get; set; }
        public byte[] DeviceModel { get; set; }
        public byte[] FirmWare { get; set; }
        public byte[] PDFDateFormat { get; set; }
        public byte[] PDFShowDataList { get; set; }

        public int AlarmType { get; set; }

        public List<CTempAlarm> TempAlarms { get; set; }
    }
}
