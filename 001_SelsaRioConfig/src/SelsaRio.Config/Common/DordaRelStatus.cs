
/*
 * Static class nesting SettingPWDType, password-setting type codes numbered zero to four, without
 * Localization keys.
 */
namespace SelsaRio.Config.Common
{
    public static class DordaRelStauts
    {
        public enum SettingPWDType
        {
            ValidPWD = 0x00,

            RevokePWD = 0x01,

            InitialPWD = 0x02,

            NoPWD = 0x03,

            AllPWD = 0x04,
        }
    }
}
