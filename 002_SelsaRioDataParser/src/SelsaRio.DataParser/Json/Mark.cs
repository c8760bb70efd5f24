/*
 * A mark event: time and location kept as raw strings, with no conversion.
 */
using System;

namespace SelsaRio.DataParser.Json
{
    public class Mark
    {
        public String Time { get; set; }
        public String Loc { get; set; }
    }
}
