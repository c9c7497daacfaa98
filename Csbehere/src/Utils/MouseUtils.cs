using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Media;

namespace Csbehere.Utils
{
    /// <summary>
    /// Mouse.GetPosition is stale during drag and drop, so the pointer is read from the system and
    /// turned into the element's coordinates.
    /// </summary>
    public static class MouseUtils
    {
        [StructLayout(LayoutKind.Sequential)]
        private struct Win32Point { public int X; public int Y; }

        [DllImport("user32.dll")]
        private static extern bool GetCursorPos(ref Win32Point pt);

        public static Point GetCorrectPosition(Visual relativeTo)
        {
            var w32 = new Win32Point();
            GetCursorPos(ref w32);
            return relativeTo.PointFromScreen(new Point(w32.X, w32.Y));
        }
    }
}
