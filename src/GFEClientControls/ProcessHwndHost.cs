/*
 * Hosts another process's top-level window inside a WPF element. The child process is either
 * started from ProcessFileName and ProcessArguments, or found later by polling for its window.
 * Both paths store the process in _process, hook its exit through ConfigureProcess, and raise
 * HwndAcquired once _hWnd is set. BuildWindowOverride then restyles that window as a child and
 * registers raw input. DestroyWindowOverride ends the process on a background task. _process and
 * _hWnd are read and written both by the UI thread and by those background tasks.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Threading;
using NVIDIA.Win32.Interop;
using NVIDIA.Win32.User32;
using System.Threading.Tasks;
using System.Threading;

namespace GFEClientControls
{
    public class ProcessHwndHost : HwndHostEx
    {
        #region Fields
        /// <summary>
        /// Set by LaunchProcess or GetProcessFromHwnd and cleared by ShutdownProcess; the methods
        /// that act on the child process read it from here.
        /// </summary>
        private Process _process;
        /// <summary>
        /// Main window of the child process; BuildWindowOverride hands this same handle back to the
        /// host as the hosted window.
        /// </summary>
        private HWND _hWnd;
        #endregion
        #region Properties
        /// <summary>
        /// Read by LaunchProcess; a null or empty file name makes LaunchProcess start nothing.
        /// </summary>
        public static readonly DependencyProperty ProcessFileNameProperty =
            DependencyProperty.Register("ProcessFileName", typeof(string), typeof(ProcessHwndHost));
        public static readonly DependencyProperty ProcessArgumentsProperty =
            DependencyProperty.Register("ProcessArguments", typeof(string), typeof(ProcessHwndHost));

        public event EventHandler HwndAcquired;
        public event EventHandler ProcessExited;

        /// <summary>
        /// Raised with this as sender and null event data, so handlers must not use the second
        /// argument; when reached from WaitForHwndFromWindow it runs on a worker thread.
        /// </summary>
        protected virtual void OnHwndAcquired()
        {
            if (HwndAcquired != null)
                HwndAcquired(this, null);
        }

        public string ProcessFileName
        {
            get { return (string)GetValue(ProcessFileNameProperty); }
            set { SetValue(ProcessFileNameProperty, value); }
        }

        public string ProcessArguments
        {
            get { return (string)GetValue(ProcessArgumentsProperty); }
            set { SetValue(ProcessArgumentsProperty, value); }
        }
        #endregion
        #region Helpers

        /// <summary>
        /// Blocks the caller until the child process reports a main window; the loop has no
        /// timeout, so the process must create one. If ProcessFileName is empty, no process starts,
        /// the loop is skipped and _hWnd keeps its earlier value.
        /// </summary>
        public void WaitForHwndFromProcess()
        {
            if (_process == null)
                LaunchProcess();

            // wait for process to be started
            while (_process != null && _process.MainWindowHandle == IntPtr.Zero)
                Thread.Yield();

            // leave when we have a window handle
            if (_process != null)
                _hWnd = new HWND(_process.MainWindowHandle);

            if(_hWnd != null)
            {
                OnHwndAcquired();
            }
        }

        /// <summary>
        /// waitForProcess only matters when WaitForInputIdle throws, for example when the process
        /// has no message loop; then it adds a fixed 500 ms pause instead.
        /// </summary>
        public void LaunchProcess(bool waitForProcess = true)
        {
            ProcessStartInfo processStartInfo = null;

            if (!string.IsNullOrEmpty(ProcessFileName))
            {
                if (!string.IsNullOrEmpty(ProcessArguments))
                    processStartInfo = new ProcessStartInfo(ProcessFileName, ProcessArguments);
                else
                    processStartInfo = new ProcessStartInfo(ProcessFileName);

                processStartInfo.CreateNoWindow = true;
                // UseShellExecute must be false for CreateNoWindow to take effect and for the file
                // to start directly rather than through the shell.
                processStartInfo.UseShellExecute = false;

                _process = Process.Start(processStartInfo);
                // Hooks Exited right after start, so ProcessExited is raised even if the process
                // ends during the idle wait below.
                ConfigureProcess();

                // try to wait for it to be idle
                try
                {
                    if (_process != null)
                        _process.WaitForInputIdle();
                }
                catch (Exception)
                {
                    if (waitForProcess)
                        Thread.Sleep(500);
                }
            }
        }

        /// <summary>
        /// Forwards Process.Exited, which is raised on a thread-pool thread because no
        /// synchronizing object is set, so UI work in handlers needs the dispatcher.
        /// </summary>
        private void OnProcessExited(object sender, EventArgs e)
        {
            if (ProcessExited != null)
                ProcessExited(sender, e);
        }

        /// <summary>
        /// Returns at once; a background task polls every 50 ms for a top-level window matching a
        /// fixed string, then looks up its process if none is held. The continuation runs even if
        /// that task faults, and it raises HwndAcquired off the UI thread.
        /// </summary>
        public void WaitForHwndFromWindow()
        {
            Task.Factory.StartNew(() =>
            {
                while (_hWnd == null || _hWnd.IsInvalid)
                {
                    _hWnd = NativeMethods.FindWindow("GPU Decode", null);

                    if (_hWnd == null || _hWnd.IsInvalid)
                       Thread.Sleep(50);
                }

                // we have a valid window handle, we need to get the process
                if(_process == null)
                    GetProcessFromHwnd();
            }).ContinueWith(x =>
            {
                if (_hWnd != null)
                {
                    OnHwndAcquired();
                }
            });
        }

        /// <summary>
        /// Matches the window's owning process id only against processes with the fixed name below;
        /// a window owned by any other process leaves _process null, so no exit event is hooked.
        /// </summary>
        private void GetProcessFromHwnd()
        {
            int processId;

            NativeMethods.GetWindowThreadProcessId(_hWnd, out processId);

            // we know the hwnd and the processId, we just need to go get the process we can control
            foreach (Process p in Process.GetProcessesByName("nvwinstreamc"))
            {
                if (p.Id == processId)
                {
                    _process = p;
                    ConfigureProcess();
                    return;
                }
            }
        }

        private void ConfigureProcess()
        {
            // Without EnableRaisingEvents set to true, Process never raises Exited.
            _process.EnableRaisingEvents = true;
            _process.Exited += new EventHandler(OnProcessExited);
        }

        /// <summary>
        /// Called by the hosting base class to get the window to host, so _hWnd must already have
        /// been acquired by one of the Wait methods.
        /// </summary>
        protected override HWND BuildWindowOverride(HWND hwndParent)
        {
            // modify our winstream window to be able to set the parent/child relationship
            int style = NativeMethods.GetWindowLong(_hWnd, GWL.GWL_STYLE);

            // the window becomes a plain child window (WS_CHILD only)
            style = (int)WS.CHILD;
            // Replacing the whole style drops caption, border and popup bits; WPF's HwndHost
            // requires the hosted window to carry the child style so it can sit under hwndParent.
            NativeMethods.SetWindowLong(_hWnd, GWL.GWL_STYLE, style);

            // this ensures we can do out raw input properly
            InitializeRawInput();

            return _hWnd;
        }

        /// <summary>
        /// ShutdownProcesses only queues a task, so the handle is disposed without waiting for the
        /// child process to exit.
        /// </summary>
        protected override void DestroyWindowOverride(HWND hwnd)
        {
            ShutdownProcesses();

            hwnd.Dispose();
        }

        /// <summary>
        /// With _process set, only that process is ended and processName is ignored; otherwise
        /// every running process with the given name is ended, and the default empty name ends
        /// nothing.
        /// </summary>
        public void ShutdownProcesses(string processName = "")
        {
            Task.Factory.StartNew(() =>
            {
                if (_process != null)
                {
                    ShutdownProcess(_process);
                }
                else if (!string.IsNullOrEmpty(processName))
                {
                    foreach (Process p in Process.GetProcessesByName(processName))
                    {
                        ShutdownProcess(p);
                    }
                }
            });
            
        }

        /// <summary>
        /// Asks the process to close its main window, allows 1.5 s, then kills it if it is still
        /// running; if any step throws, the catch swallows it and _process is not cleared.
        /// </summary>
        private void ShutdownProcess(Process process)
        {
            try
            {
                // ungracefully kill these things
                process.CloseMainWindow();
                process.WaitForExit(1500);

                if (!process.HasExited)
                {
                    process.Kill();
                }

                process.Close();
                process.Dispose();
                _process = null;
            }
            catch
            {
                // killing the process will throw an exception for our own process, 
                // but we should still recieve our event through the OnProcessExited method
            }
        }

        /// <summary>
        /// Does nothing until _hWnd is set.
        /// </summary>
        public void SetFocus()
        {
            // lets set a bunch of focus things
            if (_hWnd != null)
            {
                NativeMethods.SetFocus(_hWnd);
                NativeMethods.SetForegroundWindow(_hWnd);
            }
        }

        public void SetForegroundWindow()
        {
            // lets set a bunch of focus things
            if (_hWnd != null)
            {
                NativeMethods.SetForegroundWindow(_hWnd);
            }
        }

        /// <summary>
        /// Registers this calling process, not the child, for raw mouse, keyboard and generic HID
        /// input, but only for the kinds of device currently attached. Returns false when the
        /// device count can't be read or registration fails.
        /// </summary>
        public bool InitializeRawInput()
        {
            uint deviceCount = 0;

            // Make list of device types (order important) and flag if we've found any
            HIDUSAGE[] usages = new HIDUSAGE[] {
                    new HIDUSAGE { present = false, usUsage = 2 },    // mouse
                    new HIDUSAGE { present = false, usUsage = 6 },    // keyboard
                    new HIDUSAGE { present = false, usUsage = 5 }     // joystick
            };

            RAWINPUTDEVICELIST[] deviceList = null;
            RAWINPUTDEVICE[] registrationDevices;

            // Get raw input device list and enumerate
            if (NativeMethods.GetRawInputDeviceList(null, ref deviceCount,
                (uint)Marshal.SizeOf(typeof(RAWINPUTDEVICELIST))) != 0)
            {
                return false; // always 0 for success
            }

            deviceList = new RAWINPUTDEVICELIST[deviceCount];
            NativeMethods.GetRawInputDeviceList(deviceList, ref deviceCount,
                (uint)Marshal.SizeOf(typeof(RAWINPUTDEVICELIST)));

            for (int i = 0; i < deviceCount; i++)
            {
                // Extract base device type, strip any input sink flags
                switch (deviceList[i].DeviceType)
                {
                    case RawInputDeviceType.Mouse:
                    case RawInputDeviceType.Keyboard:
                    case RawInputDeviceType.Hid:
                        // Remember we've found this kind of device
                        usages[(int)deviceList[i].DeviceType].present = true;
                        break;
                }
            }

            // Register for any device types present
            deviceCount = 0;
            registrationDevices = new RAWINPUTDEVICE[3];

            // Packs only present kinds to the front; for example, a keyboard and one HID device
            // give entry 0 with usage 6 and entry 1 with usage 5, so deviceCount ends at 2.
            for (int i = 0; i < 3; i++)
            {
                if (!usages[i].present)
                    continue;

                // Page 0x01 is the HID generic desktop page, to which these usage numbers belong.
                registrationDevices[deviceCount].usUsagePage = 0x01;
                registrationDevices[deviceCount].usUsage = usages[i].usUsage;
                registrationDevices[deviceCount].dwFlags = 0;
                // A zero target window makes input follow whichever window has keyboard focus.
                registrationDevices[deviceCount].hwndTarget = IntPtr.Zero;
                deviceCount++;
            }

            // Register and map return value
            if (!NativeMethods.RegisterRawInputDevices(registrationDevices, deviceCount,
                (uint)Marshal.SizeOf(registrationDevices[0])))
            {
                return false;
            }

            return true;
        }
        #endregion
    }
}
