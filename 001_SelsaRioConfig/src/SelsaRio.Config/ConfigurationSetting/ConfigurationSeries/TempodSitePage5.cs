/*
 * Input for TempodSiteSeries.Page5: upload target bytes at the block start, plus model and
 * firmware.
 */
namespace SelsaRio.Config.ConfigurationSetting.ConfigurationSeries
{
    public class TempodSitePage5 
    {
        public byte[] UploadTarget { get; set; }
        public byte[] DeviceModel { get; set; }
        public byte[] FirmWare { get; set; }
    }
}
