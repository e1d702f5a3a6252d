namespace NVIDIA.GridService.InteropServices.StreamClient.VideoDecoder
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// A method to enable the video jitter buffer.
    /// </summary>
    /// <param name="userData">Client specific user specific data.</param>
    /// <param name="enable">A value indicating whether to enable or disable the video jitter buffer.</param>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    internal delegate void EnableVideoJitterBufferDelegate(IntPtr userData, bool enable);
}
