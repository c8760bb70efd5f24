/*
 * Builds a small encrypted PDF in memory and writes it to a temp file, returning the path for the
 * caller to delete. Write derives the file key first and lays out the objects as numbered tuples,
 * encrypting the page streams, the attachment and its name strings with per-object keys. It then
 * writes each object while recording its offset, and ends with an xref table and trailer built
 * from those offsets. Each settable property changes one part of the output, so a test can produce
 * a report with a single defect.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Org.BouncyCastle.Crypto.Engines;
using Org.BouncyCastle.Crypto.Parameters;

namespace SelsaRio.Tests
{
    /// <summary>
    /// Writes a logger report the way a logger lays it out: RC4 encryption (revision 2) with an empty user
    /// password, the catalog as object 1 with /Data pointing at a raw stream of the device JSON, and two pages.
    /// </summary>
    internal class ReportFile
    {
        /// <summary>
        /// The /O bytes of the reports loggers write
        /// </summary>
        public static readonly byte[] LoggerOwnerHash = { 67, 7, 196, 131, 151, 233, 90, 57, 240, 95, 60, 247, 87, 4, 6, 128, 38, 79, 140, 5, 102, 235, 73, 184, 44, 103, 227, 159, 11, 214, 92, 236 };

        /// <summary>
        /// Used twice: as the first bytes hashed into the file key, and as the plaintext whose RC4
        /// encryption under that key becomes /U.
        /// </summary>
        private static readonly byte[] Padding = Convert.FromHexString("28BF4E5E4E758A4164004E56FFFA01082E2E00B6D0683E802F0CA9FE6453697A");

        /// <summary>
        /// Hashed into the key and written as both /ID entries of the trailer.
        /// </summary>
        private static readonly byte[] Id = Convert.FromHexString("5345534C4152494F5245504F52543031");

        public string Json { get; set; }

        /// <summary>
        /// Text of the second page; the MD5 of the JSON unless set
        /// </summary>
        public string Page2Text { get; set; }

        /// <summary>
        /// The embedded file of a signed report
        /// </summary>
        public string Attachment { get; set; }

        public byte[] OwnerHash { get; set; } = LoggerOwnerHash;

        public bool Encrypted { get; set; } = true;

        /// <summary>
        /// Added to every object number
        /// </summary>
        public int Shift { get; set; }

        /// <summary>
        /// How the catalog names the data object
        /// </summary>
        public string DataEntry { get; set; }

        private byte[] key;

        public static string JsonMd5(string json)
        {
            return Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(json)));
        }

        public string Write()
        {
            // The file key is MD5 over the padding, /O, the /P value -4 as four BitConverter
            // bytes, and the ID, cut to 5 bytes to match /Length 40. It has to be set before any
            // Crypt call below.
            key = MD5.HashData(Padding.Concat(OwnerHash).Concat(BitConverter.GetBytes(-4)).Concat(Id).ToArray()).Take(5).ToArray();
            // n applies Shift; with Shift 1 the catalog becomes object 2 and the /Data target
            // becomes 7.
            int n(int number) => number + Shift;
            string names = Attachment == null ? string.Empty : $" /Names << /EmbeddedFiles << /Names [{Text(n(1), "report.json")} {n(10)} 0 R] >> >>";
            // Object 6, the JSON, bypasses Crypt, so its bytes appear as plain UTF-8 in the file
            // even when Encrypted is true.
            List<(int Number, string Dictionary, byte[] Stream)> objects = new List<(int, string, byte[])>
            {
                (n(1), $"<< /Type /Catalog /Pages {n(2)} 0 R{names} /Data {DataEntry ?? $"{n(6)} 0 R"} >>", null),
                (n(2), $"<< /Type /Pages /Kids [{n(3)} 0 R {n(4)} 0 R] /Count 2 >>", null),
                (n(3), $"<< /Type /Page /Parent {n(2)} 0 R /MediaBox [0 0 595 842] /Resources << /Font << /F1 {n(5)} 0 R >> >> /Contents {n(7)} 0 R >>", null),
                (n(4), $"<< /Type /Page /Parent {n(2)} 0 R /MediaBox [0 0 595 842] /Resources << /Font << /F1 {n(5)} 0 R >> >> /Contents {n(8)} 0 R >>", null),
                (n(5), "<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica >>", null),
                (n(6), null, Encoding.UTF8.GetBytes(Json)),
                (n(7), null, Crypt(n(7), Encoding.ASCII.GetBytes("BT /F1 12 Tf 72 720 Td (Trip report) Tj ET"))),
                (n(8), null, Crypt(n(8), Encoding.ASCII.GetBytes($"BT /F1 9 Tf 40 720 Td (MD5: {Page2Text ?? JsonMd5(Json)}) Tj ET")))
            };
            if (Encrypted)
            {
                byte[] user = Crypt(key, Padding);
                objects.Add((n(9), $"<< /Filter /Standard /V 1 /R 2 /Length 40 /O <{Convert.ToHexString(OwnerHash)}> /U <{Convert.ToHexString(user)}> /P -4 >>", null));
            }
            if (Attachment != null)
            {
                objects.Add((n(10), $"<< /Type /Filespec /F {Text(n(10), "report.json")} /EF << /F {n(11)} 0 R >> >>", null));
                objects.Add((n(11), null, Crypt(n(11), Encoding.UTF8.GetBytes(Attachment))));
            }

            MemoryStream file = new MemoryStream();
            void Put(string text) => file.Write(Encoding.ASCII.GetBytes(text));
            Put("%PDF-1.4\n");
            Dictionary<int, long> offsets = new Dictionary<int, long>();
            // Objects are written in list order. Each offset is taken before the "N 0 obj" line,
            // so the xref entry points at that header.
            foreach ((int number, string dictionary, byte[] stream) in objects)
            {
                offsets[number] = file.Position;
                Put($"{number} 0 obj\n");
                if (stream == null)
                {
                    Put(dictionary + "\n");
                }
                else
                {
                    Put($"<< /Length {stream.Length} >>\nstream\r\n");
                    file.Write(stream);
                    Put("\r\nendstream\n");
                }
                Put("endobj\n");
            }
            long xref = file.Position;
            // The table runs from 0 to the highest number, and absent numbers get free entries.
            // For example, Shift 1 leaves 0 and 1 free, and Encrypted false with an attachment
            // leaves 9 free.
            int size = offsets.Keys.Max() + 1;
            Put($"xref\n0 {size}\n");
            for (int i = 0; i < size; i++)
            {
                // Each entry is 20 bytes: a 10-digit offset, a space, a 5-digit generation, a
                // space, n or f, and CRLF.
                Put(offsets.ContainsKey(i) ? $"{offsets[i]:D10} 00000 n\r\n" : "0000000000 65535 f\r\n");
            }
            string encrypt = Encrypted ? $" /Encrypt {n(9)} 0 R" : string.Empty;
            Put($"trailer\r\n << /Size {size} /Root {n(1)} 0 R{encrypt} /ID [<{Convert.ToHexString(Id)}> <{Convert.ToHexString(Id)}>] >>\nstartxref\n{xref}\n%%EOF\n");

            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".pdf");
            File.WriteAllBytes(path, file.ToArray());
            return path;
        }

        private string Text(int number, string text)
        {
            return "<" + Convert.ToHexString(Crypt(number, Encoding.ASCII.GetBytes(text))) + ">";
        }

        private byte[] Crypt(int number, byte[] data)
        {
            if (!Encrypted)
            {
                return data;
            }
            // The object key is the file key plus the object number's low three bytes and two zero
            // generation bytes, hashed and cut to 10 bytes. Object 7, for example, appends 07 00
            // 00 00 00.
            byte[] objectKey = MD5.HashData(key.Concat(new byte[] { (byte)number, (byte)(number >> 8), (byte)(number >> 16), 0, 0 }).ToArray()).Take(key.Length + 5).ToArray();
            return Crypt(objectKey, data);
        }

        private static byte[] Crypt(byte[] rc4Key, byte[] data)
        {
            // RC4 is symmetric, and a fresh engine per call restarts the keystream, so each piece
            // of data is encrypted independently.
            RC4Engine rc4 = new RC4Engine();
            rc4.Init(true, new KeyParameter(rc4Key));
            byte[] output = new byte[data.Length];
            rc4.ProcessBytes(data, 0, data.Length, output, 0);
            return output;
        }
    }
}
