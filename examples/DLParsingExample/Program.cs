/*
 * Runs the codec once from the command line. It loads the codec file beside the executable, picks
 * the dictionaries for the version in the first argument, and sets the device default from the
 * second argument. It prints the parsed settings and can parse a third buffer over them. It then
 * writes the object back out as a buffer, resets it to the default and writes again. Init must
 * come before the version lookup. Print indexes Rules[0], which starts empty, so it runs only
 * after SetDefault.
 */
using System;
using System.IO;
using System.Linq;
using NGDLParsingCodec;
using NGSolutionGlobals;

namespace DLParsingExample
{
    /// <summary>
    /// A caller of the codec: dotnet run -- version "device default buffer" ["buffer"]
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length < 2)
            {
                Console.WriteLine("Usage: DLParsingExample <version> \"<device default buffer>\" [\"<buffer>\"]");
                return 1;
            }

            DLParsingCodec.Init(Path.Combine(AppContext.BaseDirectory, "DLParsingCodec.xml"));

            DLParsingGlobalData globalData = DLParsingCodec.GetDLParsingGlobalData(args[0]);
            if (globalData == null)
            {
                Console.WriteLine("Version " + args[0] + " is not supported.");
                return 1;
            }

            DLParsingParaCat paraCat = new DLParsingParaCat();
            paraCat.GlobalData = globalData;
            // Memory counts the space-separated tokens of the default buffer, so "0x10 0x12 0x00"
            // gives 3; empty entries from doubled spaces are dropped and not counted.
            paraCat.Memory = args[1].Split(' ', StringSplitOptions.RemoveEmptyEntries).Length;
            paraCat.EnableDisableParameter = new Parameter();
            paraCat.EnableDisableParameter.CurrentValue = new ParameterValue();
            // The enable parameter is set before any parsing, because IsEnabled is taken from this
            // value when a buffer is parsed, as the tests check.
            paraCat.EnableDisableParameter.CurrentValue.Value = "1";

            DLParsingCodec.SetDefault(paraCat, args[1]);
            Print(paraCat);

            // The third argument is optional; when given, it is parsed on top of the default and
            // replaces the settings just printed.
            if (args.Length > 2)
            {
                DLParsingCodec.DLPBufferToDLPDom(ref paraCat, args[2]);
                Print(paraCat);
            }

            string buffer;
            DLParsingCodec.DLPDomToDLPBuffer(paraCat, out buffer);
            Console.WriteLine("Buffer: " + buffer);

            // SetToDefault returns the object to the stored default buffer, so this second write
            // shows what the device default encodes to.
            DLParsingCodec.SetToDefault(paraCat);
            DLParsingCodec.DLPDomToDLPBuffer(paraCat, out buffer);
            Console.WriteLine("Buffer after SetToDefault: " + buffer);
            return 0;
        }

        private static void Print(DLParsingParaCat paraCat)
        {
            Console.WriteLine("Rule: " + paraCat.Rules[0].RuleName);
            Console.WriteLine("  Date format: " + Name(paraCat.DateFormat));
            Console.WriteLine("  Date seperator: " + Name(paraCat.DateSeperator));
            Console.WriteLine("  Simple date format: " + (paraCat.IsCustomDateFormat ? "custom" : Name(paraCat.SimpleDateFormat)));
            Console.WriteLine("  Gender option: " + Name(paraCat.GenderOption));
            Console.WriteLine("  Enabled: " + paraCat.IsEnabled);
            Console.WriteLine("  Output fields: " + string.Join(", ", paraCat.Rules[0].OutputFields.Select(f => f.Name)));
        }

        private static string Name(DLParsingField field)
        {
            return field == null ? "none" : field.Name;
        }
    }
}
