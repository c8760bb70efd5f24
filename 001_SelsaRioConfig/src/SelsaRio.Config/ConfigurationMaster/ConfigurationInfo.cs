/*
 * Holds the settings for one device configuration. Most properties with backing fields compare the
 * new value to the stored one. Only when it differs do they store it and raise PropertyChanged
 * with a PropertyChangedExtendedEventArgs carrying the old and new values. The rest are
 * auto-properties or plain setters that never notify. Nullable types let a setting stay unset, and
 * the device creators skip many null settings. Setting StartMode also resets StartDelay, so those
 * two are not independent.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using SelsaRio.Config.Common;

namespace SelsaRio.Config.ConfigurationMaster
{
    /// <summary>
    /// 设备的设置信息
    /// </summary>
    public class ConfigurationInfo : INotifyPropertyChanged
    {
        /// <summary>
        /// Backing fields for the properties below; null means the setting is unset.
        /// </summary>
        private string _Devicecode;
        private string _MinFw;
        private string _CFGFileTimeZone;
        private string _TripNote;
        private int? _LoggingMode;
        private int? _LoggingInterval;
        private int? _LoggingCycle;
        private int? _StartMode;
        private int? _StartDelay;
        private double? _TempCondLo;
        private double? _TempCondHi;
        private bool? _DisableStopButton;
        private bool? _EnableRepeatStart;
        private bool? _EnableAccessKey;
        private bool? _EnableAccessKeySetup;
        private string _AccessKey;
        private string _PDFReportTitle;
        private string _PDFTimeZone;
        private bool? _PDFDST;
        private int? _PDFDateFormat;
        private bool? _PDFShowDataList;
        private int? _PDFLanguage;
        private int? _Unit;
        private string _ProfileID;
        private bool? _PDFShowEvents;

        #region 基础设备信息

        public string CompanyNumber //! 客户编码，仅适用于软件版本为1.4.9及以下版本的设备，指设置日志上的Data后6位，其中前4位转十六进制，后2位转ascii
        { get; set; }

        public string ShipmentNumber //! 运输单号码
        { get; set; }

        public string ProfileName //! 模板名称，仅用于在软件中显示
        { get; set; }

        /// <summary>
        /// DeviceCode, MinFw and CFGFileTimeZone have backing fields but neither compare nor
        /// notify, so PropertyChanged listeners are not told when they change.
        /// </summary>
        public string DeviceCode //! 设备型号
        {
            get { return _Devicecode; }
            set { _Devicecode = value; }
        }

        public string MinFw //! 设备最低固件版本
        {
            get { return _MinFw; }
            set { _MinFw = value; }
        }

        public string CFGFileTimeZone //! 参数设置的时区
        {
            get { return _CFGFileTimeZone; }
            set { _CFGFileTimeZone = value; }
        }

        public string DeviceName //! 设备名称
        { get; set; }

        public string TripNo //! 日志行程序号
        { get; set; }

        public string TripNote //! 日志编辑的备注信息
        {
            get { return _TripNote; }
            set
            {
                // String != compares content, so assigning equal text raises no event.
                if (value != _TripNote)
                {
                    var old = _TripNote;
                    _TripNote = value;
                    // CallerMemberName fills in "TripNote" as the property name.
                    NotifyPropertyChanged(old, value);
                }
            }
        }

        #endregion 基础设备信息

        #region 采样信息相关

        public int? LoggingMode //! 采样模式: 单程模式 不记录完整程序；单程模式记录完整程序；回环使用采样模式新日志；回环使用采样模式覆盖原有的；回环使用事件模式新日志；回环使用事件模式覆盖原有的
        { get { return _LoggingMode; } set { if (value != _LoggingMode) { var old = _LoggingMode; _LoggingMode = value; NotifyPropertyChanged(old, value); } } }

        /// <summary>
        ///! 采样周期: IT 3系列采样周期 单位ms 设备支持范围为30秒~24小时  IT 4系列 单位秒
        /// </summary>
        [Common.Localization("LoggingInterval")]
        public int? LoggingInterval
        { get { return _LoggingInterval; } set { if (value != _LoggingInterval) { var old = _LoggingInterval; _LoggingInterval = value; NotifyPropertyChanged(old, value); } } }

        /// <summary>
        /// No change check and no notification, unlike LoggingInterval above.
        /// </summary>
        public int? LoggingCycle //! 采样循环
        { get { return _LoggingCycle; } set { _LoggingCycle = value; } }

        [SelsaRio.Config.Common.Localization("StartMode")]
        public int? StartMode //! 启动模式: 定时启动；按键启动(启动时按住开停/清除键3秒钟启动)；单程模式单次按键启动采样(闪烁时按键即可启动采样)
        {
            get { return _StartMode; }
            set
            {
                // Reassigning the current StartMode skips this block, so a StartDelay set by hand
                // survives.
                if (value != _StartMode)
                {
                    var old = _StartMode;
                    _StartMode = value;
                    NotifyPropertyChanged(old, value);
                    // StartMode 1 sets StartDelay to 5, and any other value clears it to null.
                    // Going from 0 to 1 raises StartMode (0→1) and then StartDelay (null→5).
                    // Handlers of the StartMode event still see the old delay.
                    if (value == 1)
                    {
                        // Goes through the property, not the field, so StartDelay raises its own
                        // event.
                        StartDelay = 5;
                    }
                    else
                    {
                        StartDelay = null;
                    }
                }
            }
        }

        [SelsaRio.Config.Common.Localization("StartDelay")]
        public int? StartDelay //！启动延时(分钟)
        {
            get { return _StartDelay; }
            set { if (value != _StartDelay) { var old = _StartDelay; _StartDelay = value; NotifyPropertyChanged(old, value); } }
        }

        /// <summary>
        /// StartTime and TempCondOperator are plain auto-properties with no notification.
        /// </summary>
        public DateTime? StartTime { get; set; } //! 定时启动时间
        public int? TempCondOperator { get; set; } //! 启动条件：高于、低于还是介于
        /// <summary>
        /// Nullable double comparison is exact, and NaN never equals NaN, so each assignment of NaN
        /// raises an event.
        /// </summary>
        public double? TempCondLo { get { return _TempCondLo; } set { if (value != _TempCondLo) { var old = _TempCondLo; _TempCondLo = value; NotifyPropertyChanged(old, value); } } }//!  启动条件：下限温度
        public double? TempCondHi { get { return _TempCondHi; } set { if (value != _TempCondHi) { var old = _TempCondHi; _TempCondHi = value; NotifyPropertyChanged(old, value); } } }//!  启动条件：上限温度
        /// <summary>
        /// Each bool? has three states, so null to false counts as a change and notifies.
        /// </summary>
        public bool? DisableStopButton { get { return _DisableStopButton; } set { if (value != _DisableStopButton) { var old = _DisableStopButton; _DisableStopButton = value; NotifyPropertyChanged(old, value); } } }//! 禁用停止按键

        public bool? EnableRepeatStart { get { return _EnableRepeatStart; } set { if (value != _EnableRepeatStart) { var old = _EnableRepeatStart; _EnableRepeatStart = value; NotifyPropertyChanged(old, value); } } }//!  允许重复采样
        public bool? EnableAccessKey { get { return _EnableAccessKey; } set { if (value != _EnableAccessKey) { var old = _EnableAccessKey; _EnableAccessKey = value; NotifyPropertyChanged(old, value); } } }//!  启用访问密码
        /// <summary>
        /// Tempod_1000.ConfingPwd casts this to bool, so it must be non-null before that step runs.
        /// </summary>
        public bool? EnableAccessKeySetup { get { return _EnableAccessKeySetup; } set { if (value != _EnableAccessKeySetup) { var old = _EnableAccessKeySetup; _EnableAccessKeySetup = value; NotifyPropertyChanged(old, value); } } }//! 验证
        public int? ProtectionLevel { get; set; } //! 访问受控级别：不需密码可直接修改设置；不需验证码可直接修改设置
        public string AccessKey { get { return _AccessKey; } set { if (value != _AccessKey) { var old = _AccessKey; _AccessKey = value; NotifyPropertyChanged(old, value); } } }//! 访问秘钥

        #endregion 采样信息相关

        #region 日志报表信息

        public string PDFReportTitle //! 报表标题
        { get { return _PDFReportTitle; } set { if (value != _PDFReportTitle) { var old = _PDFReportTitle; _PDFReportTitle = value; NotifyPropertyChanged(old, value); } } }

        public string PDFTimeZone //! 报表时区
        { get { return _PDFTimeZone; } set { if (value != _PDFTimeZone) { var old = _PDFTimeZone; _PDFTimeZone = value; NotifyPropertyChanged(old, value); } } }

        public bool? PDFDST //! 报表使用夏令时
        { get { return _PDFDST; } set { if (value != _PDFDST) { var old = _PDFDST; _PDFDST = value; NotifyPropertyChanged(old, value); } } }

        /// <summary>
        /// Tempod_1000.PDFShow writes this through Convert.ToByte, so null is written as 0.
        /// </summary>
        public int? PDFDateFormat //! 报表日期格式 0:月/日/年 1:日/月/年 2:年/月/日
        { get { return _PDFDateFormat; } set { if (value != _PDFDateFormat) { var old = _PDFDateFormat; _PDFDateFormat = value; NotifyPropertyChanged(old, value); } } }

        public bool? PDFShowDataList //! 显示数据列表
        { get { return _PDFShowDataList; } set { if (value != _PDFShowDataList) { var old = _PDFShowDataList; _PDFShowDataList = value; NotifyPropertyChanged(old, value); } } }

        /// <summary>
        /// The device Gb2312 overrides compare this with (int)PDFLanguage.CN; null never matches,
        /// so temp keeps the bytes the caller passed.
        /// </summary>
        public int? PDFLanguage //! 报表语言
        { get { return _PDFLanguage; } set { if (value != _PDFLanguage) { var old = _PDFLanguage; _PDFLanguage = value; NotifyPropertyChanged(old, value); } } }

        #endregion 日志报表信息

        #region 其他

        public int? Ble
        {
            get; set;
        } //! BLE传输速率: 蓝牙无线通讯速度. 0：常规（设备约每15秒传送采样数据`但因每个设备连线及操作等状況不同而传送的时间点会浮动）1：24小时内主动传送（为最快速设定但因每个设备连线及操作等状況不同而传送的时间点会浮动）

        /// <summary>
        /// Stores any value straight away: no comparison, no event, as with Ble above.
        /// </summary>
        public int? Unit
        {
            get { return _Unit; }
            set
            {
                _Unit = value;
            }
        } //! 温度单位  0:摄氏温度；1：华氏温度

        [Common.Localization("ProfileID")]
        public string ProfileID
        {
            get { return _ProfileID; }
            set
            {
                if (value != _ProfileID) { var old = _ProfileID; _ProfileID = value; NotifyPropertyChanged(old, value); }
            }
        } //! 模版编码3个ascii

        /// <summary>
        /// The ITAG4 creators skip shipment output when this is null. Otherwise each entry, in
        /// enumeration order, becomes a 40-byte record with the key cut to 16 and the value to 24
        /// ASCII bytes.
        /// </summary>
        public Dictionary<string, string> ShipmentInfo
        { get; set; } //! 运输单信息

        public bool? PDFShowEvents
        { get { return _PDFShowEvents; } set { if (value != _PDFShowEvents) { var old = _PDFShowEvents; _PDFShowEvents = value; NotifyPropertyChanged(old, value); } } } //! 是否显示事件列表

        /// <summary>
        /// Auto-property without notification; Tempod_1000 writes it as 01 or 00 only when it is
        /// non-null.
        /// </summary>
        public bool? PDFShowDaily
        {
            get; set;
        } //! 显示每日最高最低温

        #endregion 其他
        /// <summary>
        /// 是否上传数据
        /// </summary>
        public int? UploadType
        { get; set; }
        /// <summary>
        /// 数据上传地址
        /// </summary>
        public string UploadTarget
        { get; set; }

        /// <summary>
        /// Replacing the list or changing its items raises no PropertyChanged on this object.
        /// </summary>
        public List<Sensor> Sensors
        {
            get; set;
        }

        #region INotifyPropertyChanged
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// oldvalue and newvalue are boxed into the extended args. propertyName comes from
        /// CallerMemberName, so setters need not pass it.
        /// </summary>
        private void NotifyPropertyChanged(object oldvalue, object newvalue, [CallerMemberName]string propertyName = "")
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedExtendedEventArgs(propertyName, oldvalue, newvalue));
            }
        }
        #endregion
    }
}
