/*
 * Stop cause codes 0x01 to 0x06, each with a Localization key; zero names no member, so
 * default(StopType) is unnamed.
 */
namespace SelsaRio.Config.Common
{
    public enum StopType
    {
        [Localization("StopTypeButton")]
        ButtonStop = 0x01,
        [Localization("StopTypeUsbComm")]
        UsbCommStop = 0x02,
        [Localization("StopTypeMemoryFull")]
        MemoryFullStop = 0x03,
        [Localization("StopTypeNC")]
        NCStop = 0x04,
        [Localization("StopTypeBle")]
        BleStop = 0x05,
        [Localization("StopTypeUsbConn")]
        UsbConnStop = 0x06
    }
}
