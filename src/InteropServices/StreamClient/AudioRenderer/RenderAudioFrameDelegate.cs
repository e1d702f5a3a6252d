namespace NVIDIA.GridService.InteropServices.StreamClient.AudioRenderer
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Represents a method to render audio from the audio frame received from the gaming service.
    /// </summary>
    /// <param name="userData">The pointer to private opaque data.</param>
    /// <param name="audioFrame">The audio frame to render.</param>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    internal delegate void RenderAudioFrameDelegate(IntPtr userData, NvscAudioFrame audioFrame);
}
