/*
 * Checks that FileMap.GetFileContent returns a file's full text even where a multi-byte character
 * straddles a view boundary, and an empty result for a missing file.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using SelsaRio.DataParser;
using Xunit;

namespace SelsaRio.Tests
{
    public class FileMapTests
    {
        [Fact]
        public void GetFileContent_ReadsTheTextThroughAMap()
        {
            // '温' spans bytes 4,095,999 to 4,096,001, past a view's end were views 1000 pages long
            string text = new string('0', 4095999) + string.Concat(Enumerable.Range(0, 200).Select(i => $"温度 {i:D3} 25.5 °C — ok\n"));
            string path = Path.GetTempFileName();
            // Writing without a byte-order mark keeps the byte offsets equal to the character
            // counts above.
            File.WriteAllText(path, text, new UTF8Encoding(false));
            // reports are read, never written: a read-only file reads the same
            File.SetAttributes(path, FileAttributes.ReadOnly);
            try
            {
                // Guards the premise: the file has to pass 4,096,000 bytes for the boundary case
                // to be exercised at all.
                Assert.True(new FileInfo(path).Length > 4096000);
                Assert.Equal(text, FileMap.GetFileContent(path).ToString());
            }
            finally
            {
                // The read-only flag is cleared first because File.Delete refuses a read-only file
                // on Windows.
                File.SetAttributes(path, FileAttributes.Normal);
                File.Delete(path);
            }
        }

        [Fact]
        public void GetFileContent_MissingFileGivesNothing()
        {
            Assert.Equal(string.Empty, FileMap.GetFileContent(Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".txt")).ToString());
        }
    }
}
