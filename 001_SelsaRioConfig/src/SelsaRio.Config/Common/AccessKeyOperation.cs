/*
 * Access-key operation codes; None, being zero, is the default value.
 */
namespace SelsaRio.Config.Common
{
    public enum AccessKeyOperation
    {
        [Localization("None")]
        None = 0x00,

        [Localization("Enable")]
        Enable = 0x01,

        [Localization("Disable")]
        Disable = 0x02,
    }
}
