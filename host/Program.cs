/*
 * Runs the app from the command line. Start.Run sets the phone up from the options and shows the
 * app; then each non-blank console line goes to Screen.Command, and any text it returns is
 * printed. Main returns 2 for a bad option, 1 when FormsPlatform.Crashes holds any entry, and
 * otherwise 0.
 */
using System;
using System.Threading;
using StandIn;

namespace MivaRio.Host
{
    public static class Program
    {
        /// <summary>Starts the app, then carries out the user's commands read from the console until "quit" or its end.</summary>
        public static int Main(string[] args)
        {
            FormsPlatform platform;
            try
            {
                platform = Start.Run(args);
            }
            catch (ArgumentException ex)
            {
                Console.Error.WriteLine(ex.Message);
                return 2;
            }
            var screen = new Screen(platform);
            string line;
            // The loop stops at the end of input, when ReadLine gives null, or at a line that
            // reads "quit" once its surrounding spaces are trimmed.
            while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
            {
                if (line.Trim().Length == 0) continue;
                try
                {
                    var shown = screen.Command(line);
                    if (shown != null) Console.WriteLine(shown);
                }
                catch (Exception ex) when (ex is InvalidOperationException || ex is IndexOutOfRangeException || ex is FormatException)
                {
                    // Only these three exception types are printed with a "?" prefix, and the loop
                    // goes on; any other exception leaves Main.
                    Console.WriteLine("? " + ex.Message);
                }
            }
            Thread.Sleep(1000);
            return FormsPlatform.Crashes.Count == 0 ? 0 : 1;
        }
    }
}
