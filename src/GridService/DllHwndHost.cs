/*
 * Embeds the native streaming library in a WPF layout by giving it a child STATIC window to render
 * into. BuildWindowOverride creates that window under the parent handle supplied by the host and
 * stores both handles. StartStreamer and the focus methods then use the child handle, so they rely
 * on the window having been built first. While streaming, the window procedure relays the
 * library's cursor messages and its forwarded message to the parent window, and the accelerator
 * hook raises FocusReleaseShortcutTriggered for the release shortcut. The native start and stop
 * calls run on thread-pool tasks.
 */
using System;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using System.Windows.Interop;
using System.Windows.Input;
using NVIDIA.Win32;
using NVIDIA.Win32.Interop;

using NVIDIA.Win32.User32;
using User32 = NVIDIA.Win32.User32;

using log4net;

namespace GridService
{
    public class DllHwndHost : HwndHostEx
    {
        // GDR Streamer ID
        internal const int HOST_ID = 2;

        // Streamer messages received by the streaming window.
        private const WM NvSetCursorMessage = (WM)1124;
        private const WM NvClearCursorMessage = (WM)1125;
        private const WM StreamSetCursorMessage = (WM)1126;
        private const WM UpdateCursorBoundsMessage = (WM)1127;
        private const WM NvForwardedMessage = (WM)1130;

        [DllImport("nvwinstreamc.dll", CallingConvention = CallingConvention.StdCall)]
        private static extern void NvWinStreamStart(System.IntPtr hWnd, [MarshalAs(UnmanagedType.LPStr)] string pCmdParam, int port, bool bShowIntroLogo);

        [DllImport("nvwinstreamc.dll", CallingConvention = CallingConvention.StdCall)]
        private static extern void NvWinStreamRegisterMessage(uint id);

        [DllImport("nvwinstreamc.dll", CallingConvention = CallingConvention.StdCall)]
        private static extern void NvWinStreamStop();

        [DllImport("nvwinstreamc.dll", CallingConvention = CallingConvention.StdCall)]
        private static extern void NvWinStreamSetParentFocus(bool value);

        [DllImport("nvwinstreamc.dll", CallingConvention = CallingConvention.StdCall)]
        private static extern void NvWinStreamInitiateToggleFullscreen();

        [DllImport("nvwinstreamc.dll", CallingConvention = CallingConvention.StdCall)]
        private static extern void NvWinStreamToggleFullscreen();

        /// <summary>
        /// Raised when Alt plus key code 0x71 reaches the host; the key is still passed on to the
        /// base handler afterwards.
        /// </summary>
        public event EventHandler FocusReleaseShortcutTriggered;  

        // Class Members.
        //
        HWND m_hWnd;
        /// <summary>
        /// Set in BuildWindowOverride; target of every message relayed by WndProcOverride.
        /// </summary>
        HWND m_hwndParent;
        bool m_isGameRunning;

        public bool IsGameRunning
        {
            get { return m_isGameRunning; }
            private set { m_isGameRunning = value; }
        }

        // Logging.
        private static readonly ILog Logger = LogManager.GetLogger("GridClientLogger");

        // Overrides to the HwndHostEx class.
        protected override HWND BuildWindowOverride(HWND hwndParent)
        {
            m_hwndParent = hwndParent;

            // Child style only, so the window has no border or caption and is clipped to the
            // parent.
            WS style = WS.CHILD;
            RECT rect = new RECT();
            rect.left = rect.top = rect.right = rect.bottom = 0;

            User32.NativeMethods.GetWindowRect(m_hwndParent, ref rect);
            // The new window takes the parent's width and height: a parent spanning 100,50 to
            // 1380,770 gives a 1280 by 720 child. HOST_ID goes in the menu argument, which for a
            // child window is its control id.
            m_hWnd = User32.NativeMethods.CreateWindowEx(0, "STATIC", "NvWinStreamImage", style, rect.left, rect.top, rect.right - rect.left, rect.bottom - rect.top, hwndParent, (System.IntPtr)HOST_ID, System.IntPtr.Zero, System.IntPtr.Zero);
            return m_hWnd;
        }

        protected override void DestroyWindowOverride(HWND hwnd)
        {
            hwnd.Dispose();
        }

        protected override System.IntPtr WndProcOverride(HWND hwnd, WM msg, System.IntPtr wParam, System.IntPtr lParam)
        {
            // Each relayed message is posted, not sent, to the parent with its wParam and lParam
            // unchanged. This procedure therefore returns at once, and the parent handles the
            // message later from its own queue.
            switch (msg)
            {
                case StreamSetCursorMessage:   /* cursowin.setcursor    passthrough */
                    {
                        Logger.InfoFormat("Streaming window received {0}",msg);
                        User32.NativeMethods.PostMessage(m_hwndParent, StreamSetCursorMessage, wParam, lParam);
                    } break;

                case NvSetCursorMessage:   /* cursowin.nvsetcursor  passthrough */
                    {
                        Logger.InfoFormat("Streaming window received {0}", msg);
                        User32.NativeMethods.PostMessage(m_hwndParent, NvSetCursorMessage, wParam, lParam);
                    } break;

                case NvClearCursorMessage: /* cursowin.clearcursor  passthrough */
                    {
                        Logger.InfoFormat("Streaming window received {0}", msg);
                        User32.NativeMethods.PostMessage(m_hwndParent, NvClearCursorMessage, wParam, lParam);
                    } break;

                case UpdateCursorBoundsMessage:           /* cursowin.update_cursor passthrough */
                    {
                        Logger.InfoFormat("Streaming window received {0}", msg);
                        User32.NativeMethods.PostMessage(m_hwndParent, UpdateCursorBoundsMessage, wParam, lParam);
                    }break;

                case NvForwardedMessage:
                    {
                        Logger.InfoFormat("Streaming window received {0}", msg);
                        User32.NativeMethods.PostMessage(m_hwndParent, NvForwardedMessage, wParam, lParam);
                    } break;

                // Close and destroy are only logged and take no other action in this procedure.
                case WM.CLOSE:
                    {
                        Logger.InfoFormat("Streaming window received {0}", msg);
                    } break;

                case WM.DESTROY:
                    {
                        Logger.InfoFormat("Streaming window received {0}", msg);
                    } break;
                default:
                    break;
            }
            // Zero is returned for every message, relayed or not.
            return System.IntPtr.Zero;
        }

        protected override bool TranslateAcceleratorCore(ref System.Windows.Interop.MSG msg, ModifierKeys modifiers)
        {
            // Requires exactly Alt as the modifier, so Alt+Shift with the same key does not match,
            // and only the key-down (WM_SYSKEYDOWN), so one press raises the event once.
            // The null test skips the raise when no handler is attached.
            if(modifiers == ModifierKeys.Alt && msg.message == 0x0104 && (int)msg.wParam == 0x71 && FocusReleaseShortcutTriggered != null )
            {
                FocusReleaseShortcutTriggered(this, new EventArgs());
            }

            // Always deferring to the base lets normal accelerator handling continue even after
            // the event fires.
            return base.TranslateAcceleratorCore(ref msg, modifiers);
        }

        public void StartStreamer(String args)
        {
            // The task is not awaited, so this returns before the library starts, and any
            // exception thrown by the call stays inside the task. The library is given the child
            // handle, port 0 and no intro logo.
            Task.Factory.StartNew(() =>
            {
                Logger.InfoFormat("calling NvWinStreamStart() .....");
                NvWinStreamStart(m_hWnd.DangerousGetHandle(), args, 0, false);
                Logger.InfoFormat("NvWinStreamStart() returned .....");
            });
        }

        public void StopStreamer()
        {
            // Also fire-and-forget, so callers cannot tell when the library has stopped.
            Task.Factory.StartNew(() =>
            {
                Logger.InfoFormat("calling NvWinStreamStop() .....");
                NvWinStreamStop();
                Logger.InfoFormat("NvWinStreamStop() returned .....");
            });
        }

        public void StreamSetParentFocus(bool value)
        {
            NvWinStreamSetParentFocus(value);
        }

        public void StreamInitiateToggleFullscreen()
        {
            NvWinStreamInitiateToggleFullscreen();
        }

        public void StreamToggleFullscreen()
        {
            NvWinStreamToggleFullscreen();
        }

        public void SetFocus()
        {
			// Before BuildWindowOverride the handle is null and the call does nothing.
			if (m_hWnd != null)
            {
                User32.NativeMethods.SetFocus(m_hWnd);
                User32.NativeMethods.SetForegroundWindow(m_hWnd);
            }
        }

        public void SetForegroundWindow()
        {
            if (m_hWnd != null)
            {
                User32.NativeMethods.SetForegroundWindow(m_hWnd);
            }
        }
    }
}
