/*
 * Stores passwords as Base64 text protected with Windows DPAPI under the current user's profile,
 * turning SecureString into a plain string on the way in and back on the way out. EncryptString
 * and DecryptString undo each other only for the same Windows user and the same entropy bytes.
 */
using System;
using System.Security.Cryptography;
using System.Security;
using System.Text;
using System.Runtime.InteropServices;


namespace Csbehere.Utils
{
    public class PasswordUtils
    {

        /// <summary>
        /// Passed as extra entropy to both Protect and Unprotect, so data protected with one value
        /// cannot be unprotected with another.
        /// </summary>
        static byte[] entropy = System.Text.Encoding.Unicode.GetBytes("Salt Is Not A Password");

        /// <summary>
        /// Encrypt the given string using DPAPI for the current user.
        /// </summary>
        public static string EncryptString(System.Security.SecureString input)
        {
            // Text is encoded as UTF-16 before protecting, which matches the Unicode decoding in
            // DecryptString.
            byte[] encryptedData = System.Security.Cryptography.ProtectedData.Protect(System.Text.Encoding.Unicode.GetBytes(ToInsecureString(input)), entropy, System.Security.Cryptography.DataProtectionScope.CurrentUser);
            return Convert.ToBase64String(encryptedData);
        }

        /// <summary>
        /// Decrypt the given string using DPAPI for the current user.
        /// </summary>
        public static SecureString DecryptString(string encryptedData)
        {
            try
            {
                byte[] decryptedData = System.Security.Cryptography.ProtectedData.Unprotect(Convert.FromBase64String(encryptedData), entropy, System.Security.Cryptography.DataProtectionScope.CurrentUser);
                return ToSecureString(System.Text.Encoding.Unicode.GetString(decryptedData));
            }
            catch
            {
                // Any failure, such as bad Base64 or data protected for another user, yields an
                // empty SecureString, which callers cannot tell apart from an empty password.
                return new SecureString();
            }
        }

        public static SecureString ToSecureString(string input)
        {
            SecureString secure = new SecureString();
            foreach (char c in input)
            {
                secure.AppendChar(c);
            }
            secure.MakeReadOnly();
            return secure;
        }

        public static string ToInsecureString(SecureString input)
        {
            string returnValue = string.Empty;
            IntPtr ptr = Marshal.SecureStringToBSTR(input);
            try
            {
                returnValue = Marshal.PtrToStringBSTR(ptr);
            }
            finally
            {
                // Runs even if reading the BSTR throws, zeroing the unmanaged copy before freeing
                // it.
                Marshal.ZeroFreeBSTR(ptr);
            }
            return returnValue;
        }
    }

}
