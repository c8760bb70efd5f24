/*
 * Pairs raw data of any object type and its version string with an ECDSA record that holds R, S
 * and public key details as strings.
 */
using System;

namespace SelsaRio.DataParser.Json
{
    class PdfAttachModel
    {
        public String TpsRawVer { get; set; }
        public Object TpsRaw { get; set; }
        public ECDSA ECDSA { get; set; }
    }

    class ECDSA
    {
        public String R { get; set; }
        public String S { get; set; }
        public String PubKey { get; set; }
        public String PubKeyID { get; set; }
        public String PubKeyURL { get; set; }
    }
}
