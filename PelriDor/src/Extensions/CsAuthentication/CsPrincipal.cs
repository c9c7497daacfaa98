/*
 * Represents the signed-in user, holding module names and numeric role ids, and answers the checks
 * made by CsAuthorizeAttribute. The module string being requested is treated as a list. It matches
 * if any module the user holds appears in it as a whole word. Role checks take the Role enum, and
 * the string overload of IsInRole throws NotSupportedException.
 */
using System;
using System.Security.Principal;
using System.Linq;

namespace PelriDor.Extensions.CsAuthentication
{
    public class CsPrincipal : IPrincipal
    {
        public int UserId { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Email { get; set; }
        public string[] Modules { get; set; }
        public int[] Roles { get; set; }

        public IIdentity Identity { get; private set; }

        public bool IsInModule(string modul)
        {
            if (Modules.Any(m => ContainsModuleName(modul, m)))
            {
                return true;
            }
            return false;
        }

        private static bool ContainsModuleName(string list, string name)
        {
            if (string.IsNullOrEmpty(list) || string.IsNullOrEmpty(name))
                return false;
            int i = list.IndexOf(name, StringComparison.Ordinal);
            while (i >= 0)
            {
                int end = i + name.Length;
                // For example, with list "Sales,Admin" and name "Admin", the match at 6 follows
                // ',' and ends at 11, the string's length, so it counts. With "SalesAdmin", the
                // 's' before index 5 fails the start check and the next search finds nothing.
                bool startOk = i == 0 || !(char.IsLetterOrDigit(list[i - 1]) || list[i - 1] == '_');
                bool endOk = end == list.Length || !(char.IsLetterOrDigit(list[end]) || list[end] == '_');
                if (startOk && endOk)
                    return true;
                i = list.IndexOf(name, i + 1, StringComparison.Ordinal);
            }
            return false;
        }

        public bool IsInRole(Role role)
        {
            return Roles.Contains((int)role);
        }

        public bool IsInRole(string role)
        {
            throw new System.NotSupportedException();
        }

        public CsPrincipal(string username)
        {
            Identity = new GenericIdentity(username);
        }
    }
}
