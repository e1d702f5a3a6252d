/*
 * P/Invoke declarations for loading native libraries from kernel32.dll and freeing them.
 */
using System;
using System.Runtime.InteropServices;

namespace NVIDIA.Win32.Kernel32
{
    /// <summary>
    /// kernel32.dll functions that load and free native libraries.
    /// </summary>
    public static class NativeMethods
    {
        /// <summary>
        /// With CharSet.Ansi this binds to LoadLibraryA. A zero return means failure, and the cause
        /// is available from Marshal.GetLastWin32Error.
        /// </summary>
        [DllImport("kernel32.dll", CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern IntPtr LoadLibrary(string fileName);

        [DllImport("kernel32.dll", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool FreeLibrary(IntPtr module);
    }
}
