/*
 * Runs DordaRelDataParser.Reader on report files built by ReportFile. An intact report has to
 * parse to the same DataMaster as reading its JSON directly, and each single defect in the file
 * structure has to give its own error code. A signed variant carries the device JSON in an
 * embedded attachment and checks the code that its key and signature give.
 */
using System.IO;
using Newtonsoft.Json;
using SelsaRio.DataParser;
using Xunit;

namespace SelsaRio.Tests
{
    public class ReaderTests
    {
        /// <summary>
        /// Writes the report to a temp file, reads it back, and deletes it in finally so a failed
        /// read leaves no file behind.
        /// </summary>
        private static DordaRelDataResult Read(ReportFile report)
        {
            string path = report.Write();
            try
            {
                return new DordaRelDataParser().Reader(path);
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void Reader_ReadsATextReport()
        {
            string json = ReaderByStrTests.DeviceJson();

            DordaRelDataResult result = Read(new ReportFile { Json = json });

            Assert.True(result.Status, result.ErrorMessage);
            Assert.Null(result.ErrorCode);
            // Comparing the serialized forms checks every field, not just a few.
            Assert.Equal(JsonConvert.SerializeObject(new DordaRelDataParser().ReaderByStr(json).DataInfo), JsonConvert.SerializeObject(result.DataInfo));
        }

        [Theory]
        [InlineData("no /Encrypt", 114)]
        [InlineData("another /O", 103)]
        [InlineData("two trailers", 101)]
        [InlineData("the /Encrypt object twice", 102)]
        [InlineData("no object 1", 104)]
        [InlineData("/Data not a reference", 107)]
        [InlineData("another MD5 on page 2", 108)]
        public void Reader_RefusesABrokenTextReport(string broken, int errorCode)
        {
            string json = ReaderByStrTests.DeviceJson();
            ReportFile report = new ReportFile { Json = json };
            switch (broken)
            {
                case "no /Encrypt": report.Encrypted = false; break;
                case "another /O": report.OwnerHash = new byte[32]; break;
                // Object 6 holds the JSON unencrypted, so changing a word in the JSON puts a
                // second "trailer" keyword, or a second "9 0 obj" header, straight into the file
                // bytes.
                case "two trailers": report.Json = json.Replace("Frozen", "trailer"); break;
                case "the /Encrypt object twice": report.Json = json.Replace("Frozen", "9 0 obj"); break;
                // Shift 1 numbers the objects from 2, so no object is number 1.
                case "no object 1": report.Shift = 1; break;
                case "/Data not a reference": report.DataEntry = "6"; break;
                case "another MD5 on page 2": report.Page2Text = ReportFile.JsonMd5(json + " "); break;
            }

            DordaRelDataResult result = Read(report);

            Assert.False(result.Status);
            Assert.Equal(errorCode, result.ErrorCode);
        }

        [Theory]
        [InlineData("04" + "00000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000", 115)]
        [InlineData("822D4F63D60B809CA4757496D0BD9BD9231AE8DD3EC08088E983A0CFDA2523CA790A7F45E8499E73E781D2DE44AA10A89621A39D855B9751AE4ADB41CD29C4E2", 111)]
        public void Reader_ChecksTheKeyAndSignatureOfASignedReport(string pubKey, int errorCode)
        {
            string attachment = JsonConvert.SerializeObject(new
            {
                TpsRawVer = "1.5",
                TpsRaw = JsonConvert.DeserializeObject(ReaderByStrTests.DeviceJson()),
                ECDSA = new { R = new string('1', 64), S = new string('2', 64), PubKey = pubKey }
            });

            // /Data holds only "{}", while the attachment nests the device JSON under TpsRaw
            // beside an ECDSA block with R, S and PubKey.
            DordaRelDataResult result = Read(new ReportFile { Json = "{}", Attachment = attachment });

            Assert.False(result.Status);
            Assert.Equal(errorCode, result.ErrorCode);
        }
    }
}
