/*
 * Root model for one parsed logger record: identity (code, name, firmware, serial), run state,
 * trip and PDF fields, and nested Configs, Summary, Sensors and Events. It also carries the
 * strings DataS1 and DataS2 and the battery text. Two properties are computed rather than stored.
 * StandardBattery picks the battery text by device code, and IsOperatorEqual asks ModelConfig
 * using DeviceCode. DeviceCode should therefore be set before either of them is read.
 */
using System;
using System.Collections.Generic;
using SelsaRio.DataParser.Common;

namespace SelsaRio.DataParser.Json
{
    internal class JsonModel
    {
        public string DeviceCode { get; set; }

        public string Device { get; set; }

        public string DeviceName { get; set; }

        /// <summary>
        /// 韌體版
        /// </summary>
        public string Firmware { get; set; }

        /// <summary>
        /// 出廠序號
        /// </summary>
        public string SN { get; set; }

        public string ShipNo { get; set; }

        /// <summary>
        /// 裝置工作狀態
        /// </summary>
        private string runState;
        /// <summary>
        /// The raw state is stored, and ParseStr is applied on each read.
        /// </summary>
        public String RunState
        {
            get
            {
                return runState.ParseStr();
            }
            set { runState = value; }
        }

        /// <summary>
        /// 任務數
        /// </summary>
        public int? TaskNo { get; set; }

        /// <summary>
        /// PDF 編號
        /// </summary>
        public String TripNo { get; set; }

        /// <summary>
        /// PDF 備註資訊
        /// </summary>
        public String TripNote { get; set; }

        /// <summary>
        /// PDF 報告標題
        /// </summary>
        public String PDFReportTitle { get; set; }

        /// <summary>
        /// 設定參數
        /// </summary>
        public Configs Configs { get; set; }

        /// <summary>
        /// 摘要資訊
        /// </summary>
        public Summary Summary { get; set; }

        /// <summary>
        /// 感測器
        /// </summary>
        public List<Sensor> Sensors { get; set; }

        /// <summary>
        /// 事件
        /// </summary>
        public Events Events { get; set; }

        /// <summary>
        /// DataS1
        /// </summary>
        public string DataS1 { get; set; }

        /// <summary>
        /// DataS2
        /// </summary>
        public string DataS2 { get; set; }

        public string BatteryVolume { get; set; }

        public string StandardBattery
        { get
            {
                // The eight TempOD codes 0205–0208 and 0215–0218 return BatteryVolume with "%"
                // appended, so "80" becomes "80%". Every other code, a null DeviceCode included,
                // returns Battery instead. These literals are the same codes for which
                // ModelConfig.GetBatterySymbole returns "%", but the two lists are kept
                // separately.
                switch (this.DeviceCode)
                {
                    case "0218": return this.BatteryVolume + "%";
                    case "0217": return this.BatteryVolume + "%";
                    case "0216": return this.BatteryVolume + "%";
                    case "0215": return this.BatteryVolume + "%";
                    case "0206": return this.BatteryVolume + "%";
                    case "0205": return this.BatteryVolume + "%";
                    case "0208": return this.BatteryVolume + "%";
                    case "0207": return this.BatteryVolume + "%";
                    default: return this.Battery;
                }
            }
        }

        /// <summary>
        /// 電量
        /// </summary>
        public string Battery { get; set; }

        /// <summary>
        /// 解析工具專用
        /// =代表超過所以加1  
        /// ""代表>>不超過所以不加1
        /// </summary>
        public string IsOperatorEqual
        {
            get
            {
                // A null or empty DeviceCode is returned as is, so null stays null, and
                // ModelConfig is not called. Otherwise the result is "=" or the empty string from
                // GetIsOperatorEqual.
                if (!string.IsNullOrEmpty(this.DeviceCode))
                {
                    return DataParser.Common.ModelConfig.GetIsOperatorEqual(this.DeviceCode);
                }
                else
                {
                    return this.DeviceCode;
                }
            }
        }

        public string ProfileID { get; set; }
        public string ORGID { get; set; }

        public string[] ShipmentInfo { get; set; }
    }
}
