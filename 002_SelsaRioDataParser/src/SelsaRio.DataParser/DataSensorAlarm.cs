/*
 * Adds recorded outcomes to the configuration's sensor alarm type. These are violation count,
 * total duration, first trigger time and status, plus a list of individual violation spans, each
 * of which can render its length in seconds as short text.
 */
using System;
using System.Collections.Generic;
using SelsaRio.Config;

namespace SelsaRio.DataParser
{
    public class DataSensorAlarm : SelsaRio.Config.ConfigurationMaster.SensorAlarm
    {
        public Int32? ViolationEvents { get; set; }
        public Int64? ViolationDuration { get; set; }
        public DateTime? FirstTriggered { get; set; }
        public Int32? AlarmStatus { get; set; }

        public List<DataSensorAlarmViolation> DataSensorAlarmViolations { get; set; }
    }

    public class DataSensorAlarmViolation
    {
        public int Points { get; set; }
        public DateTime StartTime { get; set; }
        public DateTime StopTime { get; set; }
        public int Duration { get; set; }
        public bool IsTriggerAlarm { get; set; }

        /// <summary>
        /// Builds the text from whole days, hours, minutes and seconds and leaves out each zero
        /// part. For example, 3725 gives "1h 2m 5s", 3600 gives "1h " with a trailing space, and 0
        /// gives an empty string.
        /// </summary>
        public String Display_Duration
        {
            get
            {
                var ts = TimeSpan.FromSeconds(Duration);
                return (ts.Days > 0 ? $"{ts.Days.ToString()}d " : string.Empty) + (ts.Hours > 0 ? $"{ts.Hours.ToString()}h " : string.Empty) + (ts.Minutes > 0 ? $"{ts.Minutes.ToString()}m " : string.Empty) + (ts.Seconds > 0 ? $"{ts.Seconds.ToString()}s" : string.Empty);
            }
        }
    }
}
