/* Stand-in for Windows' User32.dll under Mono: only SetForegroundWindow, which the client calls
   when its window comes back from the tray. There is no window manager call to make here, so it
   reports success (nonzero), as Windows does when the window was brought to the front. */
int SetForegroundWindow(int hWnd)
{
    (void)hWnd;
    return 1;
}
