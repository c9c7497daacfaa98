namespace Library
{
    /// <summary>
    /// Small helpers of the installer.
    /// </summary>
    public static class CSUtilities
    {
        /// <summary>
        /// Random password of the given length with at least the given number of non-alphanumeric characters.
        /// </summary>
        public static string GeneratePassword(int length, int numberOfNonAlphanumericCharacters)
        {
            return System.Web.Security.Membership.GeneratePassword(length, numberOfNonAlphanumericCharacters);
        }
    }
}
