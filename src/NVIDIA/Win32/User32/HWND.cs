using System;
using Microsoft.Win32.SafeHandles;

namespace NVIDIA.Win32.User32
{
    /// <summary>
    /// Window handle. One that owns its window destroys the window when released; one that does
    /// not, as returned by user32 or made from a bare handle, leaves the window as it is.
    /// </summary>
    public sealed class HWND : SafeHandleZeroOrMinusOneIsInvalid
    {
        public HWND()
            : base(false)
        {
        }

        public HWND(IntPtr hwnd)
            : this(hwnd, false)
        {
        }

        public HWND(IntPtr hwnd, bool ownsWindow)
            : base(ownsWindow)
        {
            SetHandle(hwnd);
        }

        protected override bool ReleaseHandle()
        {
            return NativeMethods.DestroyWindow(handle);
        }
    }
}
