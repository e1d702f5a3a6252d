namespace NVIDIA.GridService.InteropServices.Bifrost
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// Represents attributes defining the video.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct NVbVideoSettings
    {
        /// <summary>
        /// Gets the width of the video asset for the video decoder to decode.
        /// </summary>
        [MarshalAs(UnmanagedType.U2)]
        public short width;

        /// <summary>
        /// Gets the height of the video asset for the video decoder to decode.
        /// </summary>
        [MarshalAs(UnmanagedType.U2)]
        public short height;

        /// <summary>
        /// Gets the frame rate of the video asset for the video decoder to decode.
        /// </summary>
        [MarshalAs(UnmanagedType.U2)]
        public short frameRate;

        /// <summary>
        /// Gets the bit rate of the video asset for the video decoder to decode.
        /// </summary>
        [MarshalAs(UnmanagedType.U4)]
        public int bitRate;

        /// <summary>
        /// Gets the pixel format of the video asset for the video decoder to decode.
        /// </summary>
        public NVbPixelFormat format;
    }
}
