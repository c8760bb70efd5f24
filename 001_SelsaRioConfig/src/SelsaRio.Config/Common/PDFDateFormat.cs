/*
 * Date layout codes for PDF output; MM_DD_YYYY is zero and the default.
 */
namespace SelsaRio.Config.Common
{
    public enum PDFDateFormat
    {
        MM_DD_YYYY = 0x0,
        YYYY_MM_DD = 0x1,
        DD_MM_YYYY = 0x2,
    }
}
