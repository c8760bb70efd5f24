/*
 * Bluetooth LE state codes; unlike AccessKeyOperation, Enable here is zero and so the default.
 */
namespace SelsaRio.Config.Common
{
    public enum BLEStatus
    {
        [Localization("Enable")]
        Enable = 0x00,

        [Localization("Disable")]
        Disable = 0x01,

        [Localization("FlightMode")]
        FlightMode = 0x02
    }
}
