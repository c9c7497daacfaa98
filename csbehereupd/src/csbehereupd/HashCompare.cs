/*
 * Computes SHA-1 hashes as 40-character uppercase hex strings and compares such strings without
 * regard to case.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;

namespace csbehereupd
{
    public static class HashCompare
    {
        public static string GetFileHash(string filename)
        {
            var bytes = File.ReadAllBytes(filename);
            return GetFileHash(bytes);
        }

        public static string GetFileHash(byte[] contents)
        {
            using (var sha = SHA1.Create())
            {
                var hash = sha.ComputeHash(contents);
                // BitConverter gives uppercase pairs like "AB-CD"; removing the dashes gives
                // "ABCD".
                return BitConverter.ToString(hash).Replace("-", string.Empty);
            }
        }

        public static string GetHash(string text)
        {
            // Every line break style becomes CRLF before hashing, so "a\nb" and "a\r\nb" hash the
            // same. \r\n is tried first, so it is never doubled.
            text = Regex.Replace(text, @"\r\n|\n\r|\n|\r", "\r\n");
            using (var sha = SHA1.Create())
            {
                var hash = sha.ComputeHash(Encoding.Default.GetBytes(text));
                return BitConverter.ToString(hash).Replace("-", string.Empty);
            }
        }

        public static bool CompareHashes(string hash1, string hash2)
        {
            // A null hash1 throws; a null hash2 gives false.
            return hash1.Equals(hash2, StringComparison.OrdinalIgnoreCase);
        }
    }
}
