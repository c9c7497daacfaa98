/*
 * Hashes strings with SHA-256 and makes random strings with Membership.GeneratePassword. Passing 0
 * as its second argument requires no minimum number of non-alphanumeric characters.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using System.Web.Security;

namespace Csbehere.commoncs
{
    class StringUtils
    {
        public static byte[] GetSha256HashDataAsBytes(String data)
        {
            using (var sha256 = SHA256.Create())
            {
                // The bytes come from Encoding.Default, so matching hashes need the same default
                // encoding.
                return sha256.ComputeHash(Encoding.Default.GetBytes(data));
            }
        }

        public static String GenerateSalt()
        {
            return Membership.GeneratePassword(10, 0);
        }

        public static String GenerateLoginToken()
        {
            return Membership.GeneratePassword(50, 0);
        }
    }
}
