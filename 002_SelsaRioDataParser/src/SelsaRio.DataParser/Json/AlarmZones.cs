/*
 * Holds one alarm zone of a sensor as deserialized data. The setters store raw strings and the
 * getters translate them on every read, so callers only ever see the translated values. AlarmZone
 * renames zone codes, the delay and violation duration become seconds through ConvertToSeconds,
 * and AlarmStatus passes through ParseStr.
 */
using System;
using SelsaRio.DataParser.Common;
using static SelsaRio.DataParser.Common.Utils;

namespace SelsaRio.DataParser.Json
{
    class AlarmZones
    {
        private string alarmZone;

        public string AlarmZone
        {
            get
            {
                // Maps A1 to H3, A2 to H2, A3 and Hi to H1, A5 and Lo to L1, and A6 to L2. Any
                // other value, A4 and null included, is returned as stored.
                switch (alarmZone)
                {
                    case "A1": return "H3";
                    case "A2": return "H2";
                    case "A3": return "H1";
                    case "Hi": return "H1";
                    case "A5": return "L1";
                    case "Lo": return "L1";
                    case "A6": return "L2";
                    default: return alarmZone;
                }
            }
            set { alarmZone = value; }
        }

        public double? AlarmLimit { get; set; }

        private string alarmDelay;
        public string AlarmDelay
        {
            get
            {
                // Null or empty is returned as is, so ConvertToSeconds is never called on it;
                // ViolationDuration follows the same rule.
                if (!string.IsNullOrEmpty(alarmDelay))
                {
                    return alarmDelay.ConvertToSeconds().ToString();
                }
                else { return alarmDelay; }
            }
            set { alarmDelay = value; }
        }

        public string AlarmType { get; set; }

        public int? ViolationEvents { get; set; }
        private string violationDuration;
        public string ViolationDuration
        {
            get
            {
                if (!string.IsNullOrEmpty(violationDuration))
                {
                    return violationDuration.ConvertToSeconds().ToString();
                }
                else
                {
                    return violationDuration;
                }
            }
            set { violationDuration = value; }
        }

        public String FirstTriggered { get; set; }

        private String alarmStatus;
        public String AlarmStatus
        {
            get
            {
                return alarmStatus.ParseStr();
            }
            set { alarmStatus = value; }
        }

    }
}
