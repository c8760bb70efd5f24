/*
 * Holds one device configuration as entered. Every property is a reference or Nullable type, so an
 * unset value is null rather than a default. CFGBuilderPage implementations read it to build their
 * pages, while the series encoders work from their own byte-encoded page classes.
 */
using System;
using System.Collections.Generic;

namespace SelsaRio.Config.ConfigurationSetting
{
    public class ConfigurationInfo
    {
        public string CompanyNumber { get; set; }
        public string ShipmentNumber { get; set; }
        /// <summary>
        /// Per-sensor alarm settings; the list itself may be null, so check it before iterating.
        /// </summary>
        public List<SensorInfo> Sensors { get; set; }

        public string Series { get; set; }
        public string ProfileName { get; set; }
        public string DeviceCode { get; set; }
        public string MinFw { get; set; }

        public string CFGFileTimeZone { get; set; }
        public string DeviceName { get; set; }
        public string TripNo { get; set; }
        public string TripNote { get; set; }
        public Nullable<int> LoggingMode { get; set; }
        public Nullable<int> LoggingInterval { get; set; }
        public Nullable<int> LoggingCycle { get; set; }
        /// <summary>
        /// Int value of the StartMode enum. The series encoders write a different start-mode byte
        /// for Manual and Auto, and the Tempod encoder also handles Temp.
        /// </summary>
        public Nullable<int> StartMode { get; set; }
        public Nullable<int> StartDelay { get; set; }
        public Nullable<DateTime> StartTime { get; set; }
        /// <summary>
        /// Together with TempCondLo and TempCondHi, this applies only to a temperature-triggered
        /// start; the Tempod encoder maps operator values 1 to 3 to its start-mode byte.
        /// </summary>
        public Nullable<int> TempCondOperator { get; set; }
        public Nullable<double> TempCondLo { get; set; }
        public Nullable<double> TempCondHi { get; set; }
        public Nullable<bool> DisableStopButton { get; set; }
        public Nullable<bool> EnableRepeatStart { get; set; }
        public Nullable<bool> EnableAccessKey { get; set; }
        public Nullable<bool> EnableAccessKeySetup { get; set; }
        public Nullable<int> ProtectionLevel { get; set; }
        public string AccessKey { get; set; }
        public string PDFReportTitle { get; set; }
        public string PDFTimeZone { get; set; }
        public Nullable<bool> PDFDST { get; set; }
        public Nullable<int> PDFDateFormat { get; set; }
        public Nullable<bool> PDFShowDataList { get; set; }
        public Nullable<int> PDFLanguage { get; set; }
        public Nullable<int> Ble { get; set; }

        public Nullable<bool> EnaleSensor { get; set; }
        public string Creator { get; set; }
        public Nullable<DateTime> CreateTime { get; set; }
        public Nullable<int> Unit { get; set; }
        public string ReportTitle { get; set; }
        public string ProfileID { get; set; }
        public Nullable<int> AckMode { get; set; }
        public Nullable<bool> H1L1Combine { get; set; }
        public Nullable<bool> PDFShowEvents { get; set; }
        public Nullable<bool> PDFShowDaily { get; set; }
        public Nullable<bool> ShowAfterAckRpt { get; set; }
        /// <summary>
        /// Optional, like UploadTarget; the series encoders write an upload-type byte only when one
        /// is supplied and otherwise leave the 0xFF fill.
        /// </summary>
        public Nullable<int> UploadType { get; set; }
        public string UploadTarget { get; set; }
    }
}
