using System;

namespace Lantavex.Entity
{
    /// <summary>
    /// The item an editor was opened for is no longer in the database.
    /// </summary>
    public class ItemNotFoundException : Exception
    {
        public ItemNotFoundException(string message) : base(message) { }
    }
}
