using System;

namespace Csbehere.commoncs
{
    /// <summary>
    /// A protokol uj verziojanal mindig novelni kell
    /// </summary>
    public static class VersionConstants
    {
        /// <summary>
        /// Per the existing comment this must be increased whenever the protocol changes.
        /// </summary>
        public const Int32 REQUIRED_VERSION = 122;
    }
}
