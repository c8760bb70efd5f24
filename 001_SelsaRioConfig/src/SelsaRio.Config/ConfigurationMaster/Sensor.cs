/*
 * Describes one sensor: its type, number, unit, alarm mode and list of SensorAlarm entries. Only
 * SensorUnit and AlarmMode raise PropertyChanged, and only when the new value differs, passing old
 * and new values in a PropertyChangedExtendedEventArgs. The rest are plain auto-properties whose
 * changes go unreported.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using SelsaRio.Config.Common;

namespace SelsaRio.Config.ConfigurationMaster
{
    /// <summary>
    /// 传感器信息
    /// </summary>
    public class Sensor : INotifyPropertyChanged
    {
        /// <summary>
        /// Both default to 0, so setting either to 0 on a new Sensor raises no event.
        /// </summary>
        private int _SensorUnit;
        private int _AlarmMode;
        /// <summary>
        /// 传感器Type
        /// </summary>
        public string SensorType { get; set; }

        /// <summary>
        /// 传感器No
        /// </summary>
        public int SensorNo { get; set; }

        /// <summary>
        /// 传感器Unit
        /// </summary>
        public int SensorUnit
        {
            get
            {
                return _SensorUnit;
            }

            set
            {
                // An equal value leaves the field and listeners untouched.
                if (value != _SensorUnit)
                {
                    var old = _SensorUnit;
                    _SensorUnit = value;
                    NotifyPropertyChanged(old, value);
                }
            }
        }

        /// <summary>
        /// 报警模式
        /// </summary>
        public int AlarmMode
        {
            get
            {
                return _AlarmMode;
            }

            set
            {
                if (value != _AlarmMode)
                {
                    var old = _AlarmMode;
                    _AlarmMode = value;
                    NotifyPropertyChanged(old, value);
                }
            }
        }

        /// <summary>
        /// 传感器报警信息
        /// </summary>
        public List<SensorAlarm> SensorAlarms { get; set; }
        #region INotifyPropertyChanged
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// The property name is supplied by CallerMemberName from the calling setter, for example
        /// "AlarmMode".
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
