/*
 * Metadata holder with a single string field, BGSN, stored unconverted.
 */
using System;

namespace SelsaRio.DataParser.Json
{
    public class Meta
    {
        public String BGSN { get; set; }
    }
}
