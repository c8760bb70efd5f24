/*
 * Asks the builder for five page byte arrays built from one configuration, then writes them to the
 * stream in the order 1, 3, 2, 5, 4. After writing, it flushes and closes the stream.
 */
using System.IO;
using SelsaRio.Config.Common;

namespace SelsaRio.Config.ConfigurationMaster
{
    public class CFGDirectorPages
    {
        public void Construct(CfgFileCreator builder, ConfigurationInfo setting, FileStream stream)
        {
            byte[] bytesPage1;
            byte[] bytesPage2;
            byte[] bytesPage3;
            byte[] bytesPage4;
            byte[] bytesPage5;
            builder.BuildPage1(setting, out bytesPage1);
            builder.BuildPage2(setting, out bytesPage2);
            builder.BuildPage3(setting, out bytesPage3);
            builder.BuildPage4(setting, out bytesPage4);
            builder.BuildPage5(setting, out bytesPage5);
            BinaryWriter writer = new BinaryWriter(stream);
            writer.Write(bytesPage1);
            writer.Write(bytesPage3); // 第3頁在第2頁之前
            writer.Write(bytesPage2);
            writer.Write(bytesPage5);
            writer.Write(bytesPage4);
            stream.Flush();
            // Closing here also closes the caller's stream, so the caller cannot write to it
            // afterwards.
            stream.Close();
        }
    }
}
