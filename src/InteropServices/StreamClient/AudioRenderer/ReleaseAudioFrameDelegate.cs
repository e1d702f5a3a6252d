namespace NVIDIA.GridService.InteropServices.StreamClient.AudioRenderer
{
    using System.Runtime.InteropServices;
    using System.Security;

    /// <summary>
    /// Represents a method to release an audio frame.
    /// </summary>
    /// <param name="audioFrame">The audio frame to release.</param>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    internal delegate void ReleaseAudioFrameDelegate(NvscAudioFrame audioFrame);
}
