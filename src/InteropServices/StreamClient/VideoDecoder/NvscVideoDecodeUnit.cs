namespace NVIDIA.GridService.InteropServices.StreamClient.VideoDecoder
{
    using System;
    using System.Runtime.InteropServices;
    using System.Security;

    /// <summary>
    /// Represents a video decode unit.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    internal struct NvscVideoDecodeUnit
    {
        /// <summary>
        /// Presentation time stamp for this video frame.
        /// </summary>
        [MarshalAs(UnmanagedType.U8)]
        public long timeStampMs;

        /// <summary>
        /// Frame number for the current video frame.
        /// </summary>
        [MarshalAs(UnmanagedType.U4)]
        public int frameNumber;

        /// <summary>
        /// Represents how the video frame is composed of video blocks.
        /// </summary>
        public NvscVideoFrameType frameType;

        /// <summary>
        /// Represents a video decode unit type.
        /// </summary>
        public NvscVideoDecodeUnitType decodeUnitType;

        /// <summary>
        /// Index of current slice in the frame.
        /// </summary>
        [MarshalAs(UnmanagedType.U4)]
        public int sliceIndex;

        /// <summary>
        /// Total number of slices in the whole video frame.
        /// </summary>
        [MarshalAs(UnmanagedType.U4)]
        public int slicesInFrame;

        /// <summary>
        /// Represents the byte data for a given video decode unit.
        /// </summary>
        public IntPtr streamBuffer;

        /// <summary>
        /// Represents the size of the byte data for a given video decode unit.
        /// </summary>
        [MarshalAs(UnmanagedType.U4)]
        public int streamSizeBytes;

        /// <summary>
        /// Opaque context pointer associated with this video decode unit.
        /// </summary>
        public IntPtr decodeUnitCtx;

        /// <summary>
        /// Callback function provided by the client to release the decode unit resources.
        /// </summary>
        public ReleaseDecodeVideoUnitDelegate releaseProc;
    }
}
