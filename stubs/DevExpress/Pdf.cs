// Stand-in for DevExpress.Pdf (DevExpress PDF Document API), which no package registry serves.
// Only what DordaRelDataParser calls, done over PdfPig: the /O bytes of the /Encrypt dictionary,
// the embedded files and the text of a page. A stream handed in is read from its start and left open.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UglyToad.PdfPig.Content;
using UglyToad.PdfPig.Tokens;

namespace DevExpress.Pdf
{
    internal static class PdfPigReader
    {
        public static UglyToad.PdfPig.PdfDocument Open(Stream stream)
        {
            MemoryStream copy = new MemoryStream();
            stream.Seek(0, SeekOrigin.Begin);
            stream.CopyTo(copy);
            return UglyToad.PdfPig.PdfDocument.Open(copy.ToArray());
        }
    }

    /// <summary>
    /// The object structure of a PDF file
    /// </summary>
    public class PdfDocumentObject
    {
        /// <summary>
        /// In this stub the options argument is ignored. Of the whole object structure that
        /// DevExpress parses, only the /O entry of the /Encrypt dictionary is kept.
        /// </summary>
        public PdfDocumentObject(Stream stream, object options)
        {
            using (UglyToad.PdfPig.PdfDocument document = PdfPigReader.Open(stream))
            {
                IToken token = document.Structure.Trailer.EncryptionToken;
                if (token is IndirectReferenceToken reference)
                {
                    token = document.Structure.GetObject(reference.Data).Data;
                }
                PdfEncryptionInfoObject encryption = null;
                if (token is DictionaryToken dictionary && dictionary.TryGet(NameToken.O, out IToken owner))
                {
                    encryption = new PdfEncryptionInfoObject(owner is HexToken hex ? hex.Bytes.ToArray() : ((StringToken)owner).GetBytes());
                }
                Catalog = new PdfModelObject(new PdfObjectCollection(encryption));
            }
        }

        public PdfModelObject Catalog { get; }
    }

    public class PdfModelObject
    {
        public PdfModelObject(PdfObjectCollection collection)
        {
            Collection = collection;
        }

        public PdfObjectCollection Collection { get; }
    }

    public class PdfObjectCollection
    {
        public PdfObjectCollection(PdfEncryptionInfoObject encryption)
        {
            Encryption = encryption;
        }

        /// <summary>
        /// The /Encrypt dictionary; null when the file has none
        /// </summary>
        public PdfEncryptionInfoObject Encryption { get; }
    }

    public class PdfEncryptionInfoObject
    {
        private readonly byte[] ownerPasswordHash;

        public PdfEncryptionInfoObject(byte[] ownerPasswordHash)
        {
            this.ownerPasswordHash = ownerPasswordHash;
        }
    }

    public class PdfFileAttachment
    {
        public byte[] Data { get; set; }
    }

    public class PdfDocument
    {
        public IEnumerable<PdfFileAttachment> FileAttachments { get; set; }
    }

    /// <summary>
    /// Loads a PDF file to read its attachments and page texts
    /// </summary>
    public class PdfDocumentProcessor : IDisposable
    {
        private UglyToad.PdfPig.PdfDocument document;

        public PdfDocument Document { get; private set; }

        public void LoadDocument(Stream stream)
        {
            Load(PdfPigReader.Open(stream));
        }

        public void LoadDocument(string path)
        {
            Load(UglyToad.PdfPig.PdfDocument.Open(path));
        }

        private void Load(UglyToad.PdfPig.PdfDocument pdf)
        {
            document?.Dispose();
            document = pdf;
            IReadOnlyList<EmbeddedFile> files = null;
            document.Advanced.TryGetEmbeddedFiles(out files);
            Document = new PdfDocument
            {
                FileAttachments = (files ?? new EmbeddedFile[0]).Select(f => new PdfFileAttachment { Data = f.Bytes.ToArray() }).ToList()
            };
        }

        /// <summary>
        /// Text of the page at a zero-based index
        /// </summary>
        public string GetPageText(int pageIndex)
        {
            return document.GetPage(pageIndex + 1).Text;
        }

        public void Dispose()
        {
            document?.Dispose();
        }
    }
}
