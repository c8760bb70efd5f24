/*
 * Models one alarm threshold of a sensor: its zone, limit, type, delay and whether it is on. The
 * four backed properties raise PropertyChanged with old and new values only on a real change,
 * while AlarmZone is a plain auto-property. Operator derives a comparison sign from the zone name.
 * CompareTo orders alarms by zone, then type, limit and delay.
 */
using System.ComponentModel;
using DevExpress.Xpo;
using SelsaRio.Config.Common;
using System;
using System.Runtime.CompilerServices;
using static SelsaRio.Config.Common.Utils;

namespace SelsaRio.Config.ConfigurationMaster
{
    /// <summary>
    /// 传感器警报
    /// </summary>
    public class SensorAlarm : INotifyPropertyChanged, IComparable<SensorAlarm>
    {
        /// <summary>
        /// The DevExpress.Xpo DbType attribute on AlarmLimit maps it to a decimal(5,1) column: five
        /// digits with one after the point, so at most 9999.9 in magnitude.
        /// </summary>
        private decimal _AlarmLimit;
        private int _AlarmType;
        private int _AlarmDelay;
        private bool _IsEnabled;

        /// <summary>
        /// 报警的区域
        /// </summary>
        public string AlarmZone { get; set; }

        /// <summary>
        /// 限制
        /// </summary>
        [DbType("decimal(5,1)")]
        public decimal AlarmLimit
        {
            get
            {
                return _AlarmLimit;
            }

            set
            {
                // Decimal equality is by value, so changing 5.0 to 5.00 raises no event even
                // though the scale differs.
                if (_AlarmLimit != value)
                {
                    var old = _AlarmLimit;
                    _AlarmLimit = value;
                    NotifyPropertyChanged(old, value);
                }
            }
        }

        /// <summary>
        /// 报警型
        /// </summary>
        public int AlarmType
        {
            get
            {
                return _AlarmType;
            }

            set
            {
                if (_AlarmType != value)
                {
                    var old = _AlarmType;
                    _AlarmType = value;
                    NotifyPropertyChanged(old, value);
                }
            }
        }

        /// <summary>
        /// 报警延时
        /// </summary>
        public int AlarmDelay
        {
            get
            {
                return _AlarmDelay;
            }

            set
            {
                if (_AlarmDelay != value)
                {
                    var old = _AlarmDelay;
                    _AlarmDelay = value;
                    NotifyPropertyChanged(old, value);
                }
            }
        }

        /// <summary>
        /// 已经允许的
        /// </summary>
        public bool IsEnabled
        {
            get
            {
                return _IsEnabled;
            }

            set
            {
                if (_IsEnabled != value)
                {
                    var old = _IsEnabled;
                    _IsEnabled = value;
                    NotifyPropertyChanged(old, value);
                }
            }
        }

        /// <summary>
        /// 比较运算符
        /// </summary>
        public string Operator
        {
            get
            {
                // Stays null for any zone not listed below.
                string mOperator = null;
                // Upper-casing makes the match case-insensitive, so "h1" yields ">" and "lo"
                // yields "<". A null AlarmZone throws NullReferenceException, and an unlisted zone
                // such as "A4" returns null.
                switch (AlarmZone.ToUpper())
                {
                    case "H4":
                    case "H3":
                    case "H2":
                    case "H1":
                    case "A1":
                    case "A2":
                    case "A3":
                    case "HI":
                        mOperator = ">";
                        break;
                    case "L1":
                    case "L2":
                    case "L3":
                    case "L4":
                    case "A5":
                    case "A6":
                    case "LO":
                        mOperator = "<";
                        break;
                    default:
                        break;
                }

                return mOperator;
            }
        }

        #region INotifyPropertyChanged
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// CallerMemberName supplies the name of the calling setter, for example "AlarmLimit".
        /// </summary>
        private void NotifyPropertyChanged(object oldvalue, object newvalue, [CallerMemberName]string propertyName = "")
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedExtendedEventArgs(propertyName, oldvalue, newvalue));
            }
        }

        /// <summary>
        /// 在SensorAlarmChanged上处理
        /// </summary>
        /// <param name="e">
        /// 数据事件数据
        /// </param>
        protected virtual void OnSensorAlarmChanged(PropertyChangedEventArgs e)
        {
            // Raises the event with args built by the caller, for derived classes; ?. makes it a
            // no-op when nothing is subscribed.
            PropertyChanged?.Invoke(this, e);
        }
        #endregion

        #region IComparable<SensorAlarm> 成员

        /// <summary>
        /// 较CompareTo相对的
        /// </summary>
        /// <param name="other">
        /// 传感器
        /// </param>
        /// <returns>
        /// 整数
        /// </returns>
        public int CompareTo(SensorAlarm other)
        {
            // A null other, or a null AlarmZone on this alarm, throws NullReferenceException;
            // IsEnabled plays no part in the comparison.
            if (this.AlarmZone.Equals(other.AlarmZone)
                &&this.AlarmType.Equals(other.AlarmType)
                && this.AlarmLimit.Equals(other.AlarmLimit)
                && this.AlarmDelay.Equals(other.AlarmDelay))
            {
                return 0;
            }
            else
            {
                // Ordinal comparison uses character codes: "H1" sorts before "L1" because 'H' is
                // below 'L', while "h1" sorts after "L1" because lowercase codes are higher.
                int result = string.Compare(this.AlarmZone, other.AlarmZone, StringComparison.Ordinal);
                // Ties on zone fall to AlarmType, then AlarmLimit, then AlarmDelay.
                if (result == 0) result = this.AlarmType.CompareTo(other.AlarmType);
                if (result == 0) result = this.AlarmLimit.CompareTo(other.AlarmLimit);
                // For example, two "H1" alarms of type 1 with limits 30.0 and 25.5 give a positive
                // result, so the 30.0 alarm sorts after.
                return result != 0 ? result : this.AlarmDelay.CompareTo(other.AlarmDelay);
            }
        }

        #endregion
    }
}
