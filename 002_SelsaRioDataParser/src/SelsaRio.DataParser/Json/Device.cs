/*
 * Device event entry: its type passes through ParseStr on read, while the time and location
 * strings are kept raw.
 */
using System;
using SelsaRio.DataParser.Common;

namespace SelsaRio.DataParser.Json
{
    public class Device
    {
        private string type;

        public String Type
        {
            get { return type.ParseStr(); }
            set { type = value; }
        }
        public String Time { get; set; }
        public String Loc { get; set; }
    }
}
