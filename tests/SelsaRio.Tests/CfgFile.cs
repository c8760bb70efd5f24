/*
 * Runs a director over a temporary file, then cuts the bytes into 512-byte page slots and checks
 * each slot's frame before returning its data.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Xunit;

namespace SelsaRio.Tests
{
    /// <summary>
    /// Writes a .cfg through a director and reads its pages back
    /// </summary>
    internal static class CfgFile
    {
        public static byte[] Write(Action<FileStream> construct)
        {
            // The using block disposes the stream before the read, so all bytes the director wrote
            // are flushed; the temporary file is deleted after.
            string path = Path.GetTempFileName();
            using (FileStream stream = new FileStream(path, FileMode.Create))
            {
                construct(stream);
            }
            byte[] file = File.ReadAllBytes(path);
            File.Delete(path);
            return file;
        }

        /// <summary>
        /// Checks the page at a position of the file and gives its 256 data bytes
        /// </summary>
        public static byte[] Page(byte[] file, int position, int number, string model, byte firmware)
        {
            // Slot layout: 7-byte <PageN> tag, a 3-byte head of model plus firmware, 256 data
            // bytes at 10..265, the MD5 of head plus data at 266..281, the 8-byte closing tag,
            // then FF filler up to 512.
            byte[] page = file.Skip(position * 512).Take(512).ToArray();
            byte[] head = Convert.FromHexString(model).Append(firmware).ToArray();
            byte[] data = page[10..266];
            Assert.Equal($"<Page{number}>", Encoding.ASCII.GetString(page, 0, 7));
            Assert.Equal(head, page[7..10]);
            Assert.Equal(MD5.HashData(head.Concat(data).ToArray()), page[266..282]);
            Assert.Equal($"</Page{number}>", Encoding.ASCII.GetString(page, 282, 8));
            Assert.All(page[290..], b => Assert.Equal(0xFF, b));
            return data;
        }

        public static string Hex(byte[] data, int row, int column, int count)
        {
            return Convert.ToHexString(data, row * 16 + column, count);
        }
    }
}
