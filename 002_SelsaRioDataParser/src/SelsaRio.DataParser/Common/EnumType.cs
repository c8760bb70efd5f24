namespace SelsaRio.DataParser.Common;

/// <summary>
/// Nested enums for data source, event type, event code and alarm zone. The parser stores their
/// numeric values in int fields or compares their names as strings.
/// </summary>
internal static class EnumType
{
    /// <summary>
    /// 資料來源類型：App 錄入或 Client 獲取
    /// </summary>
    public enum DataSource
    {
        /// <summary>
        /// 應用程序錄入的資料
        /// </summary>
        App = 1,

        /// <summary>
        /// 客戶端獲取的資料
        /// </summary>
        Client = 2
    }

    /// <summary>
    /// 事件類型：設備操作事件或標記處理建立事件
    /// </summary>
    public enum EnventType
    {
        /// <summary>
        /// 裝置操作相關的事件
        /// </summary>
        Device = 1,

        /// <summary>
        /// 標記處理、建立等相關事件
        /// </summary>
        Mark = 2
    }

    /// <summary>
    /// 裝置事件代碼
    /// </summary>
    public enum EventCode
    {
        Start = 1,

        Stop = 2
    }

    /// <summary>
    /// 警戒區
    /// </summary>
    public enum Zone
    {
        /// <summary>
        /// Zone names are compared through ToString(), so renaming a member changes which alarm
        /// zones match in ConvertToAlarms.
        /// </summary>
        H1,
        H2,
        L1,
        L2
    }
}
