/*
 * Runs the web app in a separate host process under mono on a free loopback port and drives it
 * over HTTP. The login page must carry its form and its antiforgery token, a login with an empty
 * password must return the error block, and an unknown path must give 404. AppDir is also used by
 * other tests to find the web app's folder.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using Xunit;

namespace CSBeHere.Tests.Web
{
    /// <summary>
    /// PelriDor served by the IIS stand-in host, as the README starts it.
    /// </summary>
    public class HostTests
    {
        /// <summary>
        /// Walks up from the test output folder until a parent directory holds PelriDor/Web.config.
        /// </summary>
        internal static string AppDir()
        {
            var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (dir != null && !File.Exists(Path.Combine(dir.FullName, "PelriDor", "Web.config")))
                dir = dir.Parent;
            return Path.Combine(dir.FullName, "PelriDor");
        }

        /// <summary>
        /// Listening on port 0 makes the operating system pick a free port, which is read back and
        /// then released for the host to use.
        /// </summary>
        static int FreePort()
        {
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        [Fact]
        public void LoginPageIsServedAndAnIncompleteLoginIsRefusedWithItsMessage()
        {
            int port = FreePort();
            var host = Process.Start(new ProcessStartInfo("mono", $"\"{Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "MiniAspHost.exe")}\" \"{AppDir()}\" {port}")
            { UseShellExecute = false, RedirectStandardOutput = true });
            try
            {
                // Blocks until the host prints its first line, which must say listening, before
                // any request is sent.
                Assert.Contains("listening", host.StandardOutput.ReadLine());
                var web = new CookieWebClient();
                var url = $"http://127.0.0.1:{port}/";

                string login = web.DownloadString(url);
                Assert.Contains("action=\"/Login/Authorise\"", login);
                // The antiforgery token from the page must be posted back with the form, and the
                // cookie-keeping client sends the cookie that goes with it.
                var token = Regex.Match(login, "name=\"__RequestVerificationToken\" type=\"hidden\" value=\"([^\"]+)\"").Groups[1].Value;

                var form = new System.Collections.Specialized.NameValueCollection { { "__RequestVerificationToken", token }, { "nick", "jnovak" }, { "Password", "" } };
                // Posts the fields form-encoded; the empty Password makes the login incomplete.
                string refused = System.Text.Encoding.UTF8.GetString(web.UploadValues(url + "Login/Authorise", form));
                Assert.Contains("id=\"login-error\"", refused);

                // WebClient throws WebException on an error status, and the response inside the
                // exception gives the 404.
                var notFound = Assert.Throws<WebException>(() => web.DownloadString(url + "Nope/Nothing"));
                Assert.Equal(HttpStatusCode.NotFound, ((HttpWebResponse)notFound.Response).StatusCode);
            }
            finally
            {
                // The host is killed even when an assert fails, so no process is left holding the
                // port.
                host.Kill();
                host.WaitForExit(5000);
            }
        }

        class CookieWebClient : WebClient
        {
            /// <summary>
            /// One container per client carries cookies from the login page into the following
            /// post.
            /// </summary>
            readonly CookieContainer cookies = new CookieContainer();
            protected override WebRequest GetWebRequest(Uri address)
            {
                var r = (HttpWebRequest)base.GetWebRequest(address);
                r.CookieContainer = cookies;
                // The timeout is in milliseconds, so 120000 is two minutes.
                r.Timeout = 120000;
                return r;
            }
        }
    }
}
