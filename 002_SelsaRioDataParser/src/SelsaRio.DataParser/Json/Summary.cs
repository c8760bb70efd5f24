/*
 * Trip summary as deserialized. Configuration, start, stop and PDF creation times stay as raw
 * strings, alongside the repeat-start and time-sync flags, the data point count and an error code.
 * StopType and OverallAlarmStatus pass through ParseStr on every read. TripLength is converted to
 * seconds on read.
 */
using System;
using SelsaRio.DataParser.Common;
using static SelsaRio.DataParser.Common.Utils;

namespace SelsaRio.DataParser.Json
{
    internal class Summary
    {
        /// <summary>
        /// 初次啟用時間
        /// </summary>
        public String FirstConfigTime { get; set; }

        /// <summary>
        /// 重新設定時間
        /// </summary>
        public String ConfigTime { get; set; }

        /// <summary>
        /// PDF 建立時間
        /// </summary>
        public String PDFCreateTime { get; set; }

        /// <summary>
        /// 任務開始時間
        /// </summary>
        public string StartTime { get; set; }

        public bool? RepeatStart { get; set; }

        /// <summary>
        /// 任務結束時間
        /// </summary>
        public string StopTime { get; set; }

        /// <summary>
        /// 自動校時
        /// </summary>
        public bool? TimeSync { get; set; }

        private string stopType;

        /// <summary>
        /// 任務結束方式
        /// </summary>
        public string StopType
        {
            // The raw stop type is stored, and ParseStr runs on each read.
            get
            {
                return stopType.ParseStr();
            }
            set { stopType = value; }
        }

        public int? DataPoints { get; set; }

        private String tripLength;
        /// <summary>
        /// 任務持續時間 (秒)
        /// </summary>
        public string TripLength
        {
            get
            {
                // A null or empty trip length is returned untouched. Otherwise the
                // ConvertToSeconds result comes back as text, so callers must parse it to get a
                // number.
                if (!string.IsNullOrEmpty(tripLength))
                {
                    return tripLength.ConvertToSeconds().ToString();
                }
                else
                {
                    return tripLength;
                }
            }
            set { tripLength = value; }
        }

        private string overallAlarmStatus;

        public string OverallAlarmStatus
        {
            get
            {
                // Like StopType, this stores the raw value and applies ParseStr only when read.
                return overallAlarmStatus.ParseStr();
            }
            set
            {
                overallAlarmStatus = value;
            }
        }

        public int? ErrorCode { get; set; }

    }
}
