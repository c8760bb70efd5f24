using System;
using System.Collections.Generic;

namespace SelsaRio.DataParser
{
    public class DataEvent : IComparable<DataEvent>
    {
        public int? EventType { get; set; }
        public int? Code { get; set; }
        public DateTime? Time { get; set; }
        public String Loc { get; set; }

        //This is necessary to be able to do a .Sort() on the List<DataEvent> DataEvents member
        public int CompareTo(DataEvent other)
        {
            // Orders by Time only. Both events must have a Time, because .Value throws
            // InvalidOperationException when either is null.
            if (DateTime.Compare(Time.Value, other.Time.Value) > 0)
                return 1;
            else if (DateTime.Compare(Time.Value, other.Time.Value) == 0)
                return 0;
            else
                return -1;
        }
    }
}
