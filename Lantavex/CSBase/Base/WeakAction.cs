using System;
using System.Reflection;

namespace Lantavex.Base
{
    /// <summary>
    /// An action that holds its target weakly: once the target object is collected, Invoke does
    /// nothing. Used for long-lived callbacks (database change notifications) that must not keep
    /// a closed window or view model alive.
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
