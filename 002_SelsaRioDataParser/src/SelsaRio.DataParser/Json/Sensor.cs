/*
 * One sensor's summary: unit, min/max/avg with their times, MKT, alarm mode and alarm zones.
 * SensorNo passes through ParseStr, while the read-only SensorName is derived from the same raw
 * field.
 */
using System;
using System.Collections.Generic;
using SelsaRio.DataParser.Common;

namespace SelsaRio.DataParser.Json
{
    class Sensor
    {
        private String sensorNo;

        public String SensorName
        {
            get
            {
                // Returns the second underscore-separated part of the raw value; for example,
                // "S1_Temp" gives "Temp" and "A_B_C" gives "B". A value with no underscore, or one
                // that starts with an underscore, returns null. Null or empty is returned
                // unchanged.
                if (!string.IsNullOrEmpty(sensorNo))
                {
                    if (sensorNo.IndexOf("_") > 0)
                    {
                        return sensorNo.Split('_')[1];
                    }
                    else
                    {
                        return null;
                    }
                }
                else
                {
                    return sensorNo;
                }
            }
        }

        public String SensorNo
        {
            get
            {
                return sensorNo.ParseStr();
            }
            set { sensorNo = value; }
        }

        public String Unit { get; set; }

        public double? Max { get; set; }

        public string MaxTime { get; set; }

        public double? Min { get; set; }

        public string MinTime { get; set; }

        public double? Avg { get; set; }

        public double? MKT { get; set; }

        public int? AlarmMode { get; set; }

        public List<AlarmZones> AlarmZones { get; set; }
    }
}
