namespace Csbehere.commoncs {
    /// <summary>
    /// Password hashing, salt and login token helpers.
    /// </summary>
    internal class StringUtils {
        /// <summary>
        /// vrati sha256 hash hesla v bytech. pro ulozeni do db.
        /// </summary>
        /// <param name="data">data k hashi</param>
        /// <returns>sha256 hash as bytes</returns>
        public static byte[] GetSha256HashDataAsBytes(string data) {
            // The hash object is disposed when the block ends, even on exception.
            using (System.Security.Cryptography.SHA256 shash = System.Security.Cryptography.SHA256.Create()) {
                // The bytes depend on the system's default encoding, so the same string hashes the
                // same only where that encoding matches. A null data throws.
                return shash.ComputeHash(System.Text.Encoding.Default.GetBytes(data));
            }
        }

        public static string GenerateSalt() {
            // Ten random characters; the 0 sets the least number of non-alphanumeric ones, not the
            // most.
            return System.Web.Security.Membership.GeneratePassword(10, 0);
        }

        public static string GenerateLoginToken() {
            // Fifty random characters, generated in the same way as the salt.
            return System.Web.Security.Membership.GeneratePassword(50, 0);
        }
    }
}
