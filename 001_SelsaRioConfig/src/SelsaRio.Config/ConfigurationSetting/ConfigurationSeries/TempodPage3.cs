/*
 * Holds the encoded trip note together with device model and firmware bytes.
 */
namespace SelsaRio.Config.ConfigurationSetting.ConfigurationSeries
{
    public class TempodPage3 
    {
        public byte[] TripNote { get; set; }
        public byte[] DeviceModel { get; set; }
        public byte[] FirmWare { get; set; }


    }
}
