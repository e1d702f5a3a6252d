using System;
using Microsoft.Win32.SafeHandles;

namespace NVIDIA.Win32.User32
{
    /// <summary>
    /// Window handle. It does not own the window: disposing it leaves the window as it is.
    /// </summary>
    public sealed class HWND : SafeHandleZeroOrMinusOneIsInvalid
    {
        public HWND()
            : base(true)
        {
        }

        public HWND(IntPtr hwnd)
            : base(true)
        {
            SetHandle(hwnd);
        }

        protected override bool ReleaseHandle()
        {
            return true;
        }
    }
}
