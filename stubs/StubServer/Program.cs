// Stands in for the company's servers from the command line: starts StubServerHost (sync service
// and device-data service over HTTP, mail server over SMTP, all on 127.0.0.1) and runs until
// Ctrl+C.
//   dotnet run --project stubs/StubServer -- [--data DIR] [--http-port N] [--smtp-port N]
// Defaults come from STUBSERVER_DATA (./server-data), STUBSERVER_HTTP_PORT (9896) and
// STUBSERVER_SMTP_PORT (2525); a port of 0 picks a free one.
using System;
using System.Globalization;
using System.Threading.Tasks;

namespace StubServer
{
    public static class Program
    {
        public static async Task<int> Main(string[] args)
        {
            string data = Environment.GetEnvironmentVariable("STUBSERVER_DATA") ?? "server-data";
            string http = Environment.GetEnvironmentVariable("STUBSERVER_HTTP_PORT") ?? "9896";
            string smtp = Environment.GetEnvironmentVariable("STUBSERVER_SMTP_PORT") ?? "2525";
            for (int i = 0; i < args.Length; i++)
            {
                string value = i + 1 < args.Length ? args[i + 1] : null;
                switch (args[i])
                {
                    case "--data": data = value; i++; break;
                    case "--http-port": http = value; i++; break;
                    case "--smtp-port": smtp = value; i++; break;
                    default:
                        Console.Error.WriteLine("usage: StubServer [--data DIR] [--http-port N] [--smtp-port N]");
                        return args[i] == "--help" || args[i] == "-h" ? 0 : 2;
                }
            }
            if (data == null || !int.TryParse(http, NumberStyles.None, CultureInfo.InvariantCulture, out int httpPort)
                || !int.TryParse(smtp, NumberStyles.None, CultureInfo.InvariantCulture, out int smtpPort))
            {
                Console.Error.WriteLine("usage: StubServer [--data DIR] [--http-port N] [--smtp-port N]");
                return 2;
            }

            await using StubServerHost host = await StubServerHost.StartAsync(data, httpPort, smtpPort);
            Console.WriteLine("StubServer data folder: " + host.DataDir);
            Console.WriteLine("  sync service   " + host.BaseUrl + StubServerHost.SyncServicePath + "/{scope}/sync");
            Console.WriteLine("  device service " + host.DeviceServiceUrl);
            Console.WriteLine("  mail (SMTP)    127.0.0.1:" + host.SmtpPort + " with STARTTLS, messages in " + host.MailFolder);
            Console.WriteLine("Settings for the app:");
            Console.WriteLine("  RALBETO_DEVICE_SERVICE_URL=" + host.DeviceServiceUrl);
            Console.WriteLine("  RALBETO_SMTP_HOST=localhost");
            Console.WriteLine("  RALBETO_SMTP_PORT=" + host.SmtpPort);
            Console.WriteLine("Ctrl+C stops.");
            await host.WaitForShutdownAsync();
            return 0;
        }
    }
}
