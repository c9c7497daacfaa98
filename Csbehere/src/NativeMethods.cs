using System;
using System.Runtime.InteropServices;

namespace Csbehere
{
    /// <summary>
    /// Window messages the main window handles; WM_SHOW is registered per machine so that a second
    /// start can wake the running instance.
    /// </summary>
    internal static class NativeMethods
    {
        public const int HWND_BROADCAST = 0xffff;
        public const int WM_SYSCOMMAND = 0x0112;
        public const int SC_MINIMIZE = 0xF020;
        public const int WM_THEMECHANGED = 0x031A;
        public const int WM_DWMCOMPOSITIONCHANGED = 0x031E;
        public static readonly int WM_SHOW = RegisterWindowMessage("WM_SHOW_CSBEHERE");

        [DllImport("user32")]
        public static extern bool PostMessage(IntPtr hwnd, int msg, IntPtr wparam, IntPtr lparam);

        [DllImport("user32", CharSet = CharSet.Unicode)]
        public static extern int RegisterWindowMessage(string message);
    }
}
