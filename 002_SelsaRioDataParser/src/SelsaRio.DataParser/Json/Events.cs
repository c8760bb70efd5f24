/*
 * Groups a trip's events: marks and device entries, each list possibly null.
 */
using System.Collections.Generic;

namespace SelsaRio.DataParser.Json
{
    class Events
    {
        public List<Mark> Marks { get; set; }
        public List<Device> Device { get; set; }
    }
}
