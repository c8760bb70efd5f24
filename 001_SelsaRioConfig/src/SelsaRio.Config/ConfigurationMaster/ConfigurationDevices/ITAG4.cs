/*
 * Supplies the model-specific steps a CfgFileCreator calls for this device. Gb2312 replaces text
 * bytes with GB2312 bytes when the report language is CN. Page5SetDatas packs the shipment entries
 * into datas as back-to-back fixed-size records. DeviceModel and FireWare are plain
 * auto-properties with nothing assigned here.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using SelsaRio.Config.Common;

namespace SelsaRio.Config.ConfigurationMaster.ConfigurationDevices
{
    class ITAG4 : CfgFileCreator
    {
        public override byte[] DeviceModel { get; set; }
        public override byte[] FireWare { get; set; }



        public override void Gb2312(ref byte[] temp, ConfigurationInfo setting, string text)
        {
            // Any other language, including a null PDFLanguage, leaves temp exactly as the caller
            // passed it.
            if (setting.PDFLanguage == (int)PDFLanguage.CN)
            {
                var gb2312 = Encoding.GetEncoding("gb2312");
                temp = gb2312.GetBytes(text);
            }
        }
        /// <summary>
        /// 运输单信息
        /// </summary>
        /// <param name="setting"></param>
        /// <param name="datas"></param>
        public override void Page5SetDatas(ConfigurationInfo setting, ref byte[] datas)
        {
            if (setting.ShipmentInfo != null)
                for (int i = 0; i < setting.ShipmentInfo.Count; i++)
                {
                    var item = setting.ShipmentInfo.ElementAt(i);
                    // Each record is 40 bytes: the key's ASCII bytes cut to 16 at offset 0, and
                    // the value's cut to 24 at offset 16. Unused bytes stay zero, so key "PO"
                    // fills bytes 0–1 and leaves 2–15 zero. Non-ASCII characters become '?'.
                    Byte[] zeroarray = new byte[16 * 2 + 8];
                    Byte[] byteKey = System.Text.Encoding.ASCII.GetBytes(item.Key).Take(16).ToArray();
                    byteKey.CopyTo(zeroarray, 0);
                    Byte[] bytevalue = System.Text.Encoding.ASCII.GetBytes(item.Value).Take(24).ToArray();
                    bytevalue.CopyTo(zeroarray, 16);
                    // Entry i lands at i * 40, so three entries fill bytes 0–119; if datas is
                    // shorter than Count * 40, CopyTo throws ArgumentException.
                    zeroarray.CopyTo(datas, i * 40);
                }
        }
    }
}
