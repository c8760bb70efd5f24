/*
 * Start mode codes from 0x01 to 0x03 with Localization keys; zero names no member.
 */
namespace SelsaRio.Config.Common
{
    public enum StartMode
    {
        [Localization("StartModeManual")]
        Manual = 0x01,

        [Localization("StartModeAuto")]
        Auto = 0x02,

        [Localization("StartModeTemp")]
        Temp = 0x03
    }
}
