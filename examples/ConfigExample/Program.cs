/*
 * Deserializes a settings JSON with Newtonsoft.Json, builds a .cfg into the output file, then
 * reads the file back and prints one line per 512-byte page. The first argument picks the route.
 * "master" goes through the ConfigurationMaster factory and director; any other value is taken as
 * a class name in the ConfigurationSetting.ConfigurationDevices namespace and created by
 * reflection. The director's Construct writes to the open stream, which is closed before the
 * summary rereads the file.
 */
using System;
using System.IO;
using System.Text;
using Newtonsoft.Json;
using SelsaRio.Config.Common;
using Master = SelsaRio.Config.ConfigurationMaster;
using Setting = SelsaRio.Config.ConfigurationSetting;

namespace ConfigExample
{
    /// <summary>
    /// Writes a .cfg from a settings JSON file:
    /// ConfigExample &lt;builder, such as Tempod_100X, or master&gt; &lt;settings.json&gt; &lt;out.cfg&gt; [verify password]
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length < 3)
            {
                Console.Error.WriteLine("usage: ConfigExample <builder, such as Tempod_100X, or master> <settings.json> <out.cfg> [verify password]");
                // Exit code 1 flags bad usage; success returns 0.
                return 1;
            }
            string json = File.ReadAllText(args[1]);
            // Without a fourth argument the builders get a null verify password.
            string verifyPwd = args.Length > 3 ? args[3] : null;
            // FileMode.Create truncates any existing output, so pages from an earlier, longer file
            // do not remain.
            using (FileStream stream = new FileStream(args[2], FileMode.Create))
            {
                if (args[0] == "master")
                {
                    Master.ConfigurationInfo model = JsonConvert.DeserializeObject<Master.ConfigurationInfo>(json);
                    new Master.CFGDirectorPages().Construct(Master.CfgFileCreator.Create(model, verifyPwd), model, stream);
                }
                else
                {
                    Setting.ConfigurationInfo setting = JsonConvert.DeserializeObject<Setting.ConfigurationInfo>(json);
                    // throwOnError makes an unknown builder name throw TypeLoadException instead
                    // of returning null.
                    Type type = typeof(Setting.CFGBuilderPage).Assembly.GetType("SelsaRio.Config.ConfigurationSetting.ConfigurationDevices." + args[0], true);
                    // Builders with a single-string constructor receive the verify password; the
                    // others need a parameterless constructor, or CreateInstance throws.
                    Setting.CFGBuilderPage builder = (Setting.CFGBuilderPage)(type.GetConstructor(new[] { typeof(string) }) != null
                        ? Activator.CreateInstance(type, verifyPwd)
                        : Activator.CreateInstance(type));
                    builder.DeviceModel = setting.DeviceCode.HexToByte();
                    // MinFw is decimal text turned into two hex digits first, so "12" becomes the
                    // byte 0x0C.
                    builder.FirmWare = setting.MinFw.DecimalToHex().HexToByte();
                    new Setting.CFGDirectorPages().Construct(builder, setting, stream);
                }
            }

            byte[] file = File.ReadAllBytes(args[2]);
            Console.WriteLine($"{args[2]}: {file.Length} bytes");
            for (int offset = 0; offset < file.Length; offset += 512)
            {
                // A first byte of 0xFF marks an unwritten page. Otherwise bytes 0-6 print as
                // ASCII, 7-8 as model, 9 as firmware and 266-281 as the MD5.
                Console.WriteLine(file[offset] == 0xFF
                    ? "  (blank page)"
                    : $"  {Encoding.ASCII.GetString(file, offset, 7)} model {Convert.ToHexString(file, offset + 7, 2)} firmware {file[offset + 9]} MD5 {Convert.ToHexString(file, offset + 266, 16)}");
            }
            return 0;
        }
    }
}
