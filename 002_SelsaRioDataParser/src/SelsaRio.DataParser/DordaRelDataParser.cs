/*
 * Reads data-logger trip records from a PDF file or a JSON string, checks that they are authentic
 * and complete, and converts them into a DataMaster. The result is wrapped in a DordaRelDataResult
 * that carries a status flag, a numeric error code and a message. Reader first compares the PDF's
 * encryption owner hash with a fixed byte table. It then takes one of two paths: an embedded
 * attachment whose ECDSA secp256k1 signature is checked against a list of allowed public keys, or
 * a raw-text path that locates a data stream and compares its MD5 with text printed on a page.
 * Both paths, and ReaderByStr, end in ConvertModel, which validates fields in a fixed order and
 * reports the first failure as an error code. Errors reach the caller as codes rather than
 * exceptions: IOException becomes 113 and any other exception becomes 109.
 */
using DevExpress.Pdf;
using Newtonsoft.Json;
using Org.BouncyCastle.Asn1.Sec;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Crypto.Signers;
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using SelsaRio.Config;
using SelsaRio.DataParser.Common;
using static SelsaRio.DataParser.Common.EnumType;
using RunStatus = SelsaRio.Config.Common.RunStatus;
using TempUnit = SelsaRio.Config.Common.TempUnit;
using SelsaRio.DataParser.Json;

namespace SelsaRio.DataParser
{
    /// <summary>
    /// Holds no per-call state: each public method builds and returns its own result object, and
    /// the only fields are static readonly.
    /// </summary>
    public class DordaRelDataParser
    {
        /// <summary>
        /// Expected owner password hash of the PDF encryption dictionary, compared byte by byte in
        /// Reader; a different length or any differing byte gives error 103.
        /// </summary>
        private static readonly byte[] _ovalue = new byte[] { 67, 7, 196, 131, 151, 233, 90, 57, 240, 95, 60, 247, 87, 4, 6, 128, 38, 79, 140, 5, 102, 235, 73, 184, 44, 103, 227, 159, 11, 214, 92, 236 };

        private static readonly object Lock1 = new Object();

        /// <summary>
        /// Entry point for PDF files. It returns 114 when the PDF has no encryption info and 103
        /// when the owner hash differs. Otherwise it dispatches on whether the document has file
        /// attachments, and the chosen reader's result is returned unchanged.
        /// </summary>
        public DordaRelDataResult Reader(string path)
        {
            DordaRelDataResult result = new DordaRelDataResult();
            FileStream fs = null;
            string text = string.Empty;
            StreamReader reader = null;
            try
            {
                // FileShare.ReadWrite lets the file be opened even while another handle has it
                // open for writing.
                fs = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                reader = new StreamReader(fs, Encoding.UTF8);
                // The whole file is kept as a UTF-8 string because ReadPdfText searches it for
                // "trailer" and object markers instead of parsing the PDF.
                text = reader.ReadToEnd();

                #region 验证头文件 ver1.3
                //获取文件头
                PdfDocumentObject doc = new PdfDocumentObject(fs, null);
                // Reaches the encryption info through the catalog's collection; a null value means
                // the PDF is not encrypted and is rejected with 114.
                PdfEncryptionInfoObject encryption = ((PdfModelObject)doc.Catalog).Collection.Encryption;
                if (encryption == null)
                {
                    result.Status = false;
                    result.ErrorCode = 114;
                    return result;
                }

                //通过反射获取ownerPasswordHash
                Type encryptionType = encryption.GetType();
                string fieldName = "ownerPasswordHash";

                // The hash is read through reflection, with both public and non-public instance
                // fields allowed; if the field is not found, field is null and GetValue throws,
                // which ends in error 109.
                FieldInfo field = encryptionType.GetField(fieldName, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                //获取实例值
                byte[] ovalue = (byte[])field.GetValue(encryption);

                // The length is checked first so that the loop below can index ovalue with the
                // same bound as _ovalue.
                if (ovalue.Length != _ovalue.Length)
                {
                    result.Status = false;
                    result.ErrorCode = 103;
                    return result;
                }
                for (int i = 0; i < _ovalue.Length; i++)
                {
                    if (_ovalue[i] != ovalue[i])
                    {
                        result.Status = false;
                        result.ErrorCode = 103;
                        return result;
                    }
                }

                // A document with at least one file attachment goes to the signed-JSON path; one
                // without attachments goes to the text and MD5 path.
                bool isAccess = false;
                using (PdfDocumentProcessor docP = new PdfDocumentProcessor())
                {
                    docP.LoadDocument(fs);
                    isAccess = docP.Document.FileAttachments.Count() > 0;
                }

                if (isAccess)
                {
                    // The finally block below still runs after this return and closes fs and
                    // reader.
                    result = ReadPdfAttachment(fs);
                    return result;
                }
                else
                {
                    // fs and reader are handed over and closed by ReadPdfText's own finally block;
                    // this method's finally then closes them again.
                    result = ReadPdfText(path, fs, reader, text);
                    return result;
                }
                #endregion
            }
            catch (IOException ioe)
            {
                // IOException, which includes a missing or locked file, is reported separately
                // from other failures as 113.
                result.Status = false;
                result.ErrorCode = 113;
                result.DataInfo = null;
                result.ErrorMessage = ioe.Message;
            }
            catch (Exception e)
            {
                // Any other failure, such as a parse error or a null reference on malformed
                // content, is reported as 109 with the exception text.
                result.Status = false;
                result.ErrorCode = 109;
                result.DataInfo = null;
                result.ErrorMessage = e.Message;
            }
            finally
            {
                // Runs on every exit path, including the early returns for codes 114 and 103.
                if (fs != null)
                {
                    fs.Close(); fs.Dispose();
                }
                if (reader != null)
                {
                    reader.Close(); reader.Dispose();
                }
            }

            return result;
        }

        /// <summary>
        /// Verifies a PDF that carries its data as a JSON attachment. It reads the first attachment
        /// as UTF-8 JSON and requires the embedded public key to be one of the allowed keys (115).
        /// It then checks the ECDSA signature over the SHA-256 of the re-serialized TpsRaw (111).
        /// Only then does it convert that same TpsRaw text through ConvertModel, passing the ECDSA
        /// block so the signature fields are copied into the model.
        /// </summary>
        private DordaRelDataResult ReadPdfAttachment(FileStream fileStream)
        {
            DordaRelDataResult result = new DordaRelDataResult();
            try
            {
                string jsonStr = "";
                using (PdfDocumentProcessor docP = new PdfDocumentProcessor())
                {
                    docP.LoadDocument(fileStream);
                    var fss = docP.Document.FileAttachments;
                    // Only the first attachment is read; Reader calls this only when the count is
                    // above zero, and with no attachment FirstOrDefault yields null and .Data
                    // throws, which becomes error 109.
                    var data = fss.FirstOrDefault().Data;
                    jsonStr = Encoding.UTF8.GetString(data);
                }
                // The attachment JSON must deserialize into PdfAttachModel with TpsRaw and ECDSA
                // members; a missing ECDSA block makes the next access throw, which becomes 109.
                var completeJsonModel = JsonConvert.DeserializeObject<PdfAttachModel>(jsonStr);

                #region 验证公开密钥ver1.5
                // Each allowed key is 128 hex characters, which is 64 bytes holding the x and y
                // coordinates of a secp256k1 point without the leading prefix byte.
                string[] publicKeys = new string[]
                {
                    "822D4F63D60B809CA4757496D0BD9BD9231AE8DD3EC08088E983A0CFDA2523CA790A7F45E8499E73E781D2DE44AA10A89621A39D855B9751AE4ADB41CD29C4E2",
                    "1C3EC03575424196C6EA9200565092E517C98B30399652EC16935376BE5B12AE49CFEA86CCE710B79AA4B3DAF681222E42A1D233DE5C3049F8B214EE518A976D",
                    "D6909DEBAE2BB15DD636C30B968E807CD497CDC4C76648009122988BBCD267578C4282E0EA629D711255C7A90B4F2DD453E0D0457A1AE202071A682FC39923AD",
                    "11C843BC3329D65D4E27516A118201072DE3AF1CCCA97B6FF68AD708797AB9AEBF5688700AFDC07BC707A31EA52BC111466D6C871ACD853BFEE80AB1124E3837"
                };
                //公钥
                string pubKey = completeJsonModel.ECDSA.PubKey;
                // Contains is an exact, case-sensitive string comparison, so the key must appear
                // exactly as listed, in the same letter case; a null key is also not found and
                // gives 115.
                if(!publicKeys.Contains(pubKey))
                {
                    result.Status = false;
                    result.ErrorCode = 115;
                    return result;
                }
                #endregion

                #region 验签
                //获取椭圆曲线参数,这里使用secp256k1椭圆曲线
                var curveType = SecNamedCurves.GetByName("secp256k1");
                //创建椭圆曲线对象
                var ecDomainParameters = new ECDomainParameters(curveType.Curve, curveType.G, curveType.N, curveType.H);
                //前缀 + 公钥x、y坐标
                var pubkey_bytes = ToByteArray("04" + pubKey);
                // Prefixing "04" forms the uncompressed SEC point encoding (65 bytes); DecodePoint
                // throws if the bytes are not a point on the curve, and that ends in error 109.
                ECPublicKeyParameters Q = new ECPublicKeyParameters("ECDSA", curveType.G.Curve.DecodePoint(pubkey_bytes), ecDomainParameters);

                // The signed message is rebuilt by serializing TpsRaw again, so verification
                // succeeds only if Json.NET reproduces the signer's text exactly, including
                // property order and formatting. The same string is later passed to ConvertModel,
                // so the converted data is the text that was verified.
                string strRaw = JsonConvert.SerializeObject(completeJsonModel.TpsRaw);
                // The hash covers the bytes from Encoding.Default, so the signer must have encoded
                // the text the same way; text that differs from UTF-8 only in non-ASCII characters
                // would hash differently.
                var msg = System.Text.Encoding.Default.GetBytes(strRaw);

                //计算hash
                var sha256 = System.Security.Cryptography.SHA256.Create();
                // A 32-byte SHA-256 digest is what the ECDSA check compares against.
                var hash = sha256.ComputeHash(msg);

                //要验签的内容
                byte[] r = ToByteArray(completeJsonModel.ECDSA.R);
                // R and S arrive as hex strings; ToByteArray throws on odd-length or non-hex
                // input, which becomes error 109.
                byte[] s = ToByteArray(completeJsonModel.ECDSA.S);

                // Sign value 1 reads the bytes as an unsigned magnitude, so a leading byte of 0x80
                // or above is not taken as a negative number.
                var rr = new Org.BouncyCastle.Math.BigInteger(1, r);
                var ss = new Org.BouncyCastle.Math.BigInteger(1, s);
                var eCDSASigner = new ECDsaSigner();

                // false puts the signer into verification mode with the public key Q.
                eCDSASigner.Init(false, Q);
                //验签
                if (eCDSASigner.VerifySignature(hash, rr, ss))
                {
                    // Status, code and message from ConvertModel pass through unchanged, so a
                    // correctly signed file can still fail with a 2xx validation code.
                    var dataMaster = ConvertModel(strRaw, out bool status, out int? errorCode, out string errorMessage, DataSource.Client, completeJsonModel.ECDSA);
                    result.Status = status;
                    result.ErrorCode = errorCode;
                    result.DataInfo = dataMaster;
                    result.ErrorMessage = errorMessage;
                }
                else
                {
                    result.Status = false;
                    // 111 means the key is on the allowed list but the signature does not match
                    // the hash of TpsRaw.
                    result.ErrorCode = 111;
                }
                #endregion
            }
            catch (IOException ioe)
            {
                result.Status = false;
                result.ErrorCode = 113;
                result.DataInfo = null;
                result.ErrorMessage = ioe.Message;
            }
            catch (Exception e)
            {
                result.Status = false;
                result.ErrorCode = 109;
                result.DataInfo = null;
                result.ErrorMessage = e.Message;
            }
            return result;
        }

        /// <summary>
        /// Verifies a PDF without attachments by string searches over the raw file. It requires
        /// exactly one trailer (101) and exactly one definition of the object named by /Encrypt
        /// (102). It then finds object 1 and its /Data reference (104, 105, 107) and cuts the
        /// referenced stream out of the hex form of the file. The MD5 of those bytes must appear in
        /// the page text (108). The bytes are then decoded back to text and converted by
        /// ConvertModel without signature fields.
        /// </summary>
        private DordaRelDataResult ReadPdfText(string path, FileStream fs, StreamReader sr, string text)
        {
            DordaRelDataResult result = new DordaRelDataResult();
            StringBuilder sbr = new StringBuilder();
            string jsonStr = "";
            BinaryReader bReader = null;
            MD5CryptoServiceProvider md5 = null;
            try
            {
                string fileContent = text;//读去文件全部内容

                #region 验证文件完整性
                // Rewinds because the StreamReader in Reader has already read fs to its end.
                fs.Seek(0, SeekOrigin.Begin);
                // Disposing this BinaryReader at the end of the block also closes fs, which is why
                // the page check further down reopens the file by path.
                using (bReader = new BinaryReader(fs, Encoding.UTF8))
                {
                    // The (int) cast limits the readable file size to int.MaxValue bytes.
                    byte[] bContent = bReader.ReadBytes((int)fs.Length);
                    // The slicing below treats dataStr as two hex characters per byte, and it is
                    // searched with the uppercase hex markers declared further down.
                    string dataStr = bContent.ToHexString(); //hex编码

                    //一此校验步骤
                    int count = Regex.Matches(fileContent, "trailer").Count;
                    // Exactly one "trailer" is accepted; no trailer, or a second one such as an
                    // incremental update would append, gives 101.
                    if (count != 1)
                    {
                        result.ErrorCode = 101;
                        result.Status = false;
                        return result;
                    }

                    #region 读取对对象的索引
                    // Skips past "trailer" plus the length of "trailer\r\n <<" (13 characters),
                    // whatever characters actually follow the keyword.
                    var index = fileContent.Substring(fileContent.IndexOf("trailer") + "trailer\r\n <<".Length);
                    // Worked example: for the trailer text "/Encrypt 10 0 R", dataS starts " 10 0
                    // R", the text before " R" is " 10 0", and adding " obj" and trimming gives
                    // "10 0 obj".
                    var dataS = index.Substring(index.IndexOf("/Encrypt") + "/Encrypt".Length);
                    var dataValue = dataS.Substring(0, dataS.IndexOf(" R")) + " obj";
                    dataValue = dataValue.Trim();//10 0 obj指定加密内容对应的对象
                    #endregion

                    //二次校验步骤
                    string regexMatch = @"(?<!\w)" + dataValue + @"\b";
                    count = Regex.Matches(fileContent, regexMatch).Count;
                    if (count != 1)
                    {
                        result.ErrorCode = 102;
                        result.Status = false;
                        return result;
                    }

                    string regDataInfo = "";
                    int ind = 0;

                    #region 读取文档对象
                    // The document object is taken as the text between the first "1 0 obj" and the
                    // next "endobj"; 104 is returned if the header is missing and 105 if the end
                    // is missing.
                    ind = fileContent.IndexOf("1 0 obj");
                    if (ind == -1)
                    {
                        result.ErrorCode = 104;
                        result.Status = false;
                        return result;
                    }
                    regDataInfo = fileContent.Substring(ind + "1 0 obj".Length);
                    ind = regDataInfo.IndexOf("endobj");
                    if (ind == -1)
                    {
                        result.ErrorCode = 105;
                        result.Status = false;
                        return result;
                    }
                    regDataInfo = regDataInfo.Substring(0, ind);
                    #endregion

                    #region 读取存储数据对象标识
                    // Worked example: if object 1 contains "/Data 12 0 R", the text between
                    // "/Data" and " 0 R" is " 12", which becomes "12 0 obj" below; 107 is returned
                    // if no " 0 R" follows.
                    ind = regDataInfo.IndexOf("/Data");
                    regDataInfo = regDataInfo.Substring(ind + "/Data".Length);
                    ind = regDataInfo.IndexOf(" 0 R");
                    if (ind == -1)
                    {
                        result.ErrorCode = 107;
                        result.Status = false;
                        return result;
                    }
                    regDataInfo = regDataInfo.Substring(0, ind);
                    #endregion

                    #region 读取存储数据内容

                    // The header of the data object is converted to the same hex form as dataStr
                    // so that it can be located in the binary content.
                    string dataValueStr = (regDataInfo.Trim() + " 0 obj").ValueStringToHex();

                    string indexCode = "0A";//加密数据与索引之间的标记
                    string dataIn = "73747265616D";//开始数据传输
                    string dataEnd = "656E6473747265616D";//结束数据传输

                    // The stream bytes are cut out in four steps. First the data object header is
                    // found and a fixed 16 hex characters after its start are skipped. Then the
                    // dataIn marker is found and its own 12 characters are skipped. Then the first
                    // "0A" after it is found and its 2 characters are skipped. Finally the text is
                    // cut at the dataEnd marker minus 4 more characters.
                    int index2 = dataStr.IndexOf(dataValueStr);
                    jsonStr = dataStr.Substring(index2 + 16);

                    index2 = jsonStr.IndexOf(dataIn);
                    jsonStr = jsonStr.Substring(index2 + 12);

                    index2 = jsonStr.IndexOf(indexCode);
                    jsonStr = jsonStr.Substring(index2 + 2);

                    index2 = jsonStr.IndexOf(dataEnd);
                    // If dataEnd is not found, IndexOf returns -1, the length passed to Substring
                    // is negative, and the exception ends in error 109.
                    jsonStr = jsonStr.Substring(0, index2 - 4);

                    #endregion

                    #region 对数据进行MD5加密验证数据的完整性
                    // Converts the hex slice back to raw bytes, two characters per byte; an odd
                    // trailing character is dropped by the integer division.
                    byte[] dBytes = new byte[jsonStr.Length / 2];
                    for (int i = 0; i < dBytes.Length; i++) dBytes[i] = Convert.ToByte(jsonStr.Substring(i * 2, 2), 16);

                    using (md5 = new MD5CryptoServiceProvider())
                    {
                        // The 16-byte MD5 digest is written as 32 uppercase hex characters ("X2"),
                        // which is the form searched for in the page text.
                        byte[] targetData = md5.ComputeHash(dBytes); // Hash运算  
                        for (int i = 0; i < targetData.Length; i++)
                        {
                            sbr.AppendFormat("{0:X2}", targetData[i]);
                        }
                    }

                    #endregion
                }
                #endregion

                #region 读取第二页文本转化为MD5的16进制平字符比对数据完整性

                using (PdfDocumentProcessor pdfDocumentProcessor = new PdfDocumentProcessor())
                {
                    // Loads the document again by path, because fs was already closed when bReader
                    // was disposed.
                    pdfDocumentProcessor.LoadDocument(path);
                    string pageText = pdfDocumentProcessor.GetPageText(1);
                    // The digest only has to appear somewhere in the text of page 1 as numbered by
                    // GetPageText; if it is absent, the embedded data and the printed report do
                    // not agree and the result is 108.
                    if (pageText.IndexOf(sbr.ToString()) < 0)
                    {
                        result.ErrorCode = 108;
                        result.Status = false;
                        return result;
                    }
                }
                #endregion
                // The hex slice is turned back into the JSON text; no ECDSA block is passed, so
                // the model's R, S and key fields stay unset on this path.
                var dataMaster = ConvertModel(jsonStr.HexToValueString(), out bool status, out int? errorCode, out string errorMessage, DataSource.Client);
                result.Status = status;
                result.ErrorCode = errorCode;
                result.DataInfo = dataMaster;
                result.ErrorMessage = errorMessage;
            }
            catch (Exception e)
            {
                result.Status = false;
                result.ErrorCode = 109;
                result.DataInfo = null;
                result.ErrorMessage = e.Message;
            }
            finally
            {
                // Closes the stream and reader handed over by Reader as well as the locals of this
                // method; Reader's finally closes fs and the reader again afterwards.
                if (fs != null)
                {
                    fs.Close(); fs.Dispose();
                }
                if (sr != null)
                {
                    sr.Close(); sr.Dispose();
                }
                if (bReader != null)
                {
                    bReader.Close(); bReader.Dispose();
                }
                if (md5 != null)
                {
                    md5.Clear(); md5.Dispose();
                }
            }
            return result;
        }

        /// <summary>
        /// hex字符串转换字节数组
        /// </summary>
        /// <param name="hexString"></param>
        /// <returns></returns>
        private byte[] ToByteArray(string hexString)
        {
            // Two hex characters make one byte: "04" plus a 128-character key gives 65 bytes. An
            // odd-length string makes the last Substring(i, 2) run past the end and throw, and a
            // non-hex pair throws FormatException.
            byte[] returnBytes = new byte[hexString.Length / 2];
            for (int i = 0; i < hexString.Length; i += 2)
                returnBytes[i / 2] = Convert.ToByte(hexString.Substring(i, 2), 16);
            return returnBytes;
        }

        /// <summary>
        /// Converts a raw JSON record with the same validation as the PDF paths but without any
        /// hash, signature or file check, and maps exceptions to 109.
        /// </summary>
        public DordaRelDataResult ReaderByStr(string jsonStr)
        {
            DordaRelDataResult result = new DordaRelDataResult();
            try
            {
                var dataMaster = ConvertModel(jsonStr, out bool status, out int? errorCode, out string errorMessage, DataSource.Client);
                result.Status = status;
                result.ErrorCode = errorCode;
                result.DataInfo = dataMaster;
                result.ErrorMessage = errorMessage;
            }
            catch (Exception e)
            {
                result.Status = false;
                result.ErrorCode = 109;
                result.DataInfo = null;
                result.ErrorMessage = e.Message;
            }
            return result;
        }

        /// <summary>
        /// Deserializes straight into DataMaster with no validation; Status is true whenever
        /// Json.NET does not throw, even when the text is "null" and DataInfo is therefore null.
        /// </summary>
        public DordaRelDataResult ReaderByDataMasterStr(string jsonStr)
        {
            DordaRelDataResult result = new DordaRelDataResult();

            try
            {
                DataMaster jsonModel = JsonConvert.DeserializeObject<DataMaster>(jsonStr);
                result.DataInfo = jsonModel;
                result.Status = true;
            }
            catch (Exception e)
            {
                result.Status = false;
                result.ErrorCode = 109;
                result.DataInfo = null;
                result.ErrorMessage = e.Message;
            }

            return result;


        }

        /// <summary>
        /// Validates the JSON record and maps it onto a DataMaster. Every failure sets status
        /// false, fills errorCode and errorMessage, and returns null, so callers must read the out
        /// values and not just test for null. The checks run in a fixed order, and only the first
        /// failing one is reported. Exceptions from parsing (int.Parse, Convert.ToDateTime, .Value
        /// on a null conversion, a missing Configs or Summary object) are not caught here and reach
        /// the caller's handler as 109.
        /// </summary>
        private DataMaster ConvertModel(string jsonStr, out bool status, out int? errorCode, out string errorMessage, DataSource dataSource, ECDSA ecdsa = null)
        {
            status = true;
            errorCode = null;
            errorMessage = null;

            JsonModel jsonModel = JsonConvert.DeserializeObject<JsonModel>(jsonStr);
            #region 转换数据
            DataMaster model = new DataMaster();
            var runState = Utils.ConvertInt(jsonModel.RunState);
            #endregion
            //验证
            #region 验证数据
            if (runState == (int)RunStatus.Configured || runState == (int)RunStatus.Recording || runState == (int)RunStatus.Standby)
            {
                // Records whose state is Configured, Recording or Standby are rejected with 204.
                // Any other value passes here, and an empty RunState is reported later as 203.
                status = false;
                errorCode = 204;
                errorMessage = "RunState is " + runState.ToString();
                return null;
            }
            else
            {
                // A record with no sensor entries is rejected with 219 before any per-sensor work.
                if (jsonModel.Sensors == null || jsonModel.Sensors.Count == 0)
                {
                    status = false;
                    errorCode = 219;
                    errorMessage = "Sensors Empty or null";
                    return null;
                }
                else
                {
                    // int.Parse throws on non-numeric text, which surfaces as 109 rather than 206;
                    // numeric values below 1 give 206, so the interval used for timestamps is at
                    // least one second.
                    if (string.IsNullOrEmpty(jsonModel.Configs.LogInterval) || int.Parse(jsonModel.Configs.LogInterval) < 1)
                    {
                        status = false;
                        errorCode = 206;
                        errorMessage = "LogInterval is null or Empty";
                        return null;
                    }
                    else
                    {
                        // StartTime is required here because every data point's timestamp is
                        // computed from it.
                        if (string.IsNullOrEmpty(jsonModel.Summary.StartTime))
                        {
                            status = false;
                            errorCode = 207;
                            errorMessage = "StartTime is null or Empty";
                            return null;
                        }
                        else
                        {
                            //验证传感器数据
                            model.DataSensors = new List<DataSensor>();
                            foreach (var s in jsonModel.Sensors)
                            {
                                List<PointKeyValue> points = new List<PointKeyValue>();
                                string sensorName = null;
                                int unit = 0;
                                string[] stringDatas = null;
                                // Each sensor needs a SensorNo (210) and an AlarmMode (212) before
                                // its data is read.
                                if (string.IsNullOrEmpty(s.SensorNo))
                                {
                                    status = false;
                                    errorCode = 210;
                                    errorMessage = "SensorNo is null or Empty";
                                    return null;
                                }
                                if (s.AlarmMode == null)
                                {
                                    status = false;
                                    errorCode = 212;
                                    errorMessage = "AlarmMode is null";
                                    return null;
                                }
                                // Only sensors named "Temp" need a Unit (211) and become "T". Unit
                                // "C" maps to TempUnit.C and any other non-empty value maps to
                                // TempUnit.F. Names other than "Temp" and "RH" leave sensorName
                                // null and the unit 0.
                                if (s.SensorName == "Temp")
                                {
                                    if (string.IsNullOrEmpty(s.Unit))
                                    {
                                        status = false;
                                        errorCode = 211;
                                        errorMessage = "Unit is null or Empty";
                                        return null;
                                    }
                                    sensorName = "T";
                                    unit = s.Unit == "C" ? (int)TempUnit.C : (int)TempUnit.F;
                                }
                                // SensorNo is compared case-insensitively: S1 reads DataS1 and S2
                                // reads DataS2, and an empty series gives 214. For any other
                                // SensorNo, stringDatas stays null and the loop below throws,
                                // which becomes 109.
                                if (s.SensorNo.ToUpper() == "S1")
                                {
                                    if (string.IsNullOrEmpty(jsonModel.DataS1))
                                    {
                                        status = false;
                                        errorCode = 214;
                                        errorMessage = "DataS1 value is null or Empty";
                                        return null;
                                    }
                                    stringDatas = jsonModel.DataS1.Split(',');
                                }
                                if (s.SensorName == "RH")
                                {
                                    sensorName = "RH";
                                }
                                if (s.SensorNo.ToUpper() == "S2")
                                {
                                    if (string.IsNullOrEmpty(jsonModel.DataS2))
                                    {
                                        status = false;
                                        errorCode = 214;
                                        errorMessage = "DataS2 is null or Empty";
                                        return null;
                                    }
                                    stringDatas = jsonModel.DataS2.Split(',');

                                }
                                // Worked example: with LogInterval "60" and series "1.5,2.0,2.5",
                                // the points are stamped StartTime, StartTime plus 60 s and
                                // StartTime plus 120 s. Convert.ToDateTime parses StartTime using
                                // the current culture.
                                DateTime times = Convert.ToDateTime(jsonModel.Summary.StartTime);
                                foreach (var point in stringDatas)
                                {
                                    points.Add(new PointKeyValue()
                                    {
                                        PointValue = Utils.ConvertDouble(point).Value,
                                        PointTime = times,
                                    });
                                    times = times.AddSeconds(Utils.ConvertDouble(jsonModel.Configs.LogInterval).Value);
                                }

                                // ConvertToAlarms overwrites status, errorCode and errorMessage,
                                // so its failure details are the ones returned when
                                // DataSensorAlarms is null.
                                var sensor = new DataSensor()
                                {
                                    Max = s.Max,
                                    AlarmMode = s.AlarmMode.Value,
                                    DataBloc = DordaRelHelper.PointKeyValueToHex(points),
                                    MaxTime = Utils.ObjectToDateTime(s.MaxTime),
                                    MinTime = Utils.ObjectToDateTime(s.MinTime),
                                    Avg = s.Avg,
                                    Min = s.Min,
                                    MKT = s.MKT,
                                    Sensor = sensorName,
                                    SensorNo = Utils.GetSensorNo(s.SensorNo),
                                    SensorUnit = unit,
                                    DataSensorAlarms = ConvertToAlarms(s.AlarmZones, out status, out errorCode, out errorMessage),
                                };
                                // A null alarm list means validation failed inside ConvertToAlarms
                                // and the out values are already set; a sensor without AlarmZones
                                // gets an empty list instead of null.
                                if (sensor.DataSensorAlarms == null)
                                {
                                    return null;
                                }
                                //校验报警模式个数与警戒数量是否一致
                                if (s.AlarmMode != sensor.DataSensorAlarms.Count)
                                {
                                    status = false;
                                    errorCode = 213;
                                    errorMessage = "AlarmMode does not match alarmZones";
                                    return null;
                                }

                                if (!status)
                                {
                                    return null;
                                }
                                model.DataSensors.Add(sensor);
                            }

                            // Device-level checks run only after every sensor has passed, so a
                            // sensor error is reported before a missing DeviceCode. The remaining
                            // order is 201, 220, 221, 202, 205, 208, 222, 203.
                            if (string.IsNullOrEmpty(jsonModel.DeviceCode))
                            {
                                status = false;
                                errorCode = 201;
                                errorMessage = "DeviceCode is null or Empty";
                                return null;
                            }
                            else
                            {
                                if (string.IsNullOrEmpty(jsonModel.Device))
                                {
                                    status = false;
                                    errorCode = 220;
                                    errorMessage = "Device is null or Empty";
                                    return null;
                                }
                                if (string.IsNullOrEmpty(jsonModel.Firmware))
                                {
                                    status = false;
                                    errorCode = 221;
                                    errorMessage = "Firmware is null or Empty";
                                    return null;
                                }

                                // DeviceName is copied without a check, so it may be null or
                                // empty; Device and Firmware are required.
                                model.DeviceCode = jsonModel.DeviceCode;
                                model.Device = jsonModel.Device;
                                model.DeviceName = jsonModel.DeviceName;
                                model.Firmware = jsonModel.Firmware;

                                if (string.IsNullOrEmpty(jsonModel.SN))
                                {
                                    status = false;
                                    errorCode = 202;
                                    errorMessage = "SN is null or Empty";
                                    return null;
                                }
                                else
                                {
                                    if (string.IsNullOrEmpty(jsonModel.TripNo))
                                    {
                                        status = false;
                                        errorCode = 205;
                                        errorMessage = "TripNo is null or Empty";
                                        return null;
                                    }
                                    else
                                    {
                                        if (string.IsNullOrEmpty(jsonModel.Summary.StopTime))
                                        {
                                            status = false;
                                            errorCode = 208;
                                            errorMessage = "StopTime is null or Empty";
                                            return null;
                                        }
                                        if (string.IsNullOrEmpty(jsonModel.Configs.StartMode))
                                        {
                                            status = false;
                                            errorCode = 222;
                                            errorMessage = "StartMode is null or Empty";
                                            return null;
                                        }
                                        else
                                        {
                                            if (string.IsNullOrEmpty(jsonModel.RunState))
                                            {
                                                status = false;
                                                errorCode = 203;
                                                errorMessage = "RunState is null or Empty";
                                                return null;
                                            }
                                            else
                                            {
                                                // Mapped fields are optional unless checked above.
                                                // LogMode falls back to 1 when ConvertInt yields
                                                // null, and the other converted values stay null in
                                                // that case.
                                                model.RunState = Utils.ConvertIntValue(jsonModel.RunState);
                                                model.SN = jsonModel.SN;
                                                model.TaskNo = jsonModel.TaskNo;
                                                model.ShipNo = jsonModel.ShipNo;
                                                model.ORGID = jsonModel.ORGID;
                                                model.Battery = jsonModel.StandardBattery;
                                                model.TripNo = jsonModel.TripNo;
                                                // Removes "\r\n " sequences so a note wrapped across
                                                // lines becomes one line; a null note stays null.
                                                model.TripNote = jsonModel.TripNote?.Replace("\r\n ", "");
                                                model.ProfileID = jsonModel.ProfileID;
                                                model.LogInterval = Utils.ConvertIntValue(jsonModel.Configs.LogInterval);
                                                model.LogCycle = Utils.ConvertLong(jsonModel.Configs.LogCycle);
                                                model.LogMode = Utils.ConvertInt(jsonModel.Configs.LogMode) ?? 1;
                                                model.StartMode = Utils.ConvertInt(jsonModel.Configs.StartMode);
                                                model.StartDelay = Utils.ConvertInt(jsonModel.Configs.StartDelay);
                                                model.AutoStartTime = Utils.ObjectToDateTime(jsonModel.Configs.AutoStartTime);
                                                model.TempCond = jsonModel.Configs.TempCond;
                                                model.PDFReportTitle = jsonModel.PDFReportTitle;
                                                model.DisableStopBtn = jsonModel.Configs.DisableStopButton;
                                                model.EnableRepeatStart = jsonModel.Configs.EnableRepeatStart;
                                                model.EnableAccessKey = jsonModel.Configs.EnableAccessKey;
                                                model.ProtectionLevel = jsonModel.Configs.ProtectionLevel;
                                                model.BleStatus = Utils.ConvertInt(jsonModel.Configs.BleStatus);

                                                model.FirstConfigTime = Utils.ObjectToDateTime(jsonModel.Summary.FirstConfigTime);
                                                model.ConfigTime = Utils.ObjectToDateTime(jsonModel.Summary.ConfigTime);
                                                model.PDFCreateTime = Utils.ObjectToDateTime(jsonModel.Summary.PDFCreateTime);
                                                model.StartTime = Utils.ObjectToDateTimeValue(jsonModel.Summary.StartTime);
                                                model.StopTime = Utils.ObjectToDateTimeValue(jsonModel.Summary.StopTime);
                                                model.StopType = Utils.ConvertInt(jsonModel.Summary.StopType);
                                                model.DataPoints = jsonModel.Summary.DataPoints;
                                                model.TripLength = Utils.ConvertInt(jsonModel.Summary.TripLength);
                                                model.OverallAlarmStatus = Utils.ConvertInt(jsonModel.Summary.OverallAlarmStatus);
                                                model.RepeatStart = jsonModel.Summary.RepeatStart;

                                                if (jsonModel.Events != null)
                                                {
                                                    model.DataEvents = new List<DataEvent>();
                                                    if (jsonModel.Events.Device != null)
                                                    {
                                                        foreach (var ev in jsonModel.Events.Device)
                                                        {
                                                            DataEvent newEv = new DataEvent();

                                                            // Start and Stop device events take the summary's
                                                            // StartTime and StopTime instead of their own Time;
                                                            // all other device events use their own Time.
                                                            newEv.Code = ev.Type.ObjToInt();
                                                            newEv.Loc = ev.Loc;
                                                            //兼容 iTemp只存entime stoptime
                                                            if (newEv.Code == (int)EventCode.Start)
                                                            {
                                                                newEv.Time = model.StartTime;
                                                            }
                                                            else if (newEv.Code == (int)EventCode.Stop)
                                                            {
                                                                newEv.Time = model.StopTime;
                                                            }
                                                            else
                                                            {
                                                                newEv.Time = Utils.ObjectToDateTime(ev.Time);
                                                            }

                                                            newEv.EventType = (int)EnventType.Device;

                                                            model.DataEvents.Add(newEv);
                                                        }
                                                    }
                                                    if (jsonModel.Events.Marks != null)
                                                    {
                                                        // Marks are numbered 1, 2, 3 in input order before
                                                        // sorting, so each mark keeps its number after the
                                                        // events are reordered.
                                                        int markCode = 1;
                                                        foreach (var ev in jsonModel.Events.Marks)
                                                        {
                                                            model.DataEvents.Add(new DataEvent()
                                                            {
                                                                Code = markCode++,
                                                                Loc = ev.Loc,
                                                                Time = Utils.ObjectToDateTime(ev.Time),
                                                                EventType = (int)EnventType.Mark,
                                                            });
                                                        }
                                                    }
                                                }

                                                if (model.DataEvents != null && model.DataEvents.Count > 0)
                                                {
                                                    // Device and mark events share one list and are
                                                    // ordered by DataEvent.CompareTo; List.Sort is not
                                                    // stable, so events that compare equal may change
                                                    // relative order.
                                                    model.DataEvents.Sort((x, y) => x.CompareTo(y));//按时间排序
                                                }


                                                if (jsonModel.ShipmentInfo != null)
                                                {
                                                    // Shipment info lines are joined with CRLF into a
                                                    // single string.
                                                    model.ShipmentInfoRaw = string.Join("\r\n", jsonModel.ShipmentInfo);
                                                }

                                                // TimeSync is copied only when present; otherwise
                                                // the model keeps its default value.
                                                if (jsonModel.Summary.TimeSync != null)
                                                {
                                                    model.TimeSync = jsonModel.Summary.TimeSync.Value;
                                                }
                                                model.ErrorCode = jsonModel.Summary.ErrorCode;

                                                // Only the attachment path passes an ECDSA block, so
                                                // only signed records carry R, S, PubKey and
                                                // PubKeyID.
                                                if (ecdsa != null)
                                                {
                                                    model.R = ecdsa.R;
                                                    model.S = ecdsa.S;
                                                    model.PubKey = ecdsa.PubKey;
                                                    model.PubKeyID = ecdsa.PubKeyID;
                                                }
                                                return model;
                                            }
                                        }

                                    }
                                }
                            }
                        }
                    }
                }
            }

            #endregion
        }

        /// <summary>
        /// 温度转十六进制码方式2   tux蓝
        /// </summary>
        /// <param name="tempValue">温度数值</param>
        /// <returns></returns>
        public static ushort TUXTempValueToHex(double tempValue)
        {
            //取绝对值
            int absValue = (int)(Math.Abs(tempValue + 400) * 10);

            // The value is offset by 400, scaled by 10 and truncated, then the tens part is
            // multiplied by 16 and the last digit is added. Example: 25.5 gives 425.5 × 10 = 4255,
            // then 425 × 16 = 6800 plus 5, so 6805. Math.Abs makes inputs below -400 give the same
            // code as their mirror above -400, and sums above 65535 wrap when cast to ushort.
            int valueD = (absValue / 10) * 16;//十位*16
            int valueG = absValue % 10;//个位

            return (ushort)(valueD + valueG);
        }


        /// <summary>
        /// Checks every zone before mapping any of them, reporting the first missing AlarmZone
        /// (215), AlarmType (217), AlarmDelay (218) or AlarmLimit (216) with a null result. A null
        /// input list returns an empty list with status true.
        /// </summary>
        private List<DataSensorAlarm> ConvertToAlarms(List<AlarmZones> alarms, out bool status, out int? errorCode, out string errorMessage)
        {
            status = true;
            errorCode = null;
            errorMessage = null;

            if (alarms != null)
            {
                foreach (var zone in alarms)
                {
                    if (string.IsNullOrEmpty(zone.AlarmZone))
                    {
                        status = false;
                        errorCode = 215;
                        errorMessage = "AlarmZone is null or Empty";
                        return null;
                    }
                    if (string.IsNullOrEmpty(zone.AlarmType))
                    {
                        status = false;
                        errorCode = 217;
                        errorMessage = "AlarmType is null or Empty";
                        return null;
                    }
                    if (string.IsNullOrEmpty(zone.AlarmDelay))
                    {
                        status = false;
                        errorCode = 218;
                        errorMessage = "AlarmDelay is null or Empty";
                        return null;
                    }
                    if (zone.AlarmLimit == null)
                    {
                        status = false;
                        errorCode = 216;
                        errorMessage = "AlarmLimit is null";
                        return null;
                    }
                }
                // .Value requires AlarmDelay and AlarmType to convert; a failed conversion throws
                // and ends in error 109 at the caller, not in a 2xx code.
                var res = alarms.Select(a => new DataSensorAlarm()
                {
                    AlarmZone = a.AlarmZone,
                    AlarmDelay = Utils.ConvertInt(a.AlarmDelay).Value,
                    FirstTriggered = Utils.ObjectToDateTime(a.FirstTriggered),
                    AlarmLimit = (decimal)a.AlarmLimit.Value,
                    AlarmStatus = Utils.ConvertInt(a.AlarmStatus),
                    AlarmType = Utils.AlarmTypeConvertInt(a.AlarmType).Value,
                    ViolationDuration = Utils.ConvertInt(a.ViolationDuration) == null ? null : (long?)Utils.ConvertInt(a.ViolationDuration),
                    ViolationEvents = a.ViolationEvents,
                }).ToList();
                // Normalizes zone names when there are exactly two zones. Example: two L1 zones
                // with limits 2 and 8 become L2 (limit 2) and L1 (limit 8), so the higher limit is
                // L1. An L1 zone whose limit is above its H1 partner's limit becomes H2. When an
                // H1 zone comes first with a lower limit than its L1 partner, the L1 zone becomes
                // H2.
                if (res.Count == 2)
                {
                    if (res[0].AlarmZone == res[1].AlarmZone && res[0].AlarmZone == Zone.L1.ToString())
                    {
                        res[0].AlarmZone = res[0].AlarmLimit > res[1].AlarmLimit ? Zone.L1.ToString() : Zone.L2.ToString();
                        res[1].AlarmZone = res[0].AlarmZone == Zone.L1.ToString() ? Zone.L2.ToString() : Zone.L1.ToString();
                    }
                    if (res[0].AlarmZone == Zone.L1.ToString() && res[1].AlarmZone == Zone.H1.ToString())
                    {
                        if (res[0].AlarmLimit > res[1].AlarmLimit)
                        {
                            res[0].AlarmZone = Zone.H2.ToString();
                            res[1].AlarmZone = Zone.H1.ToString();
                        }
                    }
                    if (res[0].AlarmZone == Zone.H1.ToString() && res[1].AlarmZone == Zone.L1.ToString())
                    {
                        if (res[0].AlarmLimit < res[1].AlarmLimit)
                        {
                            res[0].AlarmZone = Zone.H1.ToString();
                            res[1].AlarmZone = Zone.H2.ToString();
                        }
                    }
                }
                return res;
            }
            return new List<DataSensorAlarm>();
        }


        public delegate void Dp(string s1);
    }
}
