namespace NVIDIA.GridService.InteropServices.StreamClient.VideoDecoder
{
    /// <summary>
    /// Represents the most recent decode state of a video frame.
    /// </summary>
    internal enum NvscVideoFrameState
    {
        /// <summary>
        /// Indicates a video frame is in flight.
        /// </summary>
        NVSC_FS_IN_FLIGHT = 0,

        /// <summary>
        /// Indicates a video frame successfully decoded.
        /// </summary>
        NVSC_FS_DECODE_COMPLETED,

        /// <summary>
        /// Indicates a video frame failed to decoded.
        /// </summary>
        NVSC_FS_DECODE_FAILED,

        /// <summary>
        /// Indicates a video frame successfully rendered - not used by the library user.
        /// </summary>
        NVSC_FS_RENDER_COMPLETED,
    }
}
