/*
 * Run-state codes numbered 0x00 to 0x06 without gaps, each with a Localization key; Initialized is
 * zero and so the default, and any value above 0x06 names no member.
 */
namespace SelsaRio.Config.Common
{
    public enum RunStatus
    {
        [Localization("RunStatusInitialized")]
        Initialized = 0x00,

        [Localization("RunStatusConfigured")]
        Configured = 0x01,

        [Localization("RunStatusStandby")]
        Standby = 0x02,

        [Localization("RunStatusRecording")]
        Recording = 0x03,

        [Localization("RunStatusStopped")]
        Stopped = 0x04,

        [Localization("RunStatusPowerOff")]
        PowerOff = 0x05,

        [Localization("RunStatusError")]
        Error = 0x06,
    }
}
