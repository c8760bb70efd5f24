/*
 * Enable/Disable pair where Enable is zero and thus the default.
 */
namespace SelsaRio.Config.Common
{
    public enum DordaRelBool
    {
        [Localization("Enable")]
        Enable = 0x00,
        [Localization("Disable")]
        Disable = 0x01
    }
}
