/*
 * Logging mode codes with no zero member, so default(LoggingMode) names none; values jump from
 * 0x02 to 0x23.
 */
namespace SelsaRio.Config.Common
{
    public enum LoggingMode
    {
        [Localization("LoggingModeNormal")]
        Normal = 0x01,

        [Localization("LoggingModeLoop")]
        Loop = 0x02,

        [Localization("LoggingModeSegment")]
        Segment = 0x23,
    }
}
