namespace NVIDIA.GridService.InteropServices.StreamClient.AudioRenderer
{
    using System;
    using System.Runtime.InteropServices;
    using System.Security;

    /// <summary>
    /// Represents an audio frame received from the gaming service.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    internal struct NvscAudioFrame
    {
        /// <summary>
        /// Gets an offset in milliseconds from first audio frame.
        /// </summary>
        [MarshalAs(UnmanagedType.U8)]
        public long timeStampMs;

        /// <summary>
        /// Gets the frame length in milliseconds.
        /// </summary>
        [MarshalAs(UnmanagedType.U2)]
        public ushort frameLengthMs;

        /// <summary>
        /// Gets the number of channels in audio frame.
        /// </summary>
        [MarshalAs(UnmanagedType.U1)]
        public byte numChannels;

        /// <summary>
        /// Gets the number of bits per sample.
        /// </summary>
        [MarshalAs(UnmanagedType.U1)]
        public byte bitsPerSample;

        /// <summary>
        /// Gets the sampling rate.
        /// </summary>
        [MarshalAs(UnmanagedType.U2)]
        public ushort samplesPerSec;

        /// <summary>
        /// Gets a value indicating whether packet loss is concealed (modified) in frame.
        /// </summary>
        [MarshalAs(UnmanagedType.U1)]
        public bool lossConcealed;

        /// <summary>
        /// Gets a pointer to the byte array packet that represents the PCM audio data.
        /// </summary>
        public IntPtr streamBuffer;

        /// <summary>
        /// Gets the audio buffer size.
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public int streamSizeBytes;

        /// <summary>
        /// Gets client's private opaque context.
        /// </summary>
        public IntPtr frameCtx;

        /// <summary>
        /// Gets a method to release an audio frame.
        /// </summary>
        public ReleaseAudioFrameDelegate releaseProc;
    }
}
