/*
 * Replaces whatever sits at a folder path with a directory junction to another folder by running
 * cmd's mklink /J, and writes each step and mklink's output to the given log.
 */
using System;
using System.Diagnostics;
using System.IO;

namespace Lantavex.Base
{
    /// <summary>
    /// File system helpers.
    /// </summary>
    public static class FileSystemUtils
    {
        /// <summary>
        /// Makes the folder <paramref name="linkPath"/> a directory junction to <paramref name="targetPath"/>. An earlier junction
        /// there is replaced; a real folder there is kept under the name "&lt;folder&gt;_old_&lt;timestamp&gt;".
        /// </summary>
        public static void MakeHardLink(string linkPath, string targetPath, StringWriter log)
        {
            // The trailing separator is dropped so the "_old_" suffix lands on the folder name:
            // "C:\data\" becomes "C:\data", and the kept copy is "C:\data_old_" plus the timestamp
            // rather than a path inside the folder.
            linkPath = Path.GetFullPath(linkPath).TrimEnd(Path.DirectorySeparatorChar);
            if (Directory.Exists(linkPath))
            {
                // A junction carries the reparse point flag, and Directory.Delete removes only the
                // link, not the content of its target.
                if ((File.GetAttributes(linkPath) & FileAttributes.ReparsePoint) != 0)
                {
                    log.WriteLine("removing link " + linkPath);
                    Directory.Delete(linkPath);
                }
                else
                {
                    var kept = linkPath + "_old_" + DateTime.Now.ToString("yyyyMMddHHmmss");
                    log.WriteLine("moving " + linkPath + " to " + kept);
                    Directory.Move(linkPath, kept);
                }
            }

            log.WriteLine("linking " + linkPath + " to " + targetPath);
            using (var p = Process.Start(new ProcessStartInfo("cmd.exe", "/c mklink /J \"" + linkPath + "\" \"" + Path.GetFullPath(targetPath) + "\"")
            {
                CreateNoWindow = true,
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            }))
            {
                // Both streams are joined so that the log and the exception carry mklink's
                // message, whichever stream it used.
                var output = p.StandardOutput.ReadToEnd() + p.StandardError.ReadToEnd();
                p.WaitForExit();
                log.WriteLine(output.Trim());
                // A non-zero exit code means the link was not made; by then the earlier link has
                // already been removed or the folder moved.
                if (p.ExitCode != 0)
                    throw new IOException("Could not link " + linkPath + " to " + targetPath + ": " + output);
            }
        }
    }
}
