namespace NVIDIA.GridService.InteropServices.Bifrost
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// function pointer to the c++ based event delegate.  Used in callbacks.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    internal delegate void OnEventDelegate(IntPtr eventUserData, NVbClientEvent eNVbClientEvent, IntPtr eventData);
}
