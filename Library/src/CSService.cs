/*
 * Reports whether a Windows service is installed and grants an account rights on a service through
 * the service control manager. SetServicePermissions opens the manager, then the service, and
 * reads its DACL in two calls: one to learn the size, one to fill the buffer. It appends an allow
 * entry and writes the whole DACL back. Both handles are closed in finally blocks, the service
 * before the manager.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.AccessControl;
using System.Security.Principal;
using System.ServiceProcess;

namespace Library
{
    /// <summary>
    /// Windows services: existence and access rights (service control manager).
    /// </summary>
    public static class CSService
    {
        public static bool ServiceIsInstalled(string serviceName)
        {
            // Matches the short service name case-insensitively, so "spooler" finds "Spooler";
            // display names are not compared.
            return ServiceController.GetServices().Any(s => string.Equals(s.ServiceName, serviceName, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Connect is enough to open a service; READ_CONTROL and WRITE_DAC are the rights the
        /// service handle needs to read and replace its DACL.
        /// </summary>
        const uint SC_MANAGER_CONNECT = 0x0001;
        const uint READ_CONTROL = 0x00020000;
        const uint WRITE_DAC = 0x00040000;

        [DllImport("advapi32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        static extern IntPtr OpenSCManager(string machineName, string databaseName, uint access);

        [DllImport("advapi32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        static extern IntPtr OpenService(IntPtr scManager, string serviceName, uint access);

        [DllImport("advapi32.dll", SetLastError = true)]
        static extern bool QueryServiceObjectSecurity(IntPtr service, SecurityInfos securityInformation, byte[] securityDescriptor, uint bufferSize, out uint bytesNeeded);

        [DllImport("advapi32.dll", SetLastError = true)]
        static extern bool SetServiceObjectSecurity(IntPtr service, SecurityInfos securityInformation, byte[] securityDescriptor);

        [DllImport("advapi32.dll", SetLastError = true)]
        static extern bool CloseServiceHandle(IntPtr handle);

        /// <summary>
        /// Adds an access-allowed entry with the given service access mask (e.g. 0x0010 SERVICE_START) for the account to the service's DACL.
        /// </summary>
        public static void SetServicePermissions(string serviceName, SecurityIdentifier sid, int accessMask)
        {
            var scm = OpenSCManager(null, null, SC_MANAGER_CONNECT);
            if (scm == IntPtr.Zero)
                throw new Win32Exception();
            try
            {
                var service = OpenService(scm, serviceName, READ_CONTROL | WRITE_DAC);
                if (service == IntPtr.Zero)
                    throw new Win32Exception();
                try
                {
                    // The empty-buffer call only reports the required size in needed, so its
                    // result is not checked; errors surface from the second call.
                    QueryServiceObjectSecurity(service, SecurityInfos.DiscretionaryAcl, new byte[0], 0, out uint needed);
                    var buffer = new byte[needed];
                    if (!QueryServiceObjectSecurity(service, SecurityInfos.DiscretionaryAcl, buffer, needed, out needed))
                        throw new Win32Exception();

                    // The buffer holds a self-relative descriptor in which only the DACL was
                    // requested.
                    var descriptor = new RawSecurityDescriptor(buffer, 0);
                    var dacl = descriptor.DiscretionaryAcl;
                    // Inserting at dacl.Count appends the entry last; each call adds another
                    // entry, even for a SID already present.
                    dacl.InsertAce(dacl.Count, new CommonAce(AceFlags.None, AceQualifier.AccessAllowed, accessMask, sid, false, null));
                    descriptor.DiscretionaryAcl = dacl;

                    // Sized after the insert so that BinaryLength includes the new entry.
                    var result = new byte[descriptor.BinaryLength];
                    descriptor.GetBinaryForm(result, 0);
                    if (!SetServiceObjectSecurity(service, SecurityInfos.DiscretionaryAcl, result))
                        throw new Win32Exception();
                }
                finally
                {
                    CloseServiceHandle(service);
                }
            }
            finally
            {
                CloseServiceHandle(scm);
            }
        }
    }
}
