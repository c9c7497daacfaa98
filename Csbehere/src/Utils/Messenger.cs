using System;
using System.Collections.Generic;

namespace Csbehere.Utils
{
    /// <summary>
    /// In-process messages by type: whoever registered for T is told when a T is sent.
    /// </summary>
    public static class Messenger<T>
    {
        private static readonly List<Action<T>> receivers = new List<Action<T>>();

        public static void Register(Action<T> receiver)
        {
            lock (receivers) receivers.Add(receiver);
        }

        public static void Send(T message)
        {
            Action<T>[] copy;
            lock (receivers) copy = receivers.ToArray();
            foreach (var r in copy) r(message);
        }
    }
}
