/*
 * Input for TempodSiteSeries.Page1: model and firmware for the wrapper, and time zone and password
 * for the block.
 */
namespace SelsaRio.Config.ConfigurationSetting.ConfigurationSeries
{
    public class TempodSitePage1 
    {
        public byte[] DeviceModel { get; set; }
        public byte[] FirmWare { get; set; }
        public byte[] CFGFileTimeZone { get; set; }
        public byte[] ConfingPwd { get; set; }
    }
}
