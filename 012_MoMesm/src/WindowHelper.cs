/*
 * Uses Win32 window calls to bring a process's window to the foreground. BrintToFront refreshes
 * the process and restores its main window if it is minimized. When the process has no main window
 * handle, BrintToFront falls back to GetWindowHandle, which walks every top-level window with
 * EnumWindows. If neither finds a window, zero is passed to SetForegroundWindow.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace Mo.Mesm
{
    internal static class WindowHelper
    {
        [DllImport("User32.dll")]
        internal static extern bool SetForegroundWindow(IntPtr handle);

        /// <summary>
        /// ShowWindow command that restores a minimized window to its earlier size and position.
        /// </summary>
        const int SW_RESTORE = 9;

        [DllImport("User32.dll")]
        internal static extern bool ShowWindow(IntPtr handle, int nCmdShow);

        [DllImport("User32.dll")]
        internal static extern bool IsIconic(IntPtr handle);

        [DllImport("user32.dll", SetLastError = true)]
        static extern long SetParent(IntPtr hWndChild, IntPtr hWndNewParent);
        [DllImport("User32.dll")]
        static extern bool MoveWindow(IntPtr handle, int x, int y, int width, int height, bool redraw);

        private delegate bool EnumWindowsProc(IntPtr hWnd, IntPtr lParam);

        [DllImport("user32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        static extern bool EnumWindows(EnumWindowsProc enumProc, IntPtr lParam);

        [DllImport("user32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        static extern int GetWindowThreadProcessId(IntPtr hWnd, out int lpdwProcessId);

        internal static void BrintToFront(Process process)
        {
            // Refresh discards the Process object's cached details, so MainWindowHandle reflects
            // the current window.
            process.Refresh();
            IntPtr handle = process.MainWindowHandle;
            if (handle != IntPtr.Zero)
            {
                if (IsIconic(handle)) ShowWindow(handle, SW_RESTORE);
            }
            else
            {
                handle = GetWindowHandle(process);
            }
            SetForegroundWindow(handle);
        }

        internal static IntPtr GetWindowHandle(Process process)
        {
            IntPtr handle = IntPtr.Zero;
            // The callback always returns true, so the enumeration covers every top-level window.
            EnumWindows(new EnumWindowsProc((hWnd, lParam) =>
            {
                int processId;
                GetWindowThreadProcessId(hWnd, out processId);
                // Each matching window overwrites the earlier one, so the last match in
                // enumeration order is returned.
                if (processId == process.Id) handle = hWnd;
                return true;
            }), IntPtr.Zero);
            return handle;
        }
    }
}
