/*
 * Plain data holder for one device record: identity, configuration, timing, alarm results, plus
 * its sensor and event lists. The only member with logic, ShipmentInfo, turns the raw multi-line
 * "key:value" text in ShipmentInfoRaw into a dictionary. It rebuilds that dictionary on every
 * read.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace SelsaRio.DataParser
{
    public class DataMaster
    {
        public string DeviceCode { get; set; }
        public string Device { get; set; }
        public string DeviceName { get; set; }
        public string Firmware { get; set; }
        public String SN { get; set; }
        public int RunState { get; set; }
        public int? TaskNo { get; set; }
        public string ShipNo { get; set; }
        public string ORGID { get; set; }
        public String Battery { get; set; }
        public string TripNo { get; set; }
        public string TripNote { get; set; }
        public string ProfileID { get; set; }
        public int LogInterval { get; set; }
        public long? LogCycle { get; set; }
        public int? LogMode { get; set; }
        public int? StartMode { get; set; }
        public int? StartDelay { get; set; }
        public DateTime? AutoStartTime { get; set; }
        public String TempCond { get; set; }

        public string PDFReportTitle { get; set; }

        public bool? DisableStopBtn { get; set; }
        public bool? EnableRepeatStart { get; set; }
        public bool? EnableAccessKey { get; set; }

        public int? ProtectionLevel { get; set; }

        public int? BleStatus { get; set; }
        public DateTime? FirstConfigTime { get; set; }
        public DateTime? ConfigTime { get; set; }
        public DateTime? PDFCreateTime { get; set; }
        public DateTime StartTime { get; set; }
        public DateTime StopTime { get; set; }
        public int? StopType { get; set; }
        public int? DataPoints { get; set; }
        public int? TripLength { get; set; }

        public Int32? OverallAlarmStatus { get; set; }

        public bool? RepeatStart { get; set; }
        public Int32? ErrorCode { get; set; }
        public String R { get; set; }
        public String S { get; set; }
        public String PubKey { get; set; }
        public String PubKeyID { get; set; }
        public String ShipmentInfoRaw { get; set; }
        /// <summary>
        /// Null when ShipmentInfoRaw is null or empty. Each read returns a new dictionary, so edits
        /// to it are not kept, and keys and values are not trimmed.
        /// </summary>
        public Dictionary<String, String> ShipmentInfo
        {
            get
            {
                if (!string.IsNullOrEmpty(ShipmentInfoRaw))
                {
                    Dictionary<String, String> oRet = new Dictionary<string, string>();
                    // Splitting on the characters '\r' and '\n' separately turns each "\r\n" into
                    // an empty entry, which the filter drops, e.g. "A:1\r\nB:2" gives "A:1", "",
                    // "B:2" and then "A:1", "B:2".
                    string[] KeyPair = ShipmentInfoRaw.Split("\r\n".ToCharArray()).Where(s => !string.IsNullOrEmpty(s)).ToArray();
                    foreach (var Kv in KeyPair)
                    {
                        // Splitting at the first colon only lets values contain colons: "Note:a:b"
                        // gives key "Note" and value "a:b".
                        string[] kv = Kv.Split(new[] { ':' }, 2);
                        // A line with no colon becomes a key with an empty value. A key that
                        // repeats makes Dictionary.Add throw ArgumentException, so the whole
                        // getter fails.
                        oRet.Add(kv[0], kv.Length > 1 ? kv[1] : string.Empty);
                    }
                    return oRet;
                }
                else
                    return null;
            }
        }
        public bool? TimeSync { get; set; }

        public List<DataSensor> DataSensors { get; set; }
        public List<DataEvent> DataEvents { get; set; }

    }
}
