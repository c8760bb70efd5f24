/*
 * Holds one sensor's alarm settings as carried in ConfigurationInfo.Sensors: zone, limit, type,
 * delay and warning values, mostly nullable. Unit is the one plain int, so it defaults to 0 when
 * unset.
 */
using System;

namespace SelsaRio.Config.ConfigurationSetting
{
    public class SensorInfo
    {
        public Nullable<int> SensorNo { get; set; }
        public string Sensor { get; set; }
        public Nullable<int> AlarmModeList { get; set; }
        public int Unit { get; set; }
        public Nullable<int> AlarmMode { get; set; }
        public string AlarmZone { get; set; }
        public Nullable<double> AlarmLimit { get; set; }
        public string AlarmType { get; set; }
        public Nullable<int> AlarmDelay { get; set; }
        public Nullable<bool> WarningEnable { get; set; }
        public Nullable<int> WarningDelay { get; set; }
        public Nullable<int> Sort { get; set; }
    }
}
