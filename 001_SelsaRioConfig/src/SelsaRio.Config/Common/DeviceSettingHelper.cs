/*
 * Loads the device catalogue, embedded as a JSON resource, into a map from series name to device
 * name to DeviceSetting, and answers lookups on it by device name or device code. The
 * DeviceSettings getter parses the resource on first use and builds ProgramableDeviceSettings in
 * the same pass, so that field is null until the getter has run. Each of the five lookups reads
 * through the getter, so any of them can trigger the load. ConvertToString turns a PDF date format
 * enum value into a date pattern string.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Newtonsoft.Json;
using System.Resources;
using SelsaRio.Config.Common;
using System.Text;

namespace SelsaRio.Config.Common
{
    /// <summary>
    /// 设备员管理类
    /// </summary>
    public static class DeviceSettingHelper
    {
        /// <summary>
        /// Parsed catalogue, keyed by series name and then by device name. It is null until the
        /// DeviceSettings getter first runs and is reused after that.
        /// </summary>
        private static Dictionary<string, Dictionary<string, DeviceSetting>> deviceSettings;

        /// <summary>
        /// Written only by the DeviceSettings getter, so reading it first gives null. It holds only
        /// programmable devices, and a series whose devices are all NonProgrammable gets no entry.
        /// </summary>
        public static Dictionary<string, Dictionary<string, DeviceSetting>> ProgramableDeviceSettings;

        public static Dictionary<string, Dictionary<string, DeviceSetting>> DeviceSettings
        {
            get
            {
                // If DeserializeObject throws, the field stays null and the next call parses
                // again.
                if (deviceSettings == null)
                {
                    // The resource bytes are decoded with the platform's default encoding before
                    // Json.NET reads them as series name to device name to DeviceSetting.
                    var txt = Encoding.Default.GetString(Properties.Resources.devicesettings);
                    deviceSettings = JsonConvert.DeserializeObject<Dictionary<string, Dictionary<string, DeviceSetting>>>(txt);
                    ProgramableDeviceSettings = new Dictionary<string, Dictionary<string, DeviceSetting>>();
                    foreach (var model in deviceSettings)
                    {
                        // A series is copied only when at least one of its devices is
                        // programmable; otherwise continue skips it. The copy is a new dictionary
                        // over the same DeviceSetting objects, so the removals below leave
                        // deviceSettings unchanged.
                        if (model.Value.Any(x => x.Value.NonProgrammable == false))
                        {
                            ProgramableDeviceSettings.Add(model.Key, new Dictionary<string, DeviceSetting>(model.Value));
                        }
                        else
                            continue;
                        // Drops each NonProgrammable device from the copy. For example, a series
                        // with device A programmable and device B not keeps only A.
                        foreach (var device in model.Value.ToList())
                        {
                            if (device.Value.NonProgrammable)
                            {
                                ProgramableDeviceSettings[model.Key].Remove(device.Key);
                            }
                        }
                    }
                }
                return deviceSettings;
            }
        }

        /// <summary>
        /// Tries the name as a key in each series in turn. It returns the first hit and null when
        /// no series has the name.
        /// </summary>
        public static DeviceSetting GetDeviceSetting(string Device)
        {
            foreach (var value in DeviceSettings)
            {
                if (value.Value.ContainsKey(Device))
                {
                    return value.Value[Device];
                }
            }
            return null;
        }

        /// <summary>
        /// Linear scan over every device comparing DeviceCode by ordinal string equality. The first
        /// match in enumeration order wins, and null comes back when nothing matches.
        /// </summary>
        public static DeviceSetting GetDeviceSettingByCode(string Code)
        {
            foreach (var list in DeviceSettings)
            {
                foreach (var device in list.Value)
                {
                    if (device.Value.DeviceCode == Code)
                    {
                        return device.Value;
                    }
                }
            }
            return null;
        }


        /// <summary>
        /// Same scan as GetDeviceSettingByCode, but it returns the key of the series holding the
        /// match.
        /// </summary>
        public static string GetDeviceSeriesByCode(string Code)
        {
            foreach (var list in DeviceSettings)
            {
                foreach (var device in list.Value)
                {
                    if (device.Value.DeviceCode == Code)
                    {
                        return list.Key;
                    }
                }
            }
            return null;
        }

        public static string GetDeviceNameByCode(string deviceCode)
        {
            foreach (var dic in DeviceSettings.Values)
            {
                // With no match, FirstOrDefault yields a default pair whose Key is null, which the
                // check below treats as a miss before moving to the next series.
                var selectKeyValie = dic.Where(x => x.Value.DeviceCode.Equals(deviceCode)).FirstOrDefault();
                if (!string.IsNullOrEmpty(selectKeyValie.Key))
                {
                    return selectKeyValie.Key;
                }
            }
            return null;
        }

        public static string GetDeviceCodeByName(string devicename)
        {
            foreach (var dic in DeviceSettings.Values)
            {
                // With no match, the default pair has a null Value, hence the null check. The name
                // must equal the key exactly, case included.
                var selectKeyValie = dic.Where(x => x.Key.Equals(devicename)).FirstOrDefault();
                if (selectKeyValie.Value != null)
                {
                    return selectKeyValie.Value.DeviceCode;
                }
            }
            return null;
        }

        /// <summary>
        /// Extension on the PDFDateFormat enum that gives the matching .NET custom date pattern;
        /// any other value gives an empty string.
        /// </summary>
        public static string ConvertToString(this PDFDateFormat dateFormat)
        {
            switch (dateFormat)
            {
                case PDFDateFormat.DD_MM_YYYY:
                    return "dd/MM/yyyy";
                case PDFDateFormat.MM_DD_YYYY:
                    return "MM/dd/yyyy";
                case PDFDateFormat.YYYY_MM_DD:
                    return "yyyy/MM/dd";
                default:
                    return string.Empty;
            }
        }
    }

    /// <summary>
    /// One catalogue entry as bound by Json.NET. NonProgrammable decides whether the entry appears
    /// in ProgramableDeviceSettings.
    /// </summary>
    public class DeviceSetting
    {
        public string DeviceCode
        {
            get;
            set;
        }

        public bool NonProgrammable
        {
            get;
            set;
        }

        public Settings Settings
        {
            get;
            set;
        }
    }

    /// <summary>
    /// Capability data for one device, bound from the same JSON. Keys missing from the JSON keep
    /// their defaults: null for strings, arrays, dictionaries and the nullable bools, false for
    /// bool, and 0 for int.
    /// </summary>
    public class Settings
    {
        public string SNCode
        {
            get;
            set;
        }

        public bool SingleUse
        {
            get;
            set;
        }

        public string[] Sensors
        {
            get;
            set;
        }

        public bool OperatorContainEqual
        {
            get;
            set;
        }

        public string MinFw
        {
            get;
            set;
        }

        public Dictionary<string, int> TRange
        {
            get;
            set;
        }

        public int TempOffset
        {
            get;
            set;
        }

        public int Memory
        {
            get;
            set;
        }

        public Dictionary<string, int> LoggingInterval
        {
            get;
            set;
        }

        public int[] LoggingMode
        {
            get;
            set;
        }

        public int[] StartMode
        {
            get;
            set;
        }

        public int StartDelayMax
        {
            get;
            set;
        }

        public string[] TAlarms
        {
            get;
            set;
        }

        public string[] RHAlarms
        {
            get;
            set;
        }

        public string[] AlarmType
        {
            get;
            set;
        }

        public int AlarmDelayMax
        {
            get;
            set;
        }

        public Dictionary<string, int> TripNote
        {
            get;
            set;
        }

        public Dictionary<string, int> ReportTitle
        {
            get;
            set;
        }

        public bool PDFDST
        {
            get;
            set;
        }

        public int[] PDFLanguage
        {
            get;
            set;
        }

        public bool DisableStopButton
        {
            get;
            set;
        }

        public bool? PDFShowEvents
        {
            get;
            set;
        }

        public bool? EnableRepeatStart
        {
            get;
            set;
        }

        public bool? PDFShowDataList
        {
            get;
            set;
        }

        public int[] PDFDateFormat
        {
            get;
            set;
        }

        public bool? EnableAccessKeySetup
        {
            get;
            set;
        }

        public string ProfileID
        {
            get;
            set;
        }

        public Dictionary<string, string> ShipmentInfo
        {
            get;
            set;
        }
    }
}
