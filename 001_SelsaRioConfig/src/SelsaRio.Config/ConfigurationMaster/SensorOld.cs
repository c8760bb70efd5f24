namespace SelsaRio.Config.ConfigurationMaster
{
    /// <summary>
    /// 传感器旧刊
    /// </summary>
    [System.Obsolete("过时的")]
    public class SensorOld
    {
        /// <summary>
        /// Sensor传感器序号_id
        /// </summary>
        public int? SensorNo
        {
            // The class is marked Obsolete, so every reference to it gives a compiler warning. Its
            // auto-properties never notify, unlike Sensor.
            get; set;
        }

        /// <summary>
        /// 传感器类型
        /// </summary>
        public string SensorType
        {
            get; set;
        }

        /// <summary>
        /// 报警模式选择
        /// </summary>
        public int? AlarmModeList
        {
            get; set;
        }

        /// <summary>
        /// 温度单位: 传感器显示单位: 0:摄氏温度；1：华氏温度
        /// </summary>
        public int Unit { get; set; }

        /// <summary>
        /// 报警模式
        /// </summary>
        public int? AlarmMode
        {
            get; set;
        }

        /// <summary>
        /// 上警战区
        /// </summary>
        public string AlarmZone
        {
            get; set;
        }

        /// <summary>
        /// 上警报
        /// </summary>
        public double? AlarmLimit
        {
            // Null means no limit has been set. It is not zero.
            get; set;
        }

        /// <summary>
        /// 上警报类型
        /// </summary>
        public string AlarmType
        {
            get; set;
        }

        /// <summary>
        /// 上警报延时
        /// </summary>
        public int? AlarmDelay
        {
            get; set;
        }

        /// <summary>
        /// 启用报警
        /// </summary>
        public bool? WarningEnable
        {
            get; set;
        }

        /// <summary>
        /// 报警延时
        /// </summary>
        public int? WarningDelay
        {
            get; set;
        }

        /// <summary>
        /// 排序
        /// </summary>
        public int? Sort
        {
            // Null leaves the order undefined, because the type sets no default.
            get; set;
        }
    }
}
