// Stands in for the mail server the app sends through (System.Net.Mail.SmtpClient with
// EnableSsl, i.e. STARTTLS). SMTP on 127.0.0.1 (SmtpServer package), STARTTLS offered with a
// self-signed certificate for "localhost" and 127.0.0.1, any credentials accepted. Each message is
// written, as received (MIME, attachments included), to <data>/mail/<time>-<id>.eml.
// The certificate is kept as <data>/smtp-cert.pfx and reused across starts; a new data folder takes
// the one kept in the current user's "My" store. It is added to the current user's Root store, which
// .NET on Linux trusts when it builds chains, so a client that accepts only SslPolicyErrors.None
// accepts it.
using System;
using System.Buffers;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using System.Threading.Tasks;
using SmtpServer;
using SmtpServer.Authentication;
using SmtpServer.Protocol;
using SmtpServer.Storage;

namespace StubServer
{
    internal sealed class MailServer
    {
        const string Subject = "CN=localhost, O=StubServer";

        readonly SmtpServer.SmtpServer server;
        readonly CancellationTokenSource stop = new CancellationTokenSource();
        readonly Task running;

        internal MailServer(int port, X509Certificate2 certificate, string mailFolder)
        {
            Directory.CreateDirectory(mailFolder);
            ISmtpServerOptions options = new SmtpServerOptionsBuilder()
                .ServerName("localhost")
                .Endpoint(e => e.Endpoint(new IPEndPoint(IPAddress.Loopback, port)).Certificate(certificate).IsSecure(false))
                .Build();
            var services = new SmtpServer.ComponentModel.ServiceProvider();
            services.Add(new FolderStore(mailFolder));
            services.Add(new DelegatingUserAuthenticator((user, password) => true));
            server = new SmtpServer.SmtpServer(options, services);
            running = server.StartAsync(stop.Token);
        }

        internal async Task StopAsync()
        {
            stop.Cancel();
            try { await running.ConfigureAwait(false); }
            catch (OperationCanceledException) { }
        }

        sealed class FolderStore : MessageStore
        {
            readonly string folder;
            internal FolderStore(string folder) { this.folder = folder; }

            public override async Task<SmtpResponse> SaveAsync(ISessionContext context, IMessageTransaction transaction,
                ReadOnlySequence<byte> buffer, CancellationToken cancellationToken)
            {
                string name = DateTime.Now.ToString("yyyyMMdd-HHmmss-fff") + "-" + Guid.NewGuid().ToString("N").Substring(0, 8);
                string tmp = Path.Combine(folder, name + ".tmp");
                using (FileStream f = File.Create(tmp))
                    foreach (ReadOnlyMemory<byte> segment in buffer)
                        await f.WriteAsync(segment, cancellationToken).ConfigureAwait(false);
                File.Move(tmp, Path.Combine(folder, name + ".eml"));
                return SmtpResponse.Ok;
            }
        }

        /// <summary>The kept certificate (data folder, else the user's My store), or a new one; then
        /// made trusted for the current user.</summary>
        internal static X509Certificate2 Certificate(string pfxFile)
        {
            X509Certificate2 cert = null;
            if (File.Exists(pfxFile)) cert = X509CertificateLoader.LoadPkcs12FromFile(pfxFile, null);
            if (cert != null && !Usable(cert)) cert = null;
            using (var my = new X509Store(StoreName.My, StoreLocation.CurrentUser))
            {
                my.Open(OpenFlags.ReadWrite);
                cert ??= my.Certificates.Find(X509FindType.FindBySubjectDistinguishedName, Subject, false)
                    .Where(c => Usable(c) && c.HasPrivateKey).OrderByDescending(c => c.NotAfter).FirstOrDefault();
                cert ??= Create();
                if (my.Certificates.Find(X509FindType.FindByThumbprint, cert.Thumbprint, false).Count == 0) my.Add(cert);
            }
            if (!File.Exists(pfxFile) || X509CertificateLoader.LoadPkcs12FromFile(pfxFile, null).Thumbprint != cert.Thumbprint)
                File.WriteAllBytes(pfxFile, cert.Export(X509ContentType.Pfx));
            using (var root = new X509Store(StoreName.Root, StoreLocation.CurrentUser))
            {
                root.Open(OpenFlags.ReadWrite);
                if (root.Certificates.Find(X509FindType.FindByThumbprint, cert.Thumbprint, false).Count == 0)
                    root.Add(X509CertificateLoader.LoadCertificate(cert.RawData));
            }
            return cert;
        }

        static bool Usable(X509Certificate2 c) => c.NotBefore <= DateTime.Now && c.NotAfter > DateTime.Now.AddDays(7);

        static X509Certificate2 Create()
        {
            using RSA rsa = RSA.Create(2048);
            var request = new CertificateRequest(Subject, rsa, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
            var san = new SubjectAlternativeNameBuilder();
            san.AddDnsName("localhost");
            san.AddIpAddress(IPAddress.Loopback);
            request.CertificateExtensions.Add(san.Build());
            request.CertificateExtensions.Add(new X509BasicConstraintsExtension(false, false, 0, true));
            request.CertificateExtensions.Add(new X509KeyUsageExtension(X509KeyUsageFlags.DigitalSignature | X509KeyUsageFlags.KeyEncipherment, true));
            request.CertificateExtensions.Add(new X509EnhancedKeyUsageExtension(new OidCollection { new Oid("1.3.6.1.5.5.7.3.1") }, false));
            using X509Certificate2 made = request.CreateSelfSigned(DateTimeOffset.Now.AddDays(-1), DateTimeOffset.Now.AddYears(5));
            // Re-load from PFX so the private key is usable by SslStream on every platform.
            return X509CertificateLoader.LoadPkcs12(made.Export(X509ContentType.Pfx), null, X509KeyStorageFlags.Exportable);
        }
    }
}
