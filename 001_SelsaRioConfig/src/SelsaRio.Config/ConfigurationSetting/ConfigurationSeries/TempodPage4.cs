/*
 * Holds the encoded report title together with device model and firmware bytes.
 */
namespace SelsaRio.Config.ConfigurationSetting.ConfigurationSeries
{
    public class TempodPage4 
    {

        public byte[] PDFReportTitle { get; set; }
        public byte[] DeviceModel { get; set; }
        public byte[] FirmWare { get; set; }
    }
}
