/*
 * Two-value code, Unable_CN zero and Enable_CN one, with no Localization keys.
 */
namespace SelsaRio.Config.Common
{
    public enum Language_CN
    {
        Unable_CN = 0x00,
        Enable_CN = 0x01
    }
}
