/*
 * Alarm state codes with Localization keys; OK is zero, so it is the default.
 */
namespace SelsaRio.Config.Common
{
    public enum AlarmStatus
    {
        [Localization("AlarmStatusOK")]
        OK = 0x00,

        [Localization("AlarmStatusAlarm")]
        Alarm = 0x01,
    }
}
