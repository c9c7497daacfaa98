/*
 * Holds a one-argument callback without keeping its target alive. A static callback is stored as
 * its delegate, and an instance callback as a weak reference plus its method, which is called
 * through reflection.
 */
using System;
using System.Reflection;

namespace Lantavex.Base
{
    /// <summary>
    /// A one-argument callback that does not keep its target alive; see WeakAction.
    /// </summary>
    public class TypedWeakAction<T>
    {
        private readonly WeakReference _target;
        private readonly MethodInfo _method;
        private readonly Action<T> _static;

        public TypedWeakAction(Action<T> action)
        {
            if (action.Target == null)
                _static = action;
            else
            {
                _target = new WeakReference(action.Target);
                _method = action.Method;
            }
        }

        /// <summary>
        /// A static callback counts as alive for as long as this object exists.
        /// </summary>
        public bool IsAlive => _static != null || _target.IsAlive;

        public void Invoke(T arg)
        {
            if (_static != null)
            {
                _static(arg);
                return;
            }
            var target = _target.Target;
            // Once the target is collected, Invoke does nothing.
            if (target != null)
                _method.Invoke(target, new object[] { arg });
        }
    }
}
