namespace NVIDIA.GridService.InteropServices.StreamClient.AudioRenderer
{
    using System;

    /// <summary>
    /// Represents an audio renderer that converts the source audio format to PCM data.
    /// </summary>
    internal struct NvscAudioRenderer
    {
        /// <summary>
        /// Gets client specific opaque pointer that will accompany callbacks.
        /// </summary>
        public IntPtr userData;

        /// <summary>
        /// Gets a function to be invoked when an audio frame is received from the gaming service.
        /// </summary>
        public RenderAudioFrameDelegate renderAudioFrameProc;
    }
}
