/*
 * P/Invoke declarations for user32.dll covering window creation, parenting, messages, focus,
 * window styles and raw input. Most of them take HWND safe handles instead of raw pointers.
 */
using System;
using System.Runtime.InteropServices;

namespace NVIDIA.Win32.User32
{
    /// <summary>
    /// user32.dll functions used by the window hosts.
    /// </summary>
    public static class NativeMethods
    {
        [DllImport("user32.dll", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool GetWindowRect(HWND hwnd, ref RECT rect);

        /// <summary>
        /// The marshaller builds the returned HWND with its parameterless constructor, which does
        /// not own the window, so releasing it leaves the window alive. A failed call gives an HWND
        /// whose IsInvalid is true.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern HWND CreateWindowEx(uint exStyle, string className, string windowName, WS style, int x, int y, int width, int height, HWND parent, IntPtr menu, IntPtr instance, IntPtr param);

        /// <summary>
        /// This takes a raw IntPtr because HWND.ReleaseHandle calls it with its own handle field.
        /// </summary>
        [DllImport("user32.dll", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool DestroyWindow(IntPtr hwnd);

        /// <summary>
        /// Returns the previous parent as a raw handle, or zero on failure.
        /// </summary>
        [DllImport("user32.dll", SetLastError = true)]
        public static extern IntPtr SetParent(HWND child, HWND newParent);

        [DllImport("user32.dll", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool PostMessage(HWND hwnd, WM msg, IntPtr wParam, IntPtr lParam);

        [DllImport("user32.dll", SetLastError = true)]
        public static extern IntPtr SetFocus(HWND hwnd);

        [DllImport("user32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool SetForegroundWindow(HWND hwnd);

        [DllImport("user32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern HWND FindWindow(string className, string windowName);

        /// <summary>
        /// Returns the window's thread id; the process id comes back through the out parameter.
        /// </summary>
        [DllImport("user32.dll", SetLastError = true)]
        public static extern uint GetWindowThreadProcessId(HWND hwnd, out int processId);

        /// <summary>
        /// Reads a 32-bit window value, such as the style at GWL_STYLE.
        /// </summary>
        [DllImport("user32.dll", SetLastError = true)]
        public static extern int GetWindowLong(HWND hwnd, GWL index);

        [DllImport("user32.dll", SetLastError = true)]
        public static extern int SetWindowLong(HWND hwnd, GWL index, int newLong);

        /// <summary>
        /// Call it first with a null array to get the device count in numDevices, then again with
        /// an array of that length. size is the size of one RAWINPUTDEVICELIST, and (uint)-1 means
        /// an error.
        /// </summary>
        [DllImport("user32.dll", SetLastError = true)]
        public static extern uint GetRawInputDeviceList([Out] RAWINPUTDEVICELIST[] deviceList, ref uint numDevices, uint size);

        /// <summary>
        /// size is the size of one RAWINPUTDEVICE, not of the whole array.
        /// </summary>
        [DllImport("user32.dll", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool RegisterRawInputDevices(RAWINPUTDEVICE[] devices, uint numDevices, uint size);
    }
}
