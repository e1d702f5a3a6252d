using System;
using System.Runtime.InteropServices;

namespace NVIDIA.Win32.User32
{
    /// <summary>
    /// Window messages.
    /// </summary>
    public enum WM : uint
    {
        DESTROY = 0x0002,
        CLOSE = 0x0010,
        MOUSEACTIVATE = 0x0021,
    }

    /// <summary>
    /// Answers to WM_MOUSEACTIVATE.
    /// </summary>
    public enum MA
    {
        ACTIVATE = 1,
        ACTIVATEANDEAT = 2,
        NOACTIVATE = 3,
        NOACTIVATEANDEAT = 4,
    }

    /// <summary>
    /// Window styles.
    /// </summary>
    [Flags]
    public enum WS : uint
    {
        CHILD = 0x40000000,
    }

    /// <summary>
    /// Offsets for GetWindowLong and SetWindowLong.
    /// </summary>
    public enum GWL
    {
        GWL_STYLE = -16,
    }

    /// <summary>
    /// Raw input device types; their values index the mouse, keyboard and HID usages.
    /// </summary>
    public enum RawInputDeviceType : uint
    {
        Mouse = 0,
        Keyboard = 1,
        Hid = 2,
    }

    /// <summary>
    /// Rectangle in screen coordinates.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct RECT
    {
        public int left;
        public int top;
        public int right;
        public int bottom;
    }

    /// <summary>
    /// A HID usage on the generic desktop page, and whether such a device is present.
    /// </summary>
    public struct HIDUSAGE
    {
        public bool present;
        public ushort usUsage;
    }

    /// <summary>
    /// An entry of GetRawInputDeviceList.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct RAWINPUTDEVICELIST
    {
        public IntPtr hDevice;
        public RawInputDeviceType DeviceType;
    }

    /// <summary>
    /// A device registration for RegisterRawInputDevices.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct RAWINPUTDEVICE
    {
        public ushort usUsagePage;
        public ushort usUsage;
        public uint dwFlags;
        public IntPtr hwndTarget;
    }
}
