/*
 * Data holder for one sensor's summary statistics, its alarms and a raw byte block. The XPO DbType
 * attributes ask for a double(5,1) column for Max, Min, Avg and MKT when the class is mapped to a
 * database.
 */
using DevExpress.Xpo;
using System;
using System.Collections.Generic;

namespace SelsaRio.DataParser
{
    public class DataSensor
    {
        public string Sensor { get; set; }
        public int SensorNo { get; set; }
        public int SensorUnit { get; set; }

        [DbType("double(5,1)")]
        public double? Max { get; set; }
        public DateTime? MaxTime { get; set; }
        [DbType("double(5,1)")]
        public double? Min { get; set; }
        public DateTime? MinTime { get; set; }
        [DbType("double(5,1)")]
        public double? Avg { get; set; }
        [DbType("double(5,1)")]
        public double? MKT { get; set; }

        public Int32 AlarmMode { get; set; }

        public List<DataSensorAlarm> DataSensorAlarms { get; set; }

        public byte[] DataBloc { get; set; }

    }
}
