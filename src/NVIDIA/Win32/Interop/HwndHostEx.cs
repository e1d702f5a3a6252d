using System;
using System.Runtime.InteropServices;
using System.Windows.Interop;
using NVIDIA.Win32.User32;

namespace NVIDIA.Win32.Interop
{
    /// <summary>
    /// HwndHost whose window building, destruction and messages go through HWND-typed overrides.
    /// </summary>
    public abstract class HwndHostEx : HwndHost
    {
        #region Overrides

        protected abstract HWND BuildWindowOverride(HWND hwndParent);

        protected abstract void DestroyWindowOverride(HWND hwnd);

        /// <summary>
        /// Sees each message before HwndHost handles it.
        /// </summary>
        protected virtual IntPtr WndProcOverride(HWND hwnd, WM msg, IntPtr wParam, IntPtr lParam)
        {
            return IntPtr.Zero;
        }

        #endregion

        #region HwndHost

        protected override HandleRef BuildWindowCore(HandleRef hwndParent)
        {
            HWND hwnd = BuildWindowOverride(new HWND(hwndParent.Handle));
            return new HandleRef(this, hwnd.DangerousGetHandle());
        }

        protected override void DestroyWindowCore(HandleRef hwnd)
        {
            DestroyWindowOverride(new HWND(hwnd.Handle));
        }

        protected override IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            WndProcOverride(new HWND(hwnd), (WM)msg, wParam, lParam);
            return base.WndProc(hwnd, msg, wParam, lParam, ref handled);
        }

        #endregion
    }
}
