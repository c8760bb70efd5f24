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
            string text = string.Concat(Enumerable.Range(0, 200).Select(i => $"{i:D3} 温度 25.5 °C — ok\n"));
            string path = Path.GetTempFileName();
            File.WriteAllText(path, text, new UTF8Encoding(false));
            try
            {
                Assert.True(new FileInfo(path).Length > 4096);
                Assert.Equal(text, FileMap.GetFileContent(path).ToString());
            }
            finally
            {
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
