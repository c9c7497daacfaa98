/*
 * Declares the Win32 AllocConsole call, which attaches a console to the process.
 */
using System.Runtime.InteropServices;

namespace csbeheresrv
{
    static class NativeMethods
    {
        [DllImport("kernel32")]
        public static extern int AllocConsole();
    }
}
