namespace SelsaRio.Config.ConfigurationMaster
{
    /// <summary>
    /// 设备英文枚举
    /// </summary>
    public class DeviceField
    {
        /// <summary>
        /// 设备型号
        /// </summary>
        public enum DeviceCode
        {
            /// <summary>
            /// ITAG4测试
            /// </summary>
            ITAG4 = 105,

            /// <summary>
            /// ITAG4_TH测试
            /// </summary>
            ITAG4_TH = 106,

            /// <summary>
            /// ITAG4_BIO测试
            /// </summary>
            ITAG4_BIO = 107,

            /// <summary>
            /// ITAG4_SP测试
            /// </summary>
            ITAG4_SP = 108,

            /// <summary>
            /// Tempod 1000
            /// </summary>
            Tempod_1000 = 501,

            /// <summary>
            /// Tempod 1000X
            /// </summary>
            Tempod_1000X = 502,

            /// <summary>
            /// 100X
            /// </summary>
            Tempod_100X = 217,

            /// <summary>
            /// 100XB
            /// </summary>
            Tempod_100XB = 207,

            /// <summary>
            /// 200X
            /// </summary>
            Tempod_200X = 218,

            /// <summary>
            /// 200XB
            /// </summary>
            Tempod_200XB = 208,

            /// <summary>
            /// 20B
            /// </summary>
            Tempod_20B = 205,

            /// <summary>
            /// 30
            /// </summary>
            Tempod_30 = 215,

            /// <summary>
            /// 50X
            /// </summary>
            Tempod_50X = 216,

            /// <summary>
            /// 50XB
            /// </summary>
            Tempod_50XB = 206,

            /// <summary>
            /// 90S
            /// </summary>
            Tempod_90S = 213
        }
    }
}
