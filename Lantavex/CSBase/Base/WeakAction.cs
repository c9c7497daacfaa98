using System;
using System.Reflection;

namespace Lantavex.Base
{
    /// <summary>
    /// A callback that does not keep its target alive: once the target is collected, Invoke does
    /// nothing. A callback without a target (static) is kept as it is.
    /// </summary>
    public class WeakAction
    {
        private readonly WeakReference _target;
        private readonly MethodInfo _method;
        private readonly Action _static;

        public WeakAction(Action action)
        {
            if (action.Target == null)
                _static = action;
            else
            {
                _target = new WeakReference(action.Target);
                _method = action.Method;
            }
        }

        public bool IsAlive => _static != null || _target.IsAlive;

        public void Invoke()
        {
            if (_static != null)
            {
                _static();
                return;
            }
            var target = _target.Target;
            if (target != null)
                _method.Invoke(target, null);
        }
    }
}
