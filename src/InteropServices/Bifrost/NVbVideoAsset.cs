namespace NVIDIA.GridService.InteropServices.Bifrost
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// Represents a video asset containing information about a cached video.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct NVbVideoAsset
    {
        /// <summary>
        /// Gets the name of the video asset for the video decoder to decode.
        /// </summary>
        [MarshalAs(UnmanagedType.LPStr)]
        public string name;

        /// <summary>
        /// Gets the URL of the video asset for the video decoder to decode.
        /// </summary>
        [MarshalAs(UnmanagedType.LPStr)]
        public string url;

        /// <summary>
        /// Gets the width of the video asset for the video decoder to decode.
        /// </summary>
        [MarshalAs(UnmanagedType.U4)]
        public int width;

        /// <summary>
        /// Gets the height of the video asset for the video decoder to decode.
        /// </summary>
        [MarshalAs(UnmanagedType.U4)]
        public int height;
    }
}
