using System;

namespace Lantavex.Base
{
    /// <summary>
    /// The weak one-argument callback the database monitors register.
    /// </summary>
    public class WeakActionParam<T> : TypedWeakAction<T>
    {
        public WeakActionParam(Action<T> action) : base(action)
        {
        }
    }
}
