using System;
using System.Collections.Generic;
using System.Windows.Input;

namespace Csbehere.Utils
{
    /// <summary>
    /// Simplify overriding the cursor. When instantiated, OverrideCursor sets the desired cursor and
    /// when Disposed, it restores the previous one
    /// </summary>
    public class OverrideCursor : IDisposable
    {
        /// <summary>
        /// A single stack is shared by all instances, so nested instances must be disposed in
        /// reverse order of creation.
        /// </summary>
        private static readonly Stack<Cursor> s_Stack = new Stack<Cursor>();

        public OverrideCursor(Cursor changeToCursor)
        {
            s_Stack.Push(changeToCursor);

            if (Mouse.OverrideCursor != changeToCursor)
                Mouse.OverrideCursor = changeToCursor;
        }

        /// <summary>
        /// A null cursor clears the override and falls back to each element's own cursor.
        /// </summary>
        public OverrideCursor() : this(null)
        { }

        private bool _disposed;

        public void Dispose()
        {
            Dispose(true);

            GC.SuppressFinalize(this);
        }

        // Protected implementation of Dispose pattern.
        protected virtual void Dispose(bool disposing)
        {
            if (_disposed)
                return;

            if (disposing)
            {
                // This removes the top entry, whichever instance pushed it.
                s_Stack.Pop();

                // An empty stack gives null, which removes the override entirely.
                Cursor cursor = s_Stack.Count > 0 ? s_Stack.Peek() : null;

                if (Mouse.OverrideCursor != cursor)
                    Mouse.OverrideCursor = cursor;
            }

            _disposed = true;
        }
    }
}
