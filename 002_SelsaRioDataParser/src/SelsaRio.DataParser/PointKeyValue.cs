/*
 * Two data holders for a time-stamped point. PointKeyValue carries one value and is marked
 * Serializable. DataPointBase carries two nullable values that start as null, plus elapsed time as
 * text and an index.
 */
using DevExpress.Xpo;
using System;

namespace SelsaRio.DataParser
{
    [Serializable()]
    public class PointKeyValue
    {
        public DateTime PointTime { get; set; }
        public double PointValue { get; set; }
        public string ElaspsedTime { get; set; }
    }

    public class DataPointBase
    {
        private DateTime _pointTime;
        public DateTime PointTime { get { return _pointTime; } set { _pointTime = value; } }

        private double? _PointValueS1 = null;
        public double? PointValueS1 { get { return _PointValueS1; } set {_PointValueS1 = value; } }

        private double? _PointValueS2 = null;
        public double? PointValueS2 { get { return _PointValueS2; } set { _PointValueS2 = value; } }

        public string ElaspsedTime { get; set; }
        public Int32 Index { get; set; }
    }
}
