/*
 * Builds a Tempod 1000 configuration by overriding steps of TempodSiteCfgFileCreator. Each
 * override reads ConfigurationInfo settings, turns them into bytes and passes them to datas.Insert
 * with two leading position arguments. Most nullable settings are skipped when null, so nothing is
 * written for them. The verify password enters through the constructor and, within this class, is
 * read only by ConfingPwd.
 */
using System;
using System.Text;
using SelsaRio.Config.Common;

namespace SelsaRio.Config.ConfigurationMaster.ConfigurationDevices
{
    class Tempod_1000 : TempodSiteCfgFileCreator
    {
        private string _VerifyPwd = null;

        /// <summary>
        /// Tempod_1000
        /// </summary>
        /// <param name="verifyPwd">verifyPwd</param>
        public Tempod_1000(string verifyPwd)
        {
            _VerifyPwd = verifyPwd;
        }

        public override byte[] DeviceModel { get; set; }
        public override byte[] FireWare { get; set; }


        public override void ConfingPwd(ref byte[] datas, ConfigurationInfo setting)
        {
            // EnableAccessKeySetup is cast to bool, so it must be non-null here or the cast throws
            // InvalidOperationException. The string from Utils.SettingConfingPwd goes through
            // Utils.HexToByte before insertion.
            datas.Insert(0, 2, Utils.HexToByte(Utils.SettingConfingPwd(_VerifyPwd, setting.AccessKey, (bool)setting.EnableAccessKeySetup, setting.EnableAccessKey)));
        }

        public override void EnableRepeatStart(ref byte[] datas, ConfigurationInfo setting)
        {
            // true becomes 1, formatted as "01", and false as "00"; a null setting skips the
            // write.
            if (setting.EnableRepeatStart != null)
                datas.Insert(0, 14, Utils.HexToByte((setting.EnableRepeatStart.Value ? 1 : 0).ToString("x2")));
        }

        /// <summary>
        /// Writes eight zero bytes, as the note inside describes, without reading any setting.
        /// </summary>
        public override void AlarmFill(ref byte[] datas, int offset)
        {
            //  0x26，发送Tempod 1000 设备的区域1-6，报警开关、延时和报警方式 AA 26 00 10 AA 为固定头
            datas.Insert(2, 1, new byte[8]);
        }

        public override void PDFShow(ref byte[] datas, ConfigurationInfo setting)
        {
            // PDFDateFormat is always written: Convert.ToByte maps null to 0, turns 2 into byte 2,
            // and throws OverflowException outside 0–255.
            datas.Insert(10, 4, new byte[] { Convert.ToByte(setting.PDFDateFormat) });
            if (setting.PDFShowDataList != null)
                datas.Insert(10, 5, Utils.HexToByte((setting.PDFShowDataList.Value ? 1 : 0).ToString("x2")));
            if (setting.PDFShowDaily != null)
                datas.Insert(10, 6, Utils.HexToByte((setting.PDFShowDaily.Value ? 1 : 0).ToString("x2")));
            if (setting.PDFShowEvents != null)
                datas.Insert(10, 7, Utils.HexToByte((setting.PDFShowEvents.Value ? 1 : 0).ToString("x2")));
        }

        public override void UpLoad(ref byte[] datas, ConfigurationInfo setting)
        {
            // An empty UploadTarget writes 0 and any other non-null text writes 1.
            if (setting.UploadTarget != null)
                datas.Insert(10, 14, Utils.HexToByte(((setting.UploadTarget == "") ? 0 : 1).ToString("x2")));
            if (setting.UploadType != null)
            {
                // UploadType is cast to int and formatted as two hex digits, so 3 becomes "03".
                datas.Insert(10, 15, Utils.HexToByte(((int)setting.UploadType).ToString("x2")));
            }
        }

        public override void Gb2312(ref byte[] temp, ConfigurationInfo setting, string text)
        {
            if (setting.PDFLanguage == (int)PDFLanguage.CN)
            {
                var gb2312 = Encoding.GetEncoding("gb2312");
                temp = gb2312.GetBytes(text);
            }
        }
        /// <summary>
        /// 数据上传地址
        /// </summary>
        /// <param name="setting"></param>
        /// <param name="datas"></param>
        public override void Page5SetDatas(ConfigurationInfo setting, ref byte[] datas)
        {
            if (setting.UploadTarget != null)
            {
                //  数据上传地址
                var uploadTarget = System.Text.Encoding.ASCII.GetBytes(setting.UploadTarget);
                // The whole ASCII text is passed with no length cap, unlike the truncated ITAG
                // records; non-ASCII characters become '?'.
                datas.Insert(0, 0, uploadTarget);
            }
        }
    }
}
