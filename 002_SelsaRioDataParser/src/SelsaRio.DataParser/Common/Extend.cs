/*
 * Parses an int in the given number style with invariant culture; bad text throws.
 */
using System.Globalization;

namespace SelsaRio.DataParser.Common
{
    public static class Extend
    {
        public static int IntPause(string value, NumberStyles style)
        {
            return int.Parse(value, style, CultureInfo.InvariantCulture);
        }
    }
}
