/*
 * Alarm type codes, Single or Cumulative, each with a Localization key.
 */
using System;

namespace SelsaRio.Config.Common
{
    public enum AlarmType
    {
        [Localization("AlarmTypeSingle")]
        Single = 0x00,

        [Localization("AlarmTypeCumulative")]
        Cumulative = 0x01,
    }
}
