namespace NVIDIA.GridService.InteropServices.Bifrost
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Function pointer to the c++ based log delegate.  Used in callbacks.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    internal delegate void OnLogDelegate(IntPtr logUserData, NVbLogLevel severity, [MarshalAs(UnmanagedType.LPStr)] string message);
}
