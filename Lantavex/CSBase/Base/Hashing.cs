namespace Lantavex.Base
{
    /// <summary>
    /// String hashes that stay the same across processes, runtimes and machines, unlike
    /// string.GetHashCode, so they can be stored and compared later.
    /// </summary>
    public static class Hashing
    {
        /// <summary>
        /// 32-bit FNV-1a over the UTF-16 code units of the text.
        /// </summary>
        public static int PersistableHashString(string text)
        {
            unchecked
            {
                uint hash = 2166136261;
                foreach (char c in text)
                {
                    hash = (hash ^ (byte)c) * 16777619;
                    hash = (hash ^ (byte)(c >> 8)) * 16777619;
                }
                return (int)hash;
            }
        }
    }
}
