namespace NVIDIA.GridService.InteropServices.StreamClient.VideoDecoder
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Represents a video decoder that is configured by the client.
    /// </summary>
    internal struct NvscVideoDecoder
    {
        /// <summary>
        /// Gets the client specific opaque pointer that will accompany callbacks.
        /// </summary>
        public IntPtr userData;

        /// <summary>
        /// Gets the method to decode a video unit notifies when a video frame or video slice is received from the gaming service.
        /// </summary>
        public DecodeVideoUnitDelegate decodeVideoUnitProc;

        /// <summary>
        /// Gets the method to enable or disable the video jitter buffer notifies when initializing the video decoder.
        /// </summary>
        public EnableVideoJitterBufferDelegate enableVideoJitterBufferProc;

        /// <summary>
        /// Gets the video decode unit type that the client expects.
        /// </summary>
        public NvscVideoDecodeUnitType expectedDecodeUnitType;

        /// <summary>
        /// Gets the method used by the client for stream recovery when video is off-sync due to packet loss.
        /// </summary>
        [MarshalAs(UnmanagedType.U4)]
        public int streamRecoveryType;

        /// <summary>
        /// Gets the H.264 video profile.
        /// </summary>
        public NvscH264Profile maxH264Profile;

        /// <summary>
        /// Gets the H.264 level.
        /// </summary>
        [MarshalAs(UnmanagedType.U4)]
        public int maxH264Level;
    }
}
