/*
 * Copies prebuilt binaries from the fixed relative folders srv, client and web into a caller-given
 * directory, logging each file. Each public method checks that its source folder exists relative
 * to the current directory and throws InvalidOperationException if not. It then uses one shared
 * recursive copy that overwrites existing files. The copy returns true or throws; it never returns
 * false.
 */
using System;
using System.IO;
using System.Linq;

namespace csbehereupd
{
    public class BinariesUpdater
    {
        private const string SERVICE_ARCHIVE_PATH = "srv";
        private const string CLIENT_ARCHIVE_PATH = "client";
        private const string WEB_ARCHIVE_PATH = "web";

        public static bool UpdateService(string path, StringWriter log)
        {
            if (!Directory.Exists(SERVICE_ARCHIVE_PATH))
            {
                throw new InvalidOperationException("Service binaries not found");
            }

            return CopyDirectory(SERVICE_ARCHIVE_PATH, path,log);
        }

        public static bool UpdateClient(string path, StringWriter log)
        {
            if (!Directory.Exists(CLIENT_ARCHIVE_PATH))
            {
                throw new InvalidOperationException("Client binaries not found");
            }

            return CopyDirectory(CLIENT_ARCHIVE_PATH, path, log);
        }

        public static bool UpdateWebApp(string path, StringWriter log)
        {
            if (!Directory.Exists(WEB_ARCHIVE_PATH))
            {
                throw new InvalidOperationException("Web binaries not found");
            }

            return CopyDirectory(WEB_ARCHIVE_PATH, path, log);
        }

        private static bool CopyDirectory(string source, string outputDir, StringWriter log)
        {
            var sendDir = new DirectoryInfo(source);
            // The files are listed outside the try, so an error while listing the source is thrown
            // without being logged.
            var fileInfos = sendDir.GetFiles("*", SearchOption.AllDirectories).ToList();
            try
            {
                foreach (FileInfo fileInfo in fileInfos)
                {
                    // Strips the source root and its separator; for example, root C:\app\srv and
                    // file C:\app\srv\bin\a.dll give bin\a.dll.
                    var rel = fileInfo.FullName.Substring(sendDir.FullName.Length + 1);
                    var newpath = Path.Combine(outputDir, rel);
                    log.WriteLine("copying " + rel + " to " + newpath);
                    // Creates any missing subfolders of the target path first, since File.Copy
                    // does not create them.
                    new FileInfo(newpath).Directory.Create();
                    File.Copy(fileInfo.FullName, newpath,true);
                }
            }
            catch (Exception e)
            {
                log.WriteLine(e.Message);
                throw;
            }

            return true;
        }
    }
}
