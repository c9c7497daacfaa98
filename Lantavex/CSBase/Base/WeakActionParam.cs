using System;
using System.Reflection;

namespace Lantavex.Base
{
    /// <summary>
    /// An Action&lt;T&gt; that holds its target weakly: once the target is collected, Invoke does nothing.
    /// </summary>
    public class WeakActionParam<T> : TypedWeakAction<T>
    {
        private readonly WeakReference _target;
        private readonly MethodInfo _method;
        private readonly Action<T> _static;

        public WeakActionParam(Action<T> action)
        {
            if (action.Target == null)
                _static = action;
            else
            {
                _target = new WeakReference(action.Target);
                _method = action.Method;
            }
        }

        public override void Invoke(T argument)
        {
            if (_static != null)
            {
                _static(argument);
                return;
            }
            var target = _target.Target;
            if (target != null)
                _method.Invoke(target, new object[] { argument });
        }
    }
}
