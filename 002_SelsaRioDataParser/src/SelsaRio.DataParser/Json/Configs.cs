/*
 * Holds a logger's configuration as deserialized, storing raw strings and converting them on read.
 * Durations come back as numbers in text form, each in its own unit: LogInterval in minutes
 * through LogIntervalConvertToMinutes, LogCycle in hours, and StartDelay in minutes through
 * ConvertToMinutes. Mode and status fields pass through ParseStr. A null or empty duration is
 * returned unchanged.
 */
using System;
using SelsaRio.DataParser.Common;

namespace SelsaRio.DataParser.Json
{
    class Configs
    {
        private string logInterval;
        public string LogInterval
        {
            get
            {
                if (!string.IsNullOrEmpty(logInterval))
                {
                    // LogInterval uses its own converter, LogIntervalConvertToMinutes, rather than
                    // the ConvertToMinutes that StartDelay uses.
                    return logInterval.LogIntervalConvertToMinutes().ToString();
                }
                else
                {
                    return logInterval;
                }
            }
            set { logInterval = value; }
        }

        private string logCycle;
        public String LogCycle
        {
            get
            {
                if (!string.IsNullOrEmpty(logCycle))
                {
                    // Seconds from ConvertToSeconds are divided by 3600 to report hours; for
                    // example, a cycle of 7200 seconds reads back as 2.
                    return (logCycle.ConvertToSeconds() / 3600).ToString();
                }
                else
                {
                    return logCycle;
                }
            }
            set { logCycle = value; }
        }

        private string logMode;
        public string LogMode
        {
            get
            {
                return logMode.ParseStr();
            }
            set { logMode = value; }
        }

        private string startMode;
        public string StartMode
        {
            get
            {
                return startMode.ParseStr();
            }
            set { startMode = value; }
        }

        private string startDelay;
        public string StartDelay
        {
            get
            {
                if (!string.IsNullOrEmpty(startDelay))
                {
                    return startDelay.ConvertToMinutes().ToString();
                }
                else
                {
                    return startDelay;
                }
            }
            set { startDelay = value; }
        }

        public String AutoStartTime { get; set; }

        public String TempCond { get; set; }

        public bool? DisableStopButton { get; set; }

        public bool? EnableAccessKey { get; set; }

        public bool? EnableRepeatStart { get; set; }

        public int? ProtectionLevel { get; set; }

        private string bleStatus;

        public string BleStatus
        {
            get
            {
                return bleStatus.ParseStr();
            }
            set
            {
                bleStatus = value;
            }
        }
    }
}
