namespace SelsaRio.Config.Common
{
    public static class Constants
    {
        /// <summary>
        /// Alarm mode of the sensors (AlarmModeList)
        /// </summary>
        public enum AlarmModeEnum
        {
            Separately = 1,
            Lump = 2
        }
    }
}
