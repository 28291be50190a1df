using System;
using System.Runtime.InteropServices;

/// <summary>
/// Window message hook of the main window (added by WindowView). The window draws its own frame,
/// so Windows would maximize it over the taskbar: WM_GETMINMAXINFO is answered with the work area
/// of the monitor the window is on.
/// </summary>
public static class WindowProcHookHandler
{
    private const int WM_GETMINMAXINFO = 0x0024;
    private const int MONITOR_DEFAULTTONEAREST = 0x00000002;

    public static IntPtr WindowProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
    {
        if (msg == WM_GETMINMAXINFO)
        {
            IntPtr monitor = MonitorFromWindow(hwnd, MONITOR_DEFAULTTONEAREST);
            MONITORINFO monitorInfo = new MONITORINFO();
            monitorInfo.cbSize = Marshal.SizeOf(typeof(MONITORINFO));
            if (monitor != IntPtr.Zero && GetMonitorInfo(monitor, ref monitorInfo))
            {
                MINMAXINFO minMaxInfo = (MINMAXINFO)Marshal.PtrToStructure(lParam, typeof(MINMAXINFO));
                RECT work = monitorInfo.rcWork;
                RECT bounds = monitorInfo.rcMonitor;
                minMaxInfo.ptMaxPosition.X = work.Left - bounds.Left;
                minMaxInfo.ptMaxPosition.Y = work.Top - bounds.Top;
                minMaxInfo.ptMaxSize.X = work.Right - work.Left;
                minMaxInfo.ptMaxSize.Y = work.Bottom - work.Top;
                Marshal.StructureToPtr(minMaxInfo, lParam, true);
                handled = true;
            }
        }
        return IntPtr.Zero;
    }

    [DllImport("user32.dll")]
    private static extern IntPtr MonitorFromWindow(IntPtr hwnd, int flags);

    [DllImport("user32.dll", CharSet = CharSet.Auto)]
    private static extern bool GetMonitorInfo(IntPtr monitor, ref MONITORINFO monitorInfo);

    [StructLayout(LayoutKind.Sequential)]
    private struct HookPoint
    {
        public int X;
        public int Y;
    }

    [StructLayout(LayoutKind.Sequential)]
    private struct MINMAXINFO
    {
        public HookPoint ptReserved;
        public HookPoint ptMaxSize;
        public HookPoint ptMaxPosition;
        public HookPoint ptMinTrackSize;
        public HookPoint ptMaxTrackSize;
    }

    [StructLayout(LayoutKind.Sequential)]
    private struct RECT
    {
        public int Left;
        public int Top;
        public int Right;
        public int Bottom;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    private struct MONITORINFO
    {
        public int cbSize;
        public RECT rcMonitor;
        public RECT rcWork;
        public int dwFlags;
    }
}
