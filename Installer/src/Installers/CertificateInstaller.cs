/*
 * Install creates a new self-signed certificate with a 2048-bit RSA key whose subject and DNS name
 * are CertName. It adds the certificate to the local machine's personal and trusted root stores.
 * Then, through netsh, it replaces the http.sys SSL binding on IpPort and the URL reservation for
 * that port. Each run makes a fresh certificate, and the old binding and reservation are deleted
 * first, so a rerun points them at the new one. Failures throw; Install otherwise returns true.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using Library;

namespace Installer.Installers
{
    /// <summary>
    /// Certificate step: a self-signed server certificate in the machine's stores, bound with http.sys to the service's
    /// HTTPS port, and the URL reserved for the service's account.
    /// </summary>
    class CertificateInstaller
    {
        readonly IInstallerMain _main;

        public CertificateInstaller(IInstallerMain main)
        {
            _main = main;
        }

        public bool Installed { get; private set; }

        /// <summary>Validity in years.</summary>
        public int ValidTo { get; set; }
        public string AppId { get; set; }
        /// <summary>"ip:port" of the binding, e.g. 0.0.0.0:43533.</summary>
        public string IpPort { get; set; }
        public string CertName { get; set; }
        public string AccountName { get; set; }

        public bool Install()
        {
            _main.StartAction("Creating certificate " + CertName + "...");
            X509Certificate2 cert;
            using (var rsa = RSA.Create(2048))
            {
                var request = new CertificateRequest("CN=" + CertName, rsa, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
                // The enhanced key usage extension is added as non-critical.
                request.CertificateExtensions.Add(new X509EnhancedKeyUsageExtension(new OidCollection { new Oid("1.3.6.1.5.5.7.3.1") }, false));
                var sans = new SubjectAlternativeNameBuilder();
                sans.AddDnsName(CertName);
                request.CertificateExtensions.Add(sans.Build());
                // Validity runs from one day before now to ValidTo years ahead. For example,
                // ValidTo 10 gives about ten years and one day.
                using (var created = request.CreateSelfSigned(DateTimeOffset.Now.AddDays(-1), DateTimeOffset.Now.AddYears(ValidTo)))
                    // Re-imported so that the private key is kept in the machine's key store.
                    cert = new X509Certificate2(created.Export(X509ContentType.Pfx), (string)null, X509KeyStorageFlags.MachineKeySet | X509KeyStorageFlags.PersistKeySet);
            }
            // The personal store holds the certificate that is bound below. Adding it to Root as
            // well makes this self-signed certificate trusted on this machine.
            foreach (var storeName in new[] { StoreName.My, StoreName.Root })
                using (var store = new X509Store(storeName, StoreLocation.LocalMachine))
                {
                    store.Open(OpenFlags.ReadWrite);
                    store.Add(cert);
                }
            _main.EndAction(cert.Thumbprint);

            _main.StartAction("Binding certificate to " + IpPort + "...");
            // The delete is allowed to fail, which it does when no binding exists yet. The add
            // that follows must succeed.
            Netsh("http delete sslcert ipport=" + IpPort, false);
            // AppId is given without braces; netsh needs the GUID wrapped in them.
            Netsh("http add sslcert ipport=" + IpPort + " certhash=" + cert.Thumbprint + " appid={" + AppId + "}", true);
            _main.EndAction("ok");

            var url = "https://+:" + IpPort.Substring(IpPort.LastIndexOf(':') + 1) + "/";
            _main.StartAction("Reserving " + url + " for " + AccountName + "...");
            Netsh("http delete urlacl url=" + url, false);
            CSNETSH.SetHttpUrlAcl(url, AccountName);
            _main.EndAction("ok");

            Installed = true;
            return true;
        }

        /// <summary>
        /// With mustSucceed false, the exit code is ignored. The output is still read before
        /// waiting, so the process cannot block on a full pipe.
        /// </summary>
        static void Netsh(string arguments, bool mustSucceed)
        {
            using (var p = Process.Start(new ProcessStartInfo(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.System), "netsh.exe"), arguments)
            {
                CreateNoWindow = true,
                UseShellExecute = false,
                RedirectStandardOutput = true
            }))
            {
                var output = p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                if (mustSucceed && p.ExitCode != 0)
                    throw new Exception("netsh " + arguments + " failed: " + output);
            }
        }
    }
}
