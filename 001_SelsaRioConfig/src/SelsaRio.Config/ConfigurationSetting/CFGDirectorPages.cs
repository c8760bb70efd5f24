/*
 * Runs a builder through all five page builds, writes the buffers to the given stream and then
 * closes it.
 */
using System.IO;
using System.IO.Compression;

namespace SelsaRio.Config.ConfigurationSetting
{
    public class CFGDirectorPages
    {
        public void Construct(CFGBuilderPage builder, ConfigurationInfo setting, FileStream stream)
        {
            byte[] page1;
            byte[] page2;
            byte[] page3;
            byte[] page4;
            byte[] page5;

            builder.BuildPage1(setting, out page1);
            builder.BuildPage2(setting, out page2);
            builder.BuildPage3(setting, out page3);
            builder.BuildPage4(setting, out page4);
            builder.BuildPage5(setting, out page5);

            BinaryWriter bw = new BinaryWriter(stream);
            bw.Write(page1);
            // Page 3 is written before page 2, so the file order is 1, 3, 2, 4, 5 rather than the
            // build order.
            bw.Write(page3);
            bw.Write(page2);
            bw.Write(page4);
            bw.Write(page5);
            stream.Flush();
            // Closing here ends the caller's stream, so it cannot be reused after Construct
            // returns.
            stream.Close();
        }
    }
}
