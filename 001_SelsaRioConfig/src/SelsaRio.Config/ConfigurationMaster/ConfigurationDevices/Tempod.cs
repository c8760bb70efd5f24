/*
 * Defines one CfgFileCreator subclass per device model. Create finds each class by the
 * DeviceField.DeviceCode member name, so a class name must match that name exactly. Every class
 * except Tempod_90S takes the verify password in a string constructor and writes it through
 * Utils.SettingConfingPwd into page 1 from (0,2). The overrides mostly share the same bodies:
 * repeat start at (0,14), the report date format and data-list flag in row 10, an empty ProFileID,
 * and GB2312 text for Chinese reports, which changes the lengths that pages 3 and 4 store.
 * Tempod_1000X, built on TempodSiteCfgFileCreator, also writes extra report flags, a wider alarm
 * fill, upload fields and page 5 data.
 */
using System;
using System.Text;
using SelsaRio.Config.Common;

namespace SelsaRio.Config.ConfigurationMaster.ConfigurationDevices
{
    /// <summary>
    /// Tempod_1000X
    /// </summary>
    class Tempod_1000X : TempodSiteCfgFileCreator
    {
        /// <summary>
        /// Password handed over by Create, possibly null; only ConfingPwd reads it.
        /// </summary>
        private string _VerifyPwd;
        /// <summary>
        /// Because this string constructor exists, Create uses it and passes its verifyPwd
        /// argument.
        /// </summary>
        public Tempod_1000X(string verifyPwd)
        {
            this._VerifyPwd = verifyPwd;
        }

        /// <summary>
        /// Create sets this from the DeviceCode digits, and BuildPage places it in each page and in
        /// the MD5 input.
        /// </summary>
        public override byte[] DeviceModel
        {
            get;
            set;
        }

        public override byte[] FireWare
        {
            get;
            set;
        }


        /// <summary>
        /// EnableAccessKeySetup.Value throws when the flag is absent, so this model must carry it.
        /// The hex text returned by SettingConfingPwd becomes the bytes written from (0,2).
        /// </summary>
        public override void ConfingPwd(ref byte[] datas, ConfigurationInfo setting)
        {
            datas.Insert(0, 2, Utils.HexToByte(Utils.SettingConfingPwd(this._VerifyPwd, setting.AccessKey, setting.EnableAccessKeySetup.Value, setting.EnableAccessKey)));
        }

        /// <summary>
        /// A present flag becomes one byte, 01 for true or 00 for false, at (0,14). An absent flag
        /// leaves the 0xFF from NewDatas, which BuildPage2 writes out unchanged.
        /// </summary>
        public override void EnableRepeatStart(ref byte[] datas, ConfigurationInfo setting)
        {
            if (setting.EnableRepeatStart.HasValue)
                datas.Insert(0, 14, Utils.HexToByte((setting.EnableRepeatStart.Value ? 1 : 0).ToString("x2")));
        }

        /// <summary>
        /// Ignores offset and zeroes eight bytes of row 2 from column 1. Columns 1 to 8 therefore
        /// read 0, where CfgFileCreator.AlarmFill zeroes only five columns.
        /// </summary>
        public override void AlarmFill(ref byte[] datas, int offset)
        {
            datas.Insert(2, 1, new byte[8]);
        }

        /// <summary>
        /// The date format goes in as one byte at (10,4), followed by three optional flags. For
        /// example, PDFShowDataList true, PDFShowDaily null and PDFShowEvents false leave columns 5
        /// to 7 as 01, FF and 00.
        /// </summary>
        public override void PDFShow(ref byte[] datas, ConfigurationInfo setting)
        {
            datas.Insert(10, 4, new byte[] { Convert.ToByte(setting.PDFDateFormat) });
            if (setting.PDFShowDataList.HasValue)
                datas.Insert(10, 5, Utils.HexToByte((setting.PDFShowDataList.Value ? 1 : 0).ToString("x2")));
            if (setting.PDFShowDaily.HasValue)
                datas.Insert(10, 6, Utils.HexToByte((setting.PDFShowDaily.Value ? 1 : 0).ToString("x2")));
            if (setting.PDFShowEvents.HasValue)
                datas.Insert(10, 7, Utils.HexToByte((setting.PDFShowEvents.Value ? 1 : 0).ToString("x2")));
        }

        /// <summary>
        /// Moves the upload type from the base place (10,6), which PDFShow here fills with the
        /// daily flag just before UpLoad runs, to (10,15). UploadTarget adds a byte at (10,14): an
        /// empty string gives 00, any other text gives 01, and null leaves 0xFF.
        /// </summary>
        public override void UpLoad(ref byte[] datas, ConfigurationInfo setting)
        {
            if (setting.UploadTarget != null)
                datas.Insert(10, 14, Utils.HexToByte(((setting.UploadTarget == "" ? 0 : 1)).ToString("x2")));
            if (setting.UploadType.HasValue)
            {
                datas.Insert(10, 15, Utils.HexToByte(setting.UploadType.Value.ToString("x2")));
            }
        }

        /// <summary>
        /// Only a language equal to PDFLanguage.CN swaps the ASCII bytes for GB2312 bytes of the
        /// same text. BuildPage3 and BuildPage4 store the length of this array, so each Chinese
        /// character counts as its two encoded bytes.
        /// </summary>
        public override void Gb2312(ref byte[] temp, ConfigurationInfo setting, string text)
        {
            if (setting.PDFLanguage == (int)PDFLanguage.CN)
            {
                var GB2312Encoding = Encoding.GetEncoding("gb2312");
                temp = GB2312Encoding.GetBytes(text);
            }
        }

        /// <summary>
        /// Writes the target's ASCII bytes from the start of the page 5 buffer, where non-ASCII
        /// characters become '?'. A null target leaves the whole page at 0xFF.
        /// </summary>
        public override void Page5SetDatas(ConfigurationInfo setting, ref byte[] datas)
        {
            //请求设置项中包含设置目标网址
            if (setting.UploadTarget != null)
            {
                byte[] uploadTarget = Encoding.ASCII.GetBytes(setting.UploadTarget);
                datas.Insert(0, 0, uploadTarget);
            }
        }
    }

    /// <summary>
    /// Tempod_100X
    /// </summary>
    class Tempod_100X : CfgFileCreator
    {
        /// <summary>
        /// Read only by ConfingPwd.
        /// </summary>
        private string _VerifyPwd;
        /// <summary>
        /// Create finds this constructor and passes the verify password, even when it is null.
        /// </summary>
        public Tempod_100X(string verifyPwd)
        {
            this._VerifyPwd = verifyPwd;
        }

        /// <summary>
        /// This class does not override AlarmFill, LoggingModeSet, UpLoad or Page5SetDatas. It
        /// therefore gets the base five-byte zone fill, 0xFF at (0,13), the upload type at (10,6)
        /// and a page 5 of only 0xFF.
        /// </summary>
        public override byte[] DeviceModel
        {
            get;
            set;
        }

        public override byte[] FireWare
        {
            get;
            set;
        }

        /// <summary>
        /// Same access-key block as Tempod_1000X; it requires EnableAccessKeySetup and writes from
        /// (0,2).
        /// </summary>
        public override void ConfingPwd(ref byte[] datas, ConfigurationInfo setting)
        {
            datas.Insert(0, 2, Utils.HexToByte(Utils.SettingConfingPwd(_VerifyPwd, setting.AccessKey, setting.EnableAccessKeySetup.Value, setting.EnableAccessKey)));
        }

        /// <summary>
        /// True writes 01, false writes 00, and absent keeps 0xFF at (0,14).
        /// </summary>
        public override void EnableRepeatStart(ref byte[] datas, ConfigurationInfo setting)
        {
            if (setting.EnableRepeatStart.HasValue)
                datas.Insert(0, 14, Utils.HexToByte((setting.EnableRepeatStart.Value ? 1 : 0).ToString("x2")));
        }

        /// <summary>
        /// Writes only the date format and the data-list flag, which leaves (10,6) for the base
        /// UpLoad to fill with UploadType.
        /// </summary>
        public override void PDFShow(ref byte[] datas, ConfigurationInfo setting)
        {
            datas.Insert(10, 4, new byte[] { Convert.ToByte(setting.PDFDateFormat) });
            if (setting.PDFShowDataList.HasValue)
                datas.Insert(10, 5, Utils.HexToByte((setting.PDFShowDataList.Value ? 1 : 0).ToString("x2")));
        }

        /// <summary>
        /// Empty override, so (8,10) onward stays 0xFF whatever ProfileID the model holds.
        /// </summary>
        public override void ProFileID(ref byte[] datas, ConfigurationInfo setting)
        {
        }

        /// <summary>
        /// Any report language other than CN keeps the ASCII bytes that BuildPage3 and BuildPage4
        /// produced.
        /// </summary>
        public override void Gb2312(ref byte[] temp, ConfigurationInfo setting, string text)
        {
            if (setting.PDFLanguage == (int)PDFLanguage.CN)
            {
                var GB2312Encoding = Encoding.GetEncoding("gb2312");
                temp = GB2312Encoding.GetBytes(text);
            }
        }
    }


    /// <summary>
    /// Tempod_100XB
    /// </summary>
    class Tempod_100XB : CfgFileCreator
    {
        /// <summary>
        /// Same members and bodies as Tempod_100X; only the class name Create matches and the
        /// DeviceModel bytes it sets differ.
        /// </summary>
        private string _VerifyPwd;
        public Tempod_100XB(string verifyPwd)
        {
            this._VerifyPwd = verifyPwd;
        }

        public override byte[] DeviceModel
        {
            get;
            set;
        }

        public override byte[] FireWare
        {
            get;
            set;
        }

        public override void ConfingPwd(ref byte[] datas, ConfigurationInfo setting)
        {
            // With EnableAccessKeySetup null, .Value throws InvalidOperationException and
            // BuildPage1 produces no page.
            datas.Insert(0, 2, Utils.HexToByte(Utils.SettingConfingPwd(_VerifyPwd, setting.AccessKey, setting.EnableAccessKeySetup.Value, setting.EnableAccessKey)));
        }

        public override void EnableRepeatStart(ref byte[] datas, ConfigurationInfo setting)
        {
            // For example, EnableRepeatStart false gives 0.ToString("x2"), which is "00", so
            // (0,14) holds the byte 00.
            if (setting.EnableRepeatStart.HasValue)
                datas.Insert(0, 14, Utils.HexToByte((setting.EnableRepeatStart.Value ? 1 : 0).ToString("x2")));
        }

        public override void PDFShow(ref byte[] datas, ConfigurationInfo setting)
        {
            // With PDFShowDataList false, (10,5) holds 00; with it absent, the byte keeps 0xFF.
            datas.Insert(10, 4, new byte[] { Convert.ToByte(setting.PDFDateFormat) });
            if (setting.PDFShowDataList.HasValue)
                datas.Insert(10, 5, Utils.HexToByte((setting.PDFShowDataList.Value ? 1 : 0).ToString("x2")));
        }

        /// <summary>
        /// Leaves the profile bytes at 0xFF instead of the base ASCII write.
        /// </summary>
        public override void ProFileID(ref byte[] datas, ConfigurationInfo setting)
        {
        }

        public override void Gb2312(ref byte[] temp, ConfigurationInfo setting, string text)
        {
            // Non-CN languages keep ASCII, where characters outside ASCII have already become '?'.
            if (setting.PDFLanguage == (int)PDFLanguage.CN)
            {
                var GB2312Encoding = Encoding.GetEncoding("gb2312");
                temp = GB2312Encoding.GetBytes(text);
            }
        }
    }

    /// <summary>
    /// Tempod_200X
    /// </summary>
    class Tempod_200X : CfgFileCreator
    {
        /// <summary>
        /// Verify password, kept only for the access-key block in page 1.
        /// </summary>
        private string _VerifyPwd;

        /// <summary>
        /// The string signature is what makes Create pass verifyPwd here.
        /// </summary>
        public Tempod_200X(string verifyPwd)
        {
            this._VerifyPwd = verifyPwd;
        }

        public override byte[] DeviceModel
        {
            get;
            set;
        }

        public override byte[] FireWare
        {
            get;
            set;
        }

        public override void ConfingPwd(ref byte[] datas, ConfigurationInfo setting)
        {
            // Writes the access-key block from column 2 of row 0, right after the page 1 timezone.
            datas.Insert(0, 2, Utils.HexToByte(Utils.SettingConfingPwd(_VerifyPwd, setting.AccessKey, setting.EnableAccessKeySetup.Value, setting.EnableAccessKey)));
        }

        public override void EnableRepeatStart(ref byte[] datas, ConfigurationInfo setting)
        {
            // Only a present flag writes (0,14); BuildPage2 calls this after LoggingModeSet and
            // before the stop-button byte at (0,15).
            if (setting.EnableRepeatStart.HasValue)
                datas.Insert(0, 14, Utils.HexToByte((setting.EnableRepeatStart.Value ? 1 : 0).ToString("x2")));
        }

        public override void PDFShow(ref byte[] datas, ConfigurationInfo setting)
        {
            // The date format byte at (10,4) precedes the data-list flag at (10,5).
            datas.Insert(10, 4, new byte[] { Convert.ToByte(setting.PDFDateFormat) });
            if (setting.PDFShowDataList.HasValue)
                datas.Insert(10, 5, Utils.HexToByte((setting.PDFShowDataList.Value ? 1 : 0).ToString("x2")));
        }

        /// <summary>
        /// No profile ID is written for this model.
        /// </summary>
        public override void ProFileID(ref byte[] datas, ConfigurationInfo setting)
        {
        }

        public override void Gb2312(ref byte[] temp, ConfigurationInfo setting, string text)
        {
            // With CN, two Chinese characters give four GB2312 bytes, and pages 3 and 4 store the
            // length byte 4.
            if (setting.PDFLanguage == (int)PDFLanguage.CN)
            {
                var GB2312Encoding = Encoding.GetEncoding("gb2312");
                temp = GB2312Encoding.GetBytes(text);
            }
        }
    }


    /// <summary>
    /// Tempod_200XB
    /// </summary>
    class Tempod_200XB : CfgFileCreator
    {
        /// <summary>
        /// Same overrides and bodies as Tempod_100X.
        /// </summary>
        private string _VerifyPwd;

        public Tempod_200XB(string verifyPwd)
        {
            this._VerifyPwd = verifyPwd;
        }

        /// <summary>
        /// Filled by Create before any page is built, since BuildPage reads it for every page.
        /// </summary>
        public override byte[] DeviceModel
        {
            get;
            set;
        }

        public override byte[] FireWare
        {
            get;
            set;
        }

        public override void ConfingPwd(ref byte[] datas, ConfigurationInfo setting)
        {
            // Needs EnableAccessKeySetup to have a value, just like the other models that take a
            // password.
            datas.Insert(0, 2, Utils.HexToByte(Utils.SettingConfingPwd(_VerifyPwd, setting.AccessKey, setting.EnableAccessKeySetup.Value, setting.EnableAccessKey)));
        }

        public override void EnableRepeatStart(ref byte[] datas, ConfigurationInfo setting)
        {
            // Absent means the byte at (0,14) stays 0xFF.
            if (setting.EnableRepeatStart.HasValue)
                datas.Insert(0, 14, Utils.HexToByte((setting.EnableRepeatStart.Value ? 1 : 0).ToString("x2")));
        }

        public override void PDFShow(ref byte[] datas, ConfigurationInfo setting)
        {
            // Columns 6 onward of row 10 are left for the base UpLoad and stay 0xFF when no upload
            // type is set.
            datas.Insert(10, 4, new byte[] { Convert.ToByte(setting.PDFDateFormat) });
            if (setting.PDFShowDataList.HasValue)
                datas.Insert(10, 5, Utils.HexToByte((setting.PDFShowDataList.Value ? 1 : 0).ToString("x2")));
        }

        public override void ProFileID(ref byte[] datas, ConfigurationInfo setting)
        {
        }

        /// <summary>
        /// Replaces the array only for CN, and the caller's length byte follows the new array.
        /// </summary>
        public override void Gb2312(ref byte[] temp, ConfigurationInfo setting, string text)
        {
            if (setting.PDFLanguage == (int)PDFLanguage.CN)
            {
                var GB2312Encoding = Encoding.GetEncoding("gb2312");
                temp = GB2312Encoding.GetBytes(text);
            }
        }
    }

    /// <summary>
    /// Tempod_20B
    /// </summary>
    class Tempod_20B : CfgFileCreator
    {
        /// <summary>
        /// The password comes from Create's verifyPwd argument.
        /// </summary>
        private string _VerifyPwd;

        /// <summary>
        /// A string constructor, so Create calls it with verifyPwd.
        /// </summary>
        public Tempod_20B(string verifyPwd)
        {
            this._VerifyPwd = verifyPwd;
        }

        public override byte[] DeviceModel
        {
            get;
            set;
        }

        public override byte[] FireWare
        {
            get;
            set;
        }

        public override void ConfingPwd(ref byte[] datas, ConfigurationInfo setting)
        {
            // The block from (0,2) comes from SettingConfingPwd given the password, access key and
            // both access-key flags.
            datas.Insert(0, 2, Utils.HexToByte(Utils.SettingConfingPwd(_VerifyPwd, setting.AccessKey, setting.EnableAccessKeySetup.Value, setting.EnableAccessKey)));
        }

        public override void EnableRepeatStart(ref byte[] datas, ConfigurationInfo setting)
        {
            // True writes 01 and false writes 00 at (0,14).
            if (setting.EnableRepeatStart.HasValue)
                datas.Insert(0, 14, Utils.HexToByte((setting.EnableRepeatStart.Value ? 1 : 0).ToString("x2")));
        }

        public override void PDFShow(ref byte[] datas, ConfigurationInfo setting)
        {
            // Row 10 gets the date format at column 4 and, when set, the data-list flag at column
            // 5.
            datas.Insert(10, 4, new byte[] { Convert.ToByte(setting.PDFDateFormat) });
            if (setting.PDFShowDataList.HasValue)
                datas.Insert(10, 5, Utils.HexToByte((setting.PDFShowDataList.Value ? 1 : 0).ToString("x2")));
        }

        /// <summary>
        /// The empty body keeps the base ProfileID out of page 2.
        /// </summary>
        public override void ProFileID(ref byte[] datas, ConfigurationInfo setting)
        {
        }

        public override void Gb2312(ref byte[] temp, ConfigurationInfo setting, string text)
        {
            // The GB2312 bytes replace the ASCII ones only when the report language is CN.
            if (setting.PDFLanguage == (int)PDFLanguage.CN)
            {
                var GB2312Encoding = Encoding.GetEncoding("gb2312");
                temp = GB2312Encoding.GetBytes(text);
            }
        }
    }

    /// <summary>
    /// Tempod_30
    /// </summary>
    class Tempod_30 : CfgFileCreator
    {
        /// <summary>
        /// Kept for ConfingPwd, the only member that reads it.
        /// </summary>
        private string _VerifyPwd;

        /// <summary>
        /// Matched by Create's check for a (string) constructor.
        /// </summary>
        public Tempod_30(string verifyPwd)
        {
            this._VerifyPwd = verifyPwd;
        }

        public override byte[] DeviceModel
        {
            get;
            set;
        }

        public override byte[] FireWare
        {
            get;
            set;
        }


        public override void ConfingPwd(ref byte[] datas, ConfigurationInfo setting)
        {
            // As in the other password models, a missing EnableAccessKeySetup throws before any
            // bytes are written.
            datas.Insert(0, 2, Utils.HexToByte(Utils.SettingConfingPwd(_VerifyPwd, setting.AccessKey, setting.EnableAccessKeySetup.Value, setting.EnableAccessKey)));
        }

        public override void EnableRepeatStart(ref byte[] datas, ConfigurationInfo setting)
        {
            // The flag becomes a single byte through its two-digit hex text.
            if (setting.EnableRepeatStart.HasValue)
                datas.Insert(0, 14, Utils.HexToByte((setting.EnableRepeatStart.Value ? 1 : 0).ToString("x2")));
        }

        public override void PDFShow(ref byte[] datas, ConfigurationInfo setting)
        {
            // The date format is written as one raw byte; the data-list flag is written only when
            // present.
            datas.Insert(10, 4, new byte[] { Convert.ToByte(setting.PDFDateFormat) });
            if (setting.PDFShowDataList.HasValue)
                datas.Insert(10, 5, Utils.HexToByte((setting.PDFShowDataList.Value ? 1 : 0).ToString("x2")));
        }

        /// <summary>
        /// (8,10) onward stays 0xFF for this model.
        /// </summary>
        public override void ProFileID(ref byte[] datas, ConfigurationInfo setting)
        {
        }

        public override void Gb2312(ref byte[] temp, ConfigurationInfo setting, string text)
        {
            // CN switches both the trip note and the report title to GB2312, since BuildPage3 and
            // BuildPage4 both call this hook.
            if (setting.PDFLanguage == (int)PDFLanguage.CN)
            {
                var GB2312Encoding = Encoding.GetEncoding("gb2312");
                temp = GB2312Encoding.GetBytes(text);
            }
        }
    }

    /// <summary>
    /// Tempod_50X
    /// </summary>
    class Tempod_50X : CfgFileCreator
    {
        /// <summary>
        /// Verify password from Create.
        /// </summary>
        private string _VerifyPwd;

        /// <summary>
        /// Create passes verifyPwd here because this constructor takes a string.
        /// </summary>
        public Tempod_50X(string verifyPwd)
        {
            this._VerifyPwd = verifyPwd;
        }

        public override byte[] DeviceModel
        {
            get;
            set;
        }

        public override byte[] FireWare
        {
            get;
            set;
        }

        public override void ConfingPwd(ref byte[] datas, ConfigurationInfo setting)
        {
            // Writes the access-key block from (0,2).
            datas.Insert(0, 2, Utils.HexToByte(Utils.SettingConfingPwd(_VerifyPwd, setting.AccessKey, setting.EnableAccessKeySetup.Value, setting.EnableAccessKey)));
        }

        public override void EnableRepeatStart(ref byte[] datas, ConfigurationInfo setting)
        {
            // An absent EnableRepeatStart leaves (0,14) at 0xFF.
            if (setting.EnableRepeatStart.HasValue)
                datas.Insert(0, 14, Utils.HexToByte((setting.EnableRepeatStart.Value ? 1 : 0).ToString("x2")));
        }

        public override void PDFShow(ref byte[] datas, ConfigurationInfo setting)
        {
            // The base UpLoad puts UploadType at (10,6), right after these two columns.
            datas.Insert(10, 4, new byte[] { Convert.ToByte(setting.PDFDateFormat) });
            if (setting.PDFShowDataList.HasValue)
                datas.Insert(10, 5, Utils.HexToByte((setting.PDFShowDataList.Value ? 1 : 0).ToString("x2")));
        }

        /// <summary>
        /// Suppresses the base ProfileID write.
        /// </summary>
        public override void ProFileID(ref byte[] datas, ConfigurationInfo setting)
        {
        }

        public override void Gb2312(ref byte[] temp, ConfigurationInfo setting, string text)
        {
            // Only CN changes the encoding; every other language stores ASCII.
            if (setting.PDFLanguage == (int)PDFLanguage.CN)
            {
                var GB2312Encoding = Encoding.GetEncoding("gb2312");
                temp = GB2312Encoding.GetBytes(text);
            }
        }
    }


    /// <summary>
    /// Tempod_50XB
    /// </summary>
    class Tempod_50XB : CfgFileCreator
    {
        /// <summary>
        /// Password kept for ConfingPwd.
        /// </summary>
        private string _VerifyPwd;

        /// <summary>
        /// Create calls this string constructor with verifyPwd.
        /// </summary>
        public Tempod_50XB(string verifyPwd)
        {
            this._VerifyPwd = verifyPwd;
        }

        public override byte[] DeviceModel
        {
            get;
            set;
        }

        public override byte[] FireWare
        {
            get;
            set;
        }

        public override void ConfingPwd(ref byte[] datas, ConfigurationInfo setting)
        {
            // Requires EnableAccessKeySetup to have a value.
            datas.Insert(0, 2, Utils.HexToByte(Utils.SettingConfingPwd(_VerifyPwd, setting.AccessKey, setting.EnableAccessKeySetup.Value, setting.EnableAccessKey)));
        }

        public override void EnableRepeatStart(ref byte[] datas, ConfigurationInfo setting)
        {
            // 01 for true, 00 for false, and 0xFF when the flag is absent.
            if (setting.EnableRepeatStart.HasValue)
                datas.Insert(0, 14, Utils.HexToByte((setting.EnableRepeatStart.Value ? 1 : 0).ToString("x2")));
        }

        public override void PDFShow(ref byte[] datas, ConfigurationInfo setting)
        {
            // Same row 10 layout as the other models that share this body.
            datas.Insert(10, 4, new byte[] { Convert.ToByte(setting.PDFDateFormat) });
            if (setting.PDFShowDataList.HasValue)
                datas.Insert(10, 5, Utils.HexToByte((setting.PDFShowDataList.Value ? 1 : 0).ToString("x2")));
        }

        /// <summary>
        /// No ProfileID bytes are written.
        /// </summary>
        public override void ProFileID(ref byte[] datas, ConfigurationInfo setting)
        {
        }


        /// <summary>
        /// The GB2312 length, not the character count, ends up in the page 3 and page 4 length
        /// bytes.
        /// </summary>
        public override void Gb2312(ref byte[] temp, ConfigurationInfo setting, string text)
        {
            if (setting.PDFLanguage == (int)PDFLanguage.CN)
            {
                var GB2312Encoding = Encoding.GetEncoding("gb2312");
                temp = GB2312Encoding.GetBytes(text);
            }
        }
    }

    /// <summary>
    /// Tempod_80S
    /// </summary>
    class Tempod_80S : CfgFileCreator
    {
        /// <summary>
        /// Password handed in by Create.
        /// </summary>
        private string _VerifyPwd;

        /// <summary>
        /// A string constructor, so Create uses it.
        /// </summary>
        public Tempod_80S(string verifyPwd)
        {
            this._VerifyPwd = verifyPwd;
        }

        public override byte[] DeviceModel
        {
            get;
            set;
        }

        public override byte[] FireWare
        {
            get;
            set;
        }

        public override void ConfingPwd(ref byte[] datas, ConfigurationInfo setting)
        {
            // Same access-key block at (0,2) as the other password models.
            datas.Insert(0, 2, Utils.HexToByte(Utils.SettingConfingPwd(_VerifyPwd, setting.AccessKey, setting.EnableAccessKeySetup.Value, setting.EnableAccessKey)));
        }

        public override void EnableRepeatStart(ref byte[] datas, ConfigurationInfo setting)
        {
            // Writes the repeat-start byte only when the model sets it.
            if (setting.EnableRepeatStart.HasValue)
                datas.Insert(0, 14, Utils.HexToByte((setting.EnableRepeatStart.Value ? 1 : 0).ToString("x2")));
        }

        public override void PDFShow(ref byte[] datas, ConfigurationInfo setting)
        {
            // Date format at (10,4) and the optional data-list flag at (10,5).
            datas.Insert(10, 4, new byte[] { Convert.ToByte(setting.PDFDateFormat) });
            if (setting.PDFShowDataList.HasValue)
                datas.Insert(10, 5, Utils.HexToByte((setting.PDFShowDataList.Value ? 1 : 0).ToString("x2")));
        }

        /// <summary>
        /// The profile bytes stay 0xFF.
        /// </summary>
        public override void ProFileID(ref byte[] datas, ConfigurationInfo setting)
        {
        }


        /// <summary>
        /// CN selects GB2312; any other language keeps ASCII.
        /// </summary>
        public override void Gb2312(ref byte[] temp, ConfigurationInfo setting, string text)
        {
            if (setting.PDFLanguage == (int)PDFLanguage.CN)
            {
                var GB2312Encoding = Encoding.GetEncoding("gb2312");
                temp = GB2312Encoding.GetBytes(text);
            }
        }
    }

    /// <summary>
    /// Tempod_90S
    /// </summary>    
    class Tempod_90S : CfgFileCreator
    {
        /// <summary>
        /// This class has no constructor taking a string, so Create builds it with the
        /// parameterless one and verifyPwd is not used. It also has no ConfingPwd override, so the
        /// base hook writes nothing and page 1 keeps 0xFF from column 2.
        /// </summary>
        public override byte[] DeviceModel
        {
            get;
            set;
        }

        public override byte[] FireWare
        {
            get;
            set;
        }


        /// <summary>
        /// Same repeat-start byte at (0,14) as the other models.
        /// </summary>
        public override void EnableRepeatStart(ref byte[] datas, ConfigurationInfo setting)
        {
            if (setting.EnableRepeatStart.HasValue)
                datas.Insert(0, 14, Utils.HexToByte((setting.EnableRepeatStart.Value ? 1 : 0).ToString("x2")));
        }

        public override void PDFShow(ref byte[] datas, ConfigurationInfo setting)
        {
            // Writes only the date format and the data-list flag, which leaves (10,6) to the base
            // UpLoad.
            datas.Insert(10, 4, new byte[] { Convert.ToByte(setting.PDFDateFormat) });
            if (setting.PDFShowDataList.HasValue)
                datas.Insert(10, 5, Utils.HexToByte((setting.PDFShowDataList.Value ? 1 : 0).ToString("x2")));
        }

        /// <summary>
        /// No profile ID is written for this model either.
        /// </summary>
        public override void ProFileID(ref byte[] datas, ConfigurationInfo setting)
        {
        }


        /// <summary>
        /// For CN, the GB2312 bytes replace the ASCII ones before the length is stored.
        /// </summary>
        public override void Gb2312(ref byte[] temp, ConfigurationInfo setting, string text)
        {
            if (setting.PDFLanguage == (int)PDFLanguage.CN)
            {
                var GB2312Encoding = Encoding.GetEncoding("gb2312");
                temp = GB2312Encoding.GetBytes(text);
            }
        }
    }
}
