/*
 * Declares a Cdecl callback, callable through a native function pointer, taking two raw pointers,
 * user data and status data.
 */
namespace NVIDIA.GridService.InteropServices.Bifrost
{
    using System;
    using System.Runtime.InteropServices;

    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    internal delegate void OnLoadStatusDelegate(IntPtr loadStatusChangedUserData, IntPtr data);
}
