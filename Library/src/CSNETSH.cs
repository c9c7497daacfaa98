using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace Library
{
    /// <summary>
    /// HTTP URL reservations of http.sys through netsh.
    /// </summary>
    public static class CSNETSH
    {
        private static string RunNetsh(string arguments)
        {
            var process = new Process()
            {
                StartInfo = new ProcessStartInfo()
                {
                    CreateNoWindow = true,
                    RedirectStandardOutput = true,
                    UseShellExecute = false,
                    FileName = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.System), "netsh.exe"),
                    Arguments = arguments
                }
            };
            process.Start();
            var output = process.StandardOutput.ReadToEnd();
            process.WaitForExit();
            if (process.ExitCode != 0)
                throw new Exception("netsh " + arguments + " failed:\n" + output);
            return output;
        }

        /// <summary>
        /// The account the URL is reserved for ("DOMAIN\user"); throws when there is no reservation.
        /// The labels of netsh's listing are localized, so the first "label: value" line holding an account name is taken.
        /// </summary>
        public static string GetHttpUrlAclUser(string url)
        {
            var output = RunNetsh("http show urlacl url=" + url);
            var user = output.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries)
                .SkipWhile(l => l.IndexOf(url, StringComparison.OrdinalIgnoreCase) < 0)
                .Skip(1)
                .Select(l => Regex.Match(l, @"^\s*[^:]+:\s*(\S[^:]*\\.*?)\s*$"))
                .FirstOrDefault(m => m.Success);
            if (user == null)
                throw new Exception("No reservation of " + url + " found");
            return user.Groups[1].Value;
        }

        /// <summary>
        /// Reserves the URL for the account.
        /// </summary>
        public static void SetHttpUrlAcl(string url, string user)
        {
            RunNetsh("http add urlacl url=" + url + " user=\"" + user + "\"");
        }
    }
}
