using System;

namespace CsbehereUpdater
{
    /// <summary>
    /// The update failed and the database could not be brought back: the installation may be inconsistent.
    /// </summary>
    public class RestoreFailedException : Exception
    {
        public RestoreFailedException(string message) : base(message) { }

        public RestoreFailedException(string message, Exception inner) : base(message, inner) { }
    }
}
