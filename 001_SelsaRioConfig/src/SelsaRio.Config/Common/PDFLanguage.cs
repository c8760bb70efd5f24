/*
 * PDF language codes with Localization keys; EN is zero, so it is the default.
 */
namespace SelsaRio.Config.Common
{
    public enum PDFLanguage
    {
        [Localization("PDFLangEN")]
        EN = 0x0,
        [Localization("PDFLangCN")]
        CN = 0x1
    }
}
