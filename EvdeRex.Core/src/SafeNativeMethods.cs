/*
 * Declares the P/Invoke binding to the Win32 SetForegroundWindow function in User32.dll, which
 * Utility wraps.
 */
using System.Runtime.InteropServices;

namespace EvdeRex.Core
{
    internal static class SafeNativeMethods
    {
        [DllImport("User32.dll", EntryPoint = "SetForegroundWindow")]
        internal static extern int SetForegroundWindow(int hWnd);
    }
}
