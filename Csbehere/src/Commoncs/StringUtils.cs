/*
 * Static helpers that hash a string with SHA-256 and draw random 10- or 50-character strings.
 */
using System.Text;
using System.Security.Cryptography;

namespace Csbehere.commoncs
{
    class StringUtils
    {
        public static byte[] GetSha256HashDataAsBytes(string data)
        {
            using (SHA256 sha256 = SHA256.Create())
            {
                // Encoding.Default follows the machine's code page on .NET Framework, so identical
                // text can hash differently on differently configured machines.
                return sha256.ComputeHash(Encoding.Default.GetBytes(data));
            }
        }

        public static string GenerateSalt()
        {
            return System.Web.Security.Membership.GeneratePassword(10, 0);
        }

        public static string GenerateLoginToken()
        {
            return System.Web.Security.Membership.GeneratePassword(50, 0);
        }
    }
}
