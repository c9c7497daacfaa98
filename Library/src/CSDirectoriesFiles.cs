/*
 * Grants file permissions and copies directory trees. AddFileSecurity reads a file's access
 * control list, appends one rule and writes the whole list back. The public CopyAll wraps both
 * paths in DirectoryInfo objects and hands them to the private overload. That overload creates the
 * destination, copies the files at the current level, then recurses once for each subdirectory.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.ServiceProcess;
using System.Data.SqlClient;
using System.DirectoryServices;

    public static class CSDirectoriesFiles
    {
        public static void AddFileSecurity(string fileName, string account, System.Security.AccessControl.FileSystemRights rights, System.Security.AccessControl.AccessControlType controlType)
        {
            // The rule is added to this in-memory security object, and the file itself is
            // unchanged until SetAccessControl writes it back.
            var fSecurity = System.IO.File.GetAccessControl(fileName);

            fSecurity.AddAccessRule(new System.Security.AccessControl.FileSystemAccessRule(account,rights,controlType));

            System.IO.File.SetAccessControl(fileName, fSecurity);
        }

        public static void CopyAll(string sourcePath, string destinationPath, bool overwrite)
        {
            CopyAll(new DirectoryInfo(sourcePath), new DirectoryInfo(destinationPath), overwrite);
        }

        private static void CopyAll(DirectoryInfo source, DirectoryInfo destination, bool overwrite)
        {
            // Check if the target directory exists, if not, create it.
            if (Directory.Exists(destination.FullName) == false)
            {
                Directory.CreateDirectory(destination.FullName);
            }

            // Copy each file into it’s new directory.
            foreach (var fileInfo in source.GetFiles())
            {
                // When overwrite is false, CopyTo throws if a file with the same name already
                // exists in the destination.
                fileInfo.CopyTo(Path.Combine(destination.FullName, fileInfo.Name), overwrite);
            }

            // Copy each subdirectory using recursion.
            foreach (var directoryInfo in source.GetDirectories())
            {
                // CreateSubdirectory returns the existing folder if one is already there, so
                // copying into an existing tree merges it; recursion depth equals the depth of the
                // source tree.
                var nextTargetSubDir =
                    destination.CreateSubdirectory(directoryInfo.Name);
                CopyAll(directoryInfo, nextTargetSubDir, overwrite);
            }
        }
    }
