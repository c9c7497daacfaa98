/*
 * Checks, creates and updates local Windows user accounts through the WinNT directory provider,
 * bound to this computer's name. Each method opens and disposes its own computer entry.
 */
using System;
using System.DirectoryServices;
using System.Runtime.InteropServices;

namespace Library
{
    /// <summary>
    /// Local Windows accounts of this computer (the WinNT provider of the local account database).
    /// </summary>
    public static class CSWinAccounts
    {
        private static DirectoryEntry LocalComputer() => new DirectoryEntry("WinNT://" + Environment.MachineName + ",computer");

        public static bool ExistsUser(string name)
        {
            using (var computer = LocalComputer())
            {
                try
                {
                    // Find throws COMException when no user has that name, and the found entry is
                    // disposed at once, since only existence is reported.
                    using (computer.Children.Find(name, "user"))
                        return true;
                }
                catch (COMException)
                {
                    // Every COMException from Find is reported as a missing user.
                    return false;
                }
            }
        }

        /// <summary>
        /// Creates the account with a password that does not expire and adds it to the local group.
        /// </summary>
        public static void CreateUser(string name, string password, string group, string description)
        {
            using (var computer = LocalComputer())
            using (var user = computer.Children.Add(name, "user"))
            {
                // Password and properties are only staged; the account is created at
                // CommitChanges.
                user.Invoke("SetPassword", password);
                if (!string.IsNullOrEmpty(description))
                    user.Invoke("Put", "Description", description);
                // ADS_UF_DONT_EXPIRE_PASSWD
                user.Invoke("Put", "UserFlags", 0x10000);
                user.CommitChanges();

                // The account must already be committed here, because the group is given the
                // user's path; an unknown group throws after the account exists.
                if (!string.IsNullOrEmpty(group))
                    using (var grp = computer.Children.Find(group, "group"))
                        grp.Invoke("Add", user.Path);
            }
        }

        public static void UpdateUser(string name, string password)
        {
            // Find throws COMException when the user does not exist.
            using (var computer = LocalComputer())
            using (var user = computer.Children.Find(name, "user"))
            {
                user.Invoke("SetPassword", password);
                user.CommitChanges();
            }
        }
    }
}
