using System;

namespace CalteTo
{
    /// <summary>
    /// An error whose message is meant for the user, such as a refused login.
    /// </summary>
    public class MessageException : Exception
    {
        public MessageException(string message) : base(message) { }
        public MessageException(string message, Exception inner) : base(message, inner) { }
    }
}
