using System;
using System.Runtime.InteropServices;
using System.Windows.Interop;
using NVIDIA.Win32.User32;

namespace NVIDIA.Win32.Interop
{
    /// <summary>
    /// HwndHost whose window building, destruction and messages go through HWND-typed overrides.
    /// The built window is made a child of the host's parent; the HWND handed to
    /// DestroyWindowOverride owns the window, so disposing it destroys the window.
    /// WM_MOUSEACTIVATE is offered to HwndHostCommands.MouseActivate first.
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
            HWND parent = new HWND(hwndParent.Handle);
            HWND hwnd = BuildWindowOverride(parent);
            NativeMethods.SetParent(hwnd, parent);
            return new HandleRef(this, hwnd.DangerousGetHandle());
        }

        protected override void DestroyWindowCore(HandleRef hwnd)
        {
            DestroyWindowOverride(new HWND(hwnd.Handle, true));
        }

        protected override IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            WndProcOverride(new HWND(hwnd), (WM)msg, wParam, lParam);
            if ((WM)msg == WM.MOUSEACTIVATE)
            {
                MouseActivateParameter parameter = new MouseActivateParameter { Activate = true };
                if (HwndHostCommands.MouseActivate.CanExecute(parameter, this))
                {
                    HwndHostCommands.MouseActivate.Execute(parameter, this);
                    if (parameter.HandleMessage)
                    {
                        handled = true;
                        MA answer = parameter.Activate
                            ? (parameter.EatMessage ? MA.ACTIVATEANDEAT : MA.ACTIVATE)
                            : (parameter.EatMessage ? MA.NOACTIVATEANDEAT : MA.NOACTIVATE);
                        return (IntPtr)answer;
                    }
                }
            }
            return base.WndProc(hwnd, msg, wParam, lParam, ref handled);
        }

        #endregion
    }
}
