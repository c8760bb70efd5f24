/*
 * Reads a logger report, choosing the parser entry point by file extension, and prints the status,
 * the error fields and the parsed data as indented JSON.
 */
using System;
using System.IO;
using Newtonsoft.Json;
using SelsaRio.DataParser;

namespace DataParserExample
{
    /// <summary>
    /// Reads a logger's PDF report, or its device JSON: DataParserExample &lt;report.pdf | device.json&gt;
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.Error.WriteLine("usage: DataParserExample <report.pdf | device.json>");
                return 1;
            }
            DordaRelDataParser parser = new DordaRelDataParser();
            // Only a .json suffix, in any case, is read as text for ReaderByStr. Every other path,
            // not just .pdf, goes to Reader as a file path.
            DordaRelDataResult result = args[0].EndsWith(".json", StringComparison.OrdinalIgnoreCase)
                ? parser.ReaderByStr(File.ReadAllText(args[0]))
                : parser.Reader(args[0]);

            Console.WriteLine($"Status: {result.Status}");
            Console.WriteLine($"ErrorCode: {result.ErrorCode}");
            Console.WriteLine($"ErrorMessage: {result.ErrorMessage}");
            Console.WriteLine(JsonConvert.SerializeObject(result.DataInfo, Formatting.Indented));
            // Exit code 2 separates a failed parse from the usage error's 1.
            return result.Status ? 0 : 2;
        }
    }
}
