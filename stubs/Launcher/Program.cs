// Stands in for the host program: starts the app as the Android launcher does and gives the device's
// screen and touch as a console. Usage: Launcher [DATA_DIR] (else RALBETO_DATA_DIR, else ./ralbeto-data);
// one command a line on standard input, until its end or `quit`.
using System;

namespace Launcher
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            string dataDir = args.Length > 0 ? args[0] : Environment.GetEnvironmentVariable("RALBETO_DATA_DIR");
            var host = new LauncherHost(Console.Out);
            host.Start(string.IsNullOrEmpty(dataDir) ? "ralbeto-data" : dataDir);
            string line;
            while (!host.Ended && (line = Console.ReadLine()) != null && line.Trim() != "quit")
                host.Send(line);
            host.Stop();
            return 0;
        }
    }
}
