// Stands in for the company's servers as one host on 127.0.0.1: HTTP (sync service and
// device-data SOAP service on one port) and SMTP with STARTTLS (another port). Used by the command
// line (Program.cs) and, in-process, by tests. The data folder is created from the shipped seed
// (seed/sync-data*.json, seed/devices.json, embedded) when those files are missing.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Security.Cryptography.X509Certificates;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Newtonsoft.Json.Linq;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;

namespace StubServer
{
    public sealed class StubServerHost : IAsyncDisposable
    {
        /// <summary>Path of the sync service under the base URL (the app's Common.SynServicePage).</summary>
        public const string SyncServicePath = "/TORVANEXSyncService.svc";
        public const string DeviceServicePath = "/DeviceData.svc";

        readonly WebApplication app;
        readonly MailServer mail;
        bool stopped;

        StubServerHost(string dataDir, WebApplication app, int httpPort, MailServer mail, int smtpPort, X509Certificate2 cert)
        {
            DataDir = dataDir;
            this.app = app;
            HttpPort = httpPort;
            this.mail = mail;
            SmtpPort = smtpPort;
            SmtpCertificate = cert;
        }

        public string DataDir { get; }
        public int HttpPort { get; }
        public int SmtpPort { get; }
        /// <summary>http://127.0.0.1:&lt;HttpPort&gt; (the SyncURL handed to devices).</summary>
        public string BaseUrl => "http://127.0.0.1:" + HttpPort;
        /// <summary>Value for the app setting RALBETO_DEVICE_SERVICE_URL.</summary>
        public string DeviceServiceUrl => BaseUrl + DeviceServicePath;
        /// <summary>Folder where each received mail is written as an .eml file.</summary>
        public string MailFolder => Path.Combine(DataDir, "mail");
        /// <summary>The sync service's data file.</summary>
        public string SyncDataFile => Path.Combine(DataDir, "sync-data.json");
        /// <summary>The device-data service's data file.</summary>
        public string DevicesFile => Path.Combine(DataDir, "devices.json");
        /// <summary>The SMTP server's certificate (trusted for the current user).</summary>
        public X509Certificate2 SmtpCertificate { get; }

        static string SeedText(string resource)
        {
            using var reader = new StreamReader(Assembly.GetExecutingAssembly().GetManifestResourceStream(resource));
            return reader.ReadToEnd();
        }

        /// <summary>Starts all three services on 127.0.0.1; a port of 0 picks a free one.</summary>
        public static async Task<StubServerHost> StartAsync(string dataDir, int httpPort = 0, int smtpPort = 0)
        {
            dataDir = Path.GetFullPath(dataDir);
            Directory.CreateDirectory(dataDir);
            string devicesFile = Path.Combine(dataDir, "devices.json");
            if (!File.Exists(devicesFile))
                File.WriteAllText(devicesFile, SeedText("seed.devices.json"));
            // The seed's rows come in several files (sync-data.json, then sync-data.<part>.json for
            // the rows of one group of jobs), merged type by type.
            string syncFile = Path.Combine(dataDir, "sync-data.json");
            if (!File.Exists(syncFile))
            {
                JObject data = JObject.Parse(SeedText("seed.sync-data.json"));
                foreach (string part in Assembly.GetExecutingAssembly().GetManifestResourceNames().Where(n => n.StartsWith("seed.sync-data.") && n != "seed.sync-data.json").OrderBy(n => n))
                    foreach (JProperty rows in ((JObject)JObject.Parse(SeedText(part))["rows"]).Properties())
                        if (data["rows"][rows.Name] is JArray existing)
                            foreach (JToken row in (JArray)rows.Value)
                                existing.Add(row);
                        else
                            data["rows"][rows.Name] = rows.Value;
                File.WriteAllText(syncFile, data.ToString());
            }

            int actualHttp = 0;
            var sync = new SyncService(Path.Combine(dataDir, "sync-data.json"));
            var devices = new DeviceService(Path.Combine(dataDir, "devices.json"), () => "http://127.0.0.1:" + actualHttp);

            WebApplicationBuilder builder = WebApplication.CreateSlimBuilder(new WebApplicationOptions { ContentRootPath = AppContext.BaseDirectory });
            builder.Logging.SetMinimumLevel(LogLevel.Warning);
            builder.WebHost.ConfigureKestrel(k =>
            {
                k.Listen(IPAddress.Loopback, httpPort);
                k.Limits.MaxRequestBodySize = null;   // uploads carry pictures
            });
            WebApplication app = builder.Build();

            app.MapPost(SyncServicePath + "/{scope}/sync", async (HttpContext c) =>
            {
                string body = await new StreamReader(c.Request.Body).ReadToEndAsync();
                string reply;
                try { reply = sync.Handle(body); }
                catch (ArgumentException ex) { return Results.Text("Bad sync request: " + ex.Message, "text/plain", null, 400); }
                catch (Exception ex) { return Results.Text("Sync service failed: " + ex.Message, "text/plain", null, 500); }
                return Results.Text(reply, "application/json");
            });
            app.MapPost(DeviceServicePath, async (HttpContext c) =>
            {
                string body = await new StreamReader(c.Request.Body).ReadToEndAsync();
                (int status, string xml) = devices.Handle(c.Request.Headers["SOAPAction"].ToString(), body);
                return Results.Text(xml, "text/xml; charset=utf-8", null, status);
            });

            await app.StartAsync();
            actualHttp = new Uri(app.Urls.First()).Port;
            try
            {
                X509Certificate2 cert = MailServer.Certificate(Path.Combine(dataDir, "smtp-cert.pfx"));
                if (smtpPort == 0) smtpPort = FreePort();
                var mail = new MailServer(smtpPort, cert, Path.Combine(dataDir, "mail"));
                return new StubServerHost(dataDir, app, actualHttp, mail, smtpPort, cert);
            }
            catch
            {
                await app.StopAsync();
                await app.DisposeAsync();
                throw;
            }
        }

        static int FreePort()
        {
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        /// <summary>Completes when the HTTP host is asked to stop (Ctrl+C, SIGTERM).</summary>
        internal Task WaitForShutdownAsync() => app.WaitForShutdownAsync();

        public async Task StopAsync()
        {
            if (stopped) return;
            stopped = true;
            await mail.StopAsync();
            await app.StopAsync();
            await app.DisposeAsync();
        }

        public async ValueTask DisposeAsync() => await StopAsync();
    }
}
